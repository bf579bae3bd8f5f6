/*
 * Fills one boxer's info panel. UpdateInfo writes the display name and stat upgrades, looks up the
 * boxer's league entry to write ranking and record text, then sets the country flag. All three
 * UpdateRankingInfo overloads end in the LeagueEntry version: the player's entry comes from league
 * index 0, and any other boxer's is found by name.
 */
using UnityEngine;
using System;

[Serializable]
public class BoxerInfoUI{

    public SpriteTextHelper _name;
    public SpriteText _ranking;
    public SpriteText _records;

    public PackedSprite _flag;
    public StatInfoUI _stats;

    // --------------------------------------
    // Protected MemberFunction
    // --------------------------------------
    protected void UpdateRankingInfo()
    {
        LeagueEntry entry = GameManager.leagueManager.GetEntryByIndex(0); // local
        UpdateRankingInfo( entry );
    }

    protected void UpdateRankingInfo( string enemyName )
    {
        LeagueEntry entry = GameManager.leagueManager.GetEntryByName( enemyName );
        UpdateRankingInfo( entry );
    }


    protected void UpdateRankingInfo(LeagueEntry entry )
    {
        // When the lookup finds no entry, the ranking and record texts keep whatever they showed
        // before.
        if( entry == null )
        {
            return;
        }

        if (null != _ranking)
        {
            _ranking.Text = GameEventHandler.GetRankingString(entry.rankingIndex);
        }

        if (null != _records)
        {
            _records.Text = GameEventHandler.GetRecordString( entry.ko, entry.tko, entry.lose );
        }
    }

    // --------------------------------------
    // Public MemberFunction
    // --------------------------------------
    public void UpdateInfo( Athlete boxer )
    {
        if (null != _name)
        {
            _name.setText( boxer.displayName );
        }

		_stats.SetUpgrades( boxer.upgrades );

		// The lookup for other boxers uses boxer.name, not displayName.
		if( GameManager.instance.IsPlayer( boxer ) ) {
			UpdateRankingInfo();
		} else {
			UpdateRankingInfo( boxer.name );
		}

		GUIEventHandler.SetFlagCountry( _flag, boxer.country);
    }

}
