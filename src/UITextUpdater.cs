/*
 * Keeps TextMesh, SpriteText and SysFontText components in step with one game value picked by
 * _type, such as money, level or a best score. Start collects the text components and maps _type
 * to the name of one Update* method. That method is run through MonoBehaviour.Invoke whenever the
 * component is enabled or flagged dirty. The public On* event handlers flag dirty only for the
 * types the event can change, and several Refresh calls in one frame lead to a single update in
 * the next Update.
 */
using System;
using UnityEngine;
/// <summary>
/// 특정한 의미의 text(coin,level 등)가 바뀔 때
/// 대응하는 Text SpriteText,SysFontText 를 업데이트 해주는 스트립트
/// Coin, Exp 등 exp
/// </summary>
[AddComponentMenu("Updater/Text")]
public class UITextUpdater : MonoBehaviour
{
	/// <summary>
	/// Each value needs a case in UpdateMethodName and a matching method. A value without a case
	/// leaves the name empty, and its text is never updated.
	/// </summary>
	public enum eTextType
	{
		GameMoney,					// 게임 머니
		Cash,						// 캐시 (다이아)
		Level,						// 레벨
		TrainingPoint,				// 훈련포인트
		LeftStatusPoint,			// 남은 스테이터스 포인트 (NEXT)
		BestScoreSilverLeague,		// 실버리그 최고 점수
		BestScoreGoldLeague,		// 골드리그 최고 점수
		PlayerName,					// 플레이어 이름
		LevelUpCost,				// 레벨업 비용
		BestScoreGravesMode,		// 그레이브 모드 최고 점수
		CoinBoostCount,				// 코인 부스터 생성 개수
		XpBoostCount,				// XP 부스터 생성 개수
		FriendPower,				// 프렌드 파워
		FriendPower_NOW_AND_MAX,	// 프렌드 파워, 지금/최대값 (1/4이런식으로 뜬다)
		RankReset,					// 랭킹 리셋 남은시간.
	};

	public eTextType _type;
	public bool _includeChild;
	
	protected TextMesh[] _meshes;
	protected SpriteText[] _sprites;
	protected SysFontText[] _texts;
	protected string _updateMethodName = string.Empty;

    /// <summary>
    /// Set by Refresh and cleared in Update, so repeated Refresh calls before the next frame cause
    /// only one text update.
    /// </summary>
    protected bool dirty = false;

	void Start()
	{
		// With _includeChild the components are gathered from this object and all its children,
		// otherwise from this object only.
		if (_includeChild)
		{
			_meshes = GetComponentsInChildren<TextMesh>();
			_sprites = GetComponentsInChildren<SpriteText>();
			_texts = GetComponentsInChildren<SysFontText>();
		}
		else
		{
			_meshes = GetComponents<TextMesh>();
			_sprites = GetComponents<SpriteText>();
			_texts = GetComponents<SysFontText>();
		}
		
		// The method name is fixed here, in Start only, so changing _type at runtime has no
		// effect.
		UpdateMethodName();

        // Flags dirty so the first Update writes the initial text.
        dirty = true;
    }
	
	void UpdateMethodName()
	{
		string method = string.Empty;

		switch (_type)
		{
		case eTextType.GameMoney:
			method = "UpdateGameMoney";
			break;
		case eTextType.Level:
			method = "UpdateLevel";
			break;
		case eTextType.Cash:
			method = "UpdateCash";
			break;
		case eTextType.TrainingPoint:
			method = "UpdateTrainingPoint";
			break;
		case eTextType.LeftStatusPoint:
			method = "UpdateLeftStatusPoint";
			break;
		case eTextType.BestScoreSilverLeague:
			method = "UpdateBestScoreSilverLeague";
			break;
		case eTextType.BestScoreGoldLeague:
			method = "UpdateBestScoreGoldLeague";
			break;
		case eTextType.PlayerName:
			method = "UpdatePlayerName";
			break;
		case eTextType.LevelUpCost:
			method = "UpdateLevelUpCost";
			break;
		case eTextType.BestScoreGravesMode:
			method = "UpdateBestScoreGravesMode";
			break;
		case eTextType.CoinBoostCount:
			method = "UpdateCoinBoostCount";
			break;
		case eTextType.XpBoostCount:
			method = "UpdateXpBoostCount";
			break;
		case eTextType.FriendPower:
			method = "UpdateFriendPower";
			break;
		case eTextType.FriendPower_NOW_AND_MAX:
			method = "UpdateFriendPower_NowAndMax";
			break;
		case eTextType.RankReset:
			method = "UpdateRankReset";
			break;
		}

		_updateMethodName = method;
	}
	
	void OnEnable()
	{
        // On the first enable this runs before Start, while the method name is still empty, so
        // nothing happens until Start's dirty flag is handled.
        Invalidate();
	}

    void Update()
    {
        if (dirty == true)
        {
            Invalidate();
            dirty = false;
        }
    }

    public void Refresh()
    {
        dirty = true;
    }

    protected void Invalidate()
    {
        if (string.IsNullOrEmpty(_updateMethodName))
            return;

        // The method is found by its name string and scheduled rather than called directly. A
        // renamed Update* method is not caught at compile time.
        Invoke(_updateMethodName, 0f);
    }

    #region UPDATE_FUNCTION
    protected void UpdateText(string str)
	{
		foreach (TextMesh t in _meshes)
		{
			t.text = str;
		}

		foreach (SpriteText s in _sprites)
		{
			s.Text = str;
		}

		foreach (SysFontText t in _texts)
		{
			t.Text = str;
		}
	}

	/// <summary>
	/// 게임 머니 변경 시 텍스트 업대이트
	/// </summary>
	protected void UpdateGameMoney()
	{
		// The third format section is needed because "#,#" renders zero as an empty string. For
		// example 1234567 gives "1,234,567", -1500 gives "-1,500" and 0 gives "0", with the
		// current culture's group separator.
		string str = SaveData.GetMoney(false).ToString("#,#;-#,#;0");
		UpdateText(str);
	}

	/// <summary>
	/// 캐쉬(다이아) 변경 시 텍스트 업데이트
	/// </summary>
	protected void UpdateCash()
	{
		string str = SaveData.GetMoney(true).ToString("#,#;-#,#;0");
		UpdateText(str);
	}

    /// <summary>
    /// 레벨 변경 시 텍스트 업데이트
    /// </summary>
    protected void UpdateLevel()
	{
        string str = SaveData.GetLevel().ToString();
        UpdateText(str);
	}

    /// <summary>
    /// 트레이닝 포인트 변경 시 텍스트 업데이트
    /// </summary>
    protected void UpdateTrainingPoint()
    {
        StatUpgradeInfo info = SaveData.GetUpgrade();
        int max = Constants.instance._statusTotalPointMax;

        string str = GameEventHandler.GetTrainingPointString(info, max);
        UpdateText(str);
    }

    /// <summary>
    /// 남은 스테이터스 포인트 변경 시 텍스트 업데이트
    /// </summary>
    protected void UpdateLeftStatusPoint()
    {
        int left = GameEventHandler.GetLeftStatusPoint();
        string str = left.ToString();
        UpdateText(str);
    }

    /// <summary>
    /// 실버리그 최고 점수 변경 시 텍스트 업대이트
    /// </summary>
    protected void UpdateBestScoreSilverLeague()
	{
		// Index 0 is read as the silver league and index 1 in the gold method below, so leagues
		// must have at least two entries.
		string key = Constants.instance.leagues[0].id;
		string str = SaveData.GetLeagueBestMoney(key).ToString();
		UpdateText(str);
	}

	/// <summary>
	/// 골드리그 최고 점수 변경 시 텍스트 업대이트
	/// </summary>
	protected void UpdateBestScoreGoldLeague()
	{
		string key = Constants.instance.leagues[1].id;
		string str = SaveData.GetLeagueBestMoney(key).ToString();
		UpdateText(str);
	}

	/// <summary>
	/// Player 이름 변경 시 텍스트 업데이트
	/// </summary>
	protected void UpdatePlayerName()
	{
		string str = SaveData.GetPlayerName();
		UpdateText(str);
	}

    /// <summary>
    /// 레벨업 비용 변경 시 텍스트 업데이트
    /// </summary>
    protected void UpdateLevelUpCost()
    {
        int lv = SaveData.GetLevel();
        int cost = Constants.instance.GetLevelUpCost(lv);
        string str = cost.ToString();
        UpdateText(str);
    }

    /// <summary>
    /// 그레이브모드 최고 기록 변경 시 텍스트 업데이트
    /// </summary>
    protected void UpdateBestScoreGravesMode()
    {
        // Positive scores print as digits, a negative score prints as a literal "?", and zero
        // prints as "0".
        UpdateText(SaveData.GetGravesBestScore().ToString("#;?;0"));
    }

    /// <summary>
    /// 코인 부스터 개수 업데이트
    /// </summary>
    protected void UpdateCoinBoostCount()
    {
        string format = StringTable.instance.GetItem(StringTable.StringId.Menu_Goldcoin_MyBoostItem);
        // The string table entry is a format string whose {0} receives the booster count.
        UpdateText( string.Format(format, SaveData.GetBoostCount(eBoosterType.COIN)) );
    }

    /// <summary>
    /// XP 부스터 개수 업데이트
    /// </summary>
    protected void UpdateXpBoostCount()
    {
        string format = StringTable.instance.GetItem(StringTable.StringId.Menu_EXP_MyBoostItem);
        UpdateText( string.Format(format, SaveData.GetBoostCount(eBoosterType.XP)) );
    }

    protected void UpdateFriendPower()
    {
        // The cast to int truncates any fraction of the friendship power count.
        int count = (int)GameManager.instance.player.FriendShipPowerCount;
        UpdateText(count.ToString());
    }

    protected void UpdateFriendPower_NowAndMax()
    {
        int now = (int)GameManager.instance.player.FriendShipPowerCount;
        int max = Constants.instance.FriendPowerLimit;

        string str = string.Format("{0}/{1}", now, max);
        UpdateText(str);
    }

    protected void UpdateRankReset()
    {
        // When the helper is unavailable the text is blanked. When no RankData exists, the text is
        // left as it was.
        if (!HSPHelper.Instance.isAvailable())
        {
            UpdateText(string.Empty);
            return;
        }
        RankData rankData = FindObjectOfType(typeof(RankData)) as RankData;

        if (rankData == null)
            return;
        
        // While the stored reset time is already past, this re-invokes itself every 0.1 s until
        // RankData holds a future time.
        if(rankData.ResetTime < NISTService.UTCNow)
        {
            Invoke("UpdateRankReset", 0.1f);
            return;
        }

        TimeSpan span = rankData.ResetTime - NISTService.UTCNow;

        string strFormat = StringTable.instance.GetItem(StringTable.StringId.UIText_WeeklyReset_Remain_Text);
        // Only whole days and hours are shown. For a span of 2 days 5 hours 30 minutes, the format
        // gets "2" and "5", and a zero part prints as "0".
        string day = span.Days.ToString("#;-;0"), hour = span.Hours.ToString("#;-;0");
        string final = string.Format(strFormat, day, hour);

        UpdateText(final);
    }
    #endregion

    #region EVENT
	/// <summary>
	/// Each event handler below calls Refresh only for the text types whose value that event can
	/// change, and leaves other types alone.
	/// </summary>
	public void OnRankResetLoaded()
	{
		switch (_type)
		{
			case eTextType.RankReset:
				Refresh();
				break;
		}
	}
    public void OnGameCenterPlayerScoreLoaded()
    {
        switch (_type)
        {
            case eTextType.BestScoreSilverLeague:
            case eTextType.BestScoreGoldLeague:
            case eTextType.BestScoreGravesMode:
                Refresh();
                break;
        }
    }
    public void OnCheckGiftItem()
    {
        switch (_type)
        {
            case eTextType.GameMoney:
            case eTextType.Cash:
            case eTextType.FriendPower:
                Refresh();
                break;
        }
    }
	public void OnPurchaseSuccess()
	{
		switch (_type)
		{
			case eTextType.GameMoney:
			case eTextType.Cash:
				Refresh();
				break;
		}
	}
    public void OnTrainingSuccess()
    {
        switch (_type)
        {
            case eTextType.GameMoney:
            case eTextType.Cash:
            case eTextType.TrainingPoint:
                Refresh();
                break;
        }
    }
    public void OnLevelChanged()
    {
        switch( _type )
        {
            case eTextType.Level:
                Refresh();
                break;
        }
    }
    #endregion
}
