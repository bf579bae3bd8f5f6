/*
 * Fills a league ranking board. For each league entry it finds the row named after that entry's
 * ranking, writes the name and the KO, TKO, loss and point counts, and plays the flag and up/down
 * sprite animations. It then writes the round counter on the panel itself. Rows and fields are
 * found by child-object name, and a lookup that fails is logged or skipped, so one missing row or
 * field does not stop the rest of the board. The league title is refreshed each time the panel is
 * enabled again after start.
 */
using UnityEngine;

public class UIRankingPanel : UIPanel {
	public SpriteTextHelper _LeagueKindText;
	protected Transform _LastSelected;
	/// <summary>
	/// Character limit passed to AdjustTextMaxLength when row names are written.
	/// </summary>
	public int _NameMaxLength = 8;
	
	public SpriteTextHelper textLeagueKind {
		get { return _LeagueKindText; }
	}
	
	public int nameMaxLength {
		get { return _NameMaxLength; }
	}
	
	void OnEnable() {
		// Skips the refresh on an enable that happens before m_started is set.
		if( !m_started ) return;
		UpdateLeagueKindText();
	}
	
	void UpdateLeagueKindText() {
		if( null == textLeagueKind ) return;
		
		textLeagueKind.Refresh(
			GameManager.leagueManager.leagueName,
			LeagueManager.GetLeagueLevelString(GameManager.leagueManager.leagueLevel)
		);
	}
	
	public void UpdateRanking() {
		Transform lastTr = null;
		LeagueManager leagueManager = GameManager.leagueManager;
		if( leagueManager == null ) return;
		// Entries are visited by index, but each one lands on the row chosen by its rankingIndex,
		// so index order and board order can differ.
		for( int i = 0, numEntry = leagueManager.numEntries; i < numEntry; ++i ){
			LeagueEntry leagueEntry = leagueManager.GetEntryByIndex(i);
			if( leagueEntry == null ){
				Debug.Log("Can't Find Entry");
				continue;
			}
			lastTr = GetRankingUI(leagueEntry.rankingIndex);
			if( null == lastTr ) {
				Debug.Log("Can't Find UI");
				continue;
			}
			// The entry at index 0 gets the stats bar, whichever row its ranking puts it on.
			if( i == 0 ){
				SetSelected(lastTr);
			}
			int points = GameEventHandler.CalcRankingPoints(leagueEntry.ko, leagueEntry.tko, leagueEntry.lose);
			string boxerName = leagueEntry.name;
			// The entry name is also the association lookup key; when a boxer matches, its display
			// name replaces the raw name.
			BoxerData boxer = GameManager.theAssociation.GetBoxer(leagueEntry.name);
			if( boxer != null){
				boxerName = GameManager.theAssociation.GetDisplayName(boxer);
			}
			
			SetTextName( lastTr, boxerName);
			SetTextMeshesText(lastTr, "KO", leagueEntry.ko.ToString());
			SetTextMeshesText(lastTr, "TKO", leagueEntry.tko.ToString());
			SetTextMeshesText(lastTr, "Lose", leagueEntry.lose.ToString());
			SetTextMeshesText(lastTr, "PTS", points.ToString());
			SetCountry(lastTr, leagueEntry.country);
			SetRankingStatus(lastTr, leagueEntry.rankingStatus);
		}
		
		// For example, curRound 3 and numRound 10 give "3 / 10", written under the panel's own
		// ST_Data_Round child.
		string round = leagueManager.curRound.ToString() + " / " + leagueManager.numRound.ToString();
		SetTextMeshesText(transform, "Round", round);
	}
	
	
	protected void SetSelected( Transform parent) {
		Transform statsBar = GUIEventHandler.instance.rankingUI.myStatsBar;
		if( statsBar ){
			statsBar.position = parent.position;
		}
		_LastSelected = parent;
	}
	
	protected Transform GetRankingUI(int ranking){
		// Ranking is zero-based: 0 gives "3DText_1st", 2 gives "3DText_3rd" and 5 gives
		// "3DText_6th"; any value from 3 up takes "th".
		string objectId = "3DText_" + (ranking + 1).ToString();
		switch( ranking ){
		case 0 : objectId += "st"; break;
		case 1 : objectId += "nd"; break;
		case 2 : objectId += "rd"; break;
		default : objectId += "th"; break;
		}
		return transform.FindChild(objectId);
	}
	
	protected Component[] GetTextMeshes(Transform parent, string type){
		string objectId = "ST_Data_" + type;
		Transform child = parent.FindChild(objectId);
		// Returning an empty array instead of null lets the setters' foreach loops run zero times
		// for a missing field.
		if( null == child || null == child.gameObject ) {
			Debug.Log("Can't Find : " + objectId + "(" + type + ")");
			return new Component[0];
		}
		
		return child.gameObject.GetComponents(typeof(SpriteText));
	}
	
	protected Component[] GetMeshRenderers(Transform t) {
		if( null == t || null == t.gameObject ) {
			return new Component[0];
		}
		return t.gameObject.GetComponents( typeof(MeshRenderer) );
	}
	
	protected Component[] GetMeshRenderers(Transform parent, string type) {
		string objectId = "ST_Data_" + type;
		Transform child = parent.FindChild(objectId);
		if( null == child || null == child.gameObject ) {
			Debug.Log("Can't Find : " + objectId + "(" + type + ")");
			return new Component[0];
		}
		
		return child.gameObject.GetComponents( typeof(MeshRenderer) );
	}
	
	protected PackedSprite GetFlagSprite(Transform parent) {
		string objectId = "_SP2_Flag";
		Transform child = parent.FindChild(objectId);
		if( null == child || null == child.gameObject ) {
			return null;
		}
		
		return child.gameObject.GetComponent<PackedSprite>();
	}
	
	protected Component[] GetUpDownSprites(Transform parent){
		string objectId = "SP2_UpDown";
		Transform child = parent.FindChild(objectId);
		if( null == child || null == child.gameObject ) {
			return new Component[0];
		}
		
		return child.gameObject.GetComponents(typeof(PackedSprite));
		
	}
	
	protected void SetCountry(Transform parent, string country) {
		PackedSprite sprite = GetFlagSprite(parent);
		if( null == sprite ) return;
		// A null or empty country falls back to the "wd" animation; any other value is used as the
		// animation name.
		if (country == null || country.Length == 0) {
			sprite.PlayAnim("wd");
		} else {
			sprite.PlayAnim(country);
		}
	}
	
	protected void SetRankingStatus(Transform parent, RankingStatus status) {
		Component[] sprites = GetUpDownSprites(parent);
		foreach(PackedSprite sprite in sprites) {
			// The enum's integer value selects the animation index on each sprite.
			sprite.PlayAnim((int)status);
		}
	}
	
	protected void SetTextName(Transform parent, string name) {
		string shortName = GUIEventHandler.AdjustTextMaxLength(name,nameMaxLength);
		// Passing true includes inactive children, so hidden labels in the row get the name too.
		foreach(SysFontText label in parent.GetComponentsInChildren<SysFontText>(true)){
			label.Text = shortName;
		}
	}
	
	protected void SetTextMeshesText(Transform parent, string type, string txt) {
		Component[] textMeshes = GetTextMeshes(parent, type);
		foreach(SpriteText textMesh in textMeshes) {
			textMesh.Text = txt;
		}
	}
	
	/// <summary>
	/// This overload shortens the text first; UpdateRanking uses only the three-argument form.
	/// </summary>
	protected void SetTextMeshesText(Transform parent, string type, string txt, int maxLength) {
		string shortTxt = GUIEventHandler.AdjustTextMaxLength( txt, maxLength );
		SetTextMeshesText( parent, type, shortTxt );
	}
}
