/*
 * Groups the inspector-assigned objects of the fight result screen: win and lose banners, score
 * and reward fields, mission outcome, level display, and the next panel and button. A subset of
 * these is exposed through read-only properties. FightResultNextUI separately holds the two
 * follow-up panels for quick match and world series.
 */
using UnityEngine;

using System;

[Serializable]
public class FightResultUI
{
	public GameObject _Win;
	public GameObject _Lose;

	public GameObject _ShowResultPanel;
	
	public GameObject _EarnedGold;
	public GameObject _EarnedEXP;
	public GameObject _AnalyticsPlay;
	public GameObject _OffenseScore;
	public GameObject _DefenseScore;
	public GameObject _BonusScore;
	public GameObject _RankingPoint;

	public GameObject _MissionComplete;
	public GameObject _MissionFail;

	public GameObject _LevelScoring;
	public GameObject _Level;
	
	public UIPanel _NextPanel;

	public UIButton _NextButton;
	
	// Properties

	public GameObject win { get { return _Win;}}
	public GameObject lose { get { return _Lose;}}

	public GameObject offenseScore { get { return _OffenseScore;}}
	public GameObject defenseScore { get { return _DefenseScore;}}

	public GameObject missionComplete { get { return _MissionComplete;}}
	public GameObject missionFail { get { return _MissionFail;}}
	
	public GameObject bonusScore { get { return _BonusScore;}}
	
	public GameObject level { get { return _Level;}}
	public GameObject rankingPoint { get { return _RankingPoint;}}

    public UIPanel nextPanel { get { return _NextPanel; } }

    public UIButton nextButton { get { return _NextButton; } }

    public void ShowNextButton(bool show)
    {
        // Hides the button by collapsing its scale to zero instead of deactivating it; showing
        // sets the scale to (1,1,1), replacing any other scale the button had.
        int scale = show ? 1 : 0;
        _NextButton.transform.localScale = Vector3.one * scale;
    }
}

[Serializable]
public class FightResultNextUI
{
    public UIPanel _QuickMatch;
    public UIPanel _WorldSeries;

    public UIPanel quickMatch { get { return _QuickMatch; } }
    public UIPanel worldSeries { get { return _WorldSeries; } }
}
