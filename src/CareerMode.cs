/*
 * Runs a career league match between the player and the league's current enemy. OnSelected
 * prepares the next-match screen and picks the enemy by name, OnSelectEnemy shows the mission and
 * applies the league level, and OnGameStart resets boxers and UI and forces the round state. Win
 * and loss both wait on a service-state check before recording results, while quitting records a
 * loss at once. MatchReward fills the reward arrays that GetRewardValue and IsBoosted read back,
 * and OnResultNext moves on to the award mode or the career management mode.
 */
using UnityEngine;

public class CareerMode : GameMode
{
    /// <summary>
    /// All three arrays are indexed by eRewardType and sized to RewardTypeCount.
    /// </summary>
    protected int[]     _rewardValues           = new int[(int)eRewardType.RewardTypeCount];
    protected int[]     _rewardGrade            = new int[(int)eRewardType.RewardTypeCount];
    protected int[]     _boostedValues          = new int[(int)eRewardType.RewardTypeCount];

    protected int       rewardGold
    {
        get { return _rewardValues[(int)eRewardType.GOLD]; }
        set { _rewardValues[(int)eRewardType.GOLD] = value; }
    }

    protected int       rewardExp
    {
        get { return _rewardValues[(int)eRewardType.EXP]; }
        set { _rewardValues[(int)eRewardType.EXP] = value; }
    }

    protected int       boostedGold
    {
        get { return _boostedValues[(int)eRewardType.GOLD]; }
        set { _boostedValues[(int)eRewardType.GOLD] = value; }
    }

    protected int       boostedExp
    {
        get { return _boostedValues[(int)eRewardType.EXP]; }
        set { _boostedValues[(int)eRewardType.EXP] = value; }
    }

    public override bool pausable
    {
        get { return true; }
    }

    public override bool reportGameResult
    {
        get { return true; }
    }

    public override bool hasRound
    {
        get { return true; }
    }

    /// <summary>
    /// Round length comes from the fight time in the shared state time table.
    /// </summary>
    public override float roundTime
    {
        get
        {
            return Constants.instance.gameStateTimeTable.fightTime;
        }
    }

    public CareerMode()
    {
        _modeID = GameModeID.CAREER;
    }

    public override bool IsNeedAI()
    {
        return true;
    }

    public override bool IsPlayable()
    {
        return SaveData.IsPaidApp();
    }

    public override void ShowHideUI()
    {
        GUIEventHandler.instance.BringInVsPanel();
        base.ShowHideUI();
    }

    public override void OnLeaveMode()
    {
        base.OnLeaveMode();
    }

    public override void OnGameStart()
    {
        enabled = true;
        ResetTransforms();

        ShowHideUI();

        AudienceManager.instance.Show(true);
        GameManager.instance.Reset();
        GameManager.instance.player.Reset();
        GameManager.instance.player.SetCondition(SaveData.GetCondition());
        GUIEventHandler.instance.BringInVsPanel();
        GUIEventHandler.instance.SetInGameVsName(GameManager.instance.player.displayName, GameManager.instance.enemy.displayName);
        GUIEventHandler.SetFlagCountry(GUIEventHandler.instance._InGameVS.flag1P, GameManager.instance.player.country);
        GUIEventHandler.SetFlagCountry(GUIEventHandler.instance._InGameVS.flag2P, GameManager.instance.enemy.country);
        GUIEventHandler.instance._InGameVS.Reset();

        // The mission label uses the localized name when nameID is set, falls back to mission.name
        // when that lookup is empty, and is then placed into the InGame_MissionName format string.
        MatchMissionInfo mission = GameManager.instance.matchMission.currentMission;
        if (mission != null)
        {
            string missionName = string.Empty;
            if (StringTable.StringId.Null != mission.nameID)
                missionName = StringTable.instance.GetItem(mission.nameID);
            if (missionName.Length == 0)
                missionName = mission.name;        
            string targetingMission = StringTable.instance.GetItem(StringTable.StringId.InGame_MissionName);
            GUIEventHandler.instance._InGameVS.SetMission(string.Format(targetingMission, missionName));
        }

        GUIEventHandler.instance.UpdateHealthGauge(GameManager.instance.player);
        GameManager.instance.ResetRound();
        GameManager.instance.StateInputForce(GameManager.GameStateID.ROUND);
        GameManager.instance.FsmEvent("match");
        GameManager.instance.matchMission.OnGameStart();
        PlayBgm();
    }

    public override void OnGameWin()
    {
        // Results are applied only if the service state is Available; otherwise nothing is saved or
        // rewarded.
        HSPHelper.Instance.CheckServiceProperties((service_state) =>
            {
                if (service_state.HasValue && service_state.Value == HSPServiceProperties.HSPLaunchingState.Available)
                {
                    enabled = false;

                    Athlete player = GameManager.instance.player;
                    // The KO flag is read before any record or league update and passed to the
                    // league result.
                    bool isKOByPlayer = GameManager.instance.DidWinByKO(player);
                    player.ResetFriendShipPower();
                    player.record.SaveMatchRecord();
                    GameManager.instance.matchMission.OnGameOver();
                    GameManager.instance.ConsumeCondition();
                    GameManager.leagueManager.OnGameOver(true, isKOByPlayer);
                    // A win clears the league losing streak; OnGameOver and OnGameQuit raise it by
                    // one.
                    SaveData.SetLeagueLosingStreaks(0);
                    SaveMatchResult(true);

                    ShowGameResult();

                    // A new mission is drawn only after ShowGameResult has used the current one.
                    GameManager.instance.matchMission.RandomSelect();

                    GUIEventHandler.instance._InGameVS.Reset();

                    GameManager.instance.achievementManager.OnGameOver();
                }
                else
                {
                    enabled = false;
                    // Without an available service, the league's current round is set one back and
                    // either button leads to the main menu; no record, mission, condition or
                    // reward change is made.
                    GameManager.leagueManager.SetCurrentRound(GameManager.leagueManager.curRound - 1);
                    UIMessageBox.instance.Begin(
                        new UIMessageBox.Callback(GUIEventHandler.instance.GotoMainMenu),
                        new UIMessageBox.Callback(GUIEventHandler.instance.GotoMainMenu),
                        string.Empty,
                        StringTable.instance.GetItem(StringTable.StringId.LineMessage_NetworkError_General),
                        UIMessageBox.MessageType.OK);
                }
            });
    }

    /// <summary>
    /// Loss counterpart of OnGameWin behind the same service check: records a loss to the league
    /// with the player's KO flag and raises the losing streak; the unavailable branch matches
    /// OnGameWin's.
    /// </summary>
    public override void OnGameOver()
    {
        HSPHelper.Instance.CheckServiceProperties((service_state) =>
            {
                if (service_state.HasValue && service_state.Value == HSPServiceProperties.HSPLaunchingState.Available)
                {
                    enabled = false;

                    Athlete player = GameManager.instance.player;
                    bool isKOByPlayer = GameManager.instance.DidWinByKO(player);
                    GameManager.instance.player.record.SaveMatchRecord();
                    GameManager.instance.matchMission.OnGameOver();
                    GameManager.instance.ConsumeCondition();
                    GameManager.leagueManager.OnGameOver(false, isKOByPlayer);
                    SaveData.SetLeagueLosingStreaks(SaveData.GetLeagueLosingStreaks() + 1);
                    GameManager.instance.player.ResetFriendShipPower();
                    SaveMatchResult(false);
                    
                    ShowGameResult();
                    GameManager.instance.matchMission.RandomSelect();

                    GUIEventHandler.instance._InGameVS.Reset();

                    GameManager.instance.achievementManager.OnGameOver();
                }
                else
                {
                    enabled = false;
                    GameManager.leagueManager.SetCurrentRound(GameManager.leagueManager.curRound - 1);
                    UIMessageBox.instance.Begin(
                        new UIMessageBox.Callback(GUIEventHandler.instance.GotoMainMenu),
                        new UIMessageBox.Callback(GUIEventHandler.instance.GotoMainMenu),
                        string.Empty,
                        StringTable.instance.GetItem(StringTable.StringId.LineMessage_NetworkError_General),
                        UIMessageBox.MessageType.OK);
                }
            });
    }

    /// <summary>
    /// Applies a loss at once, without the service check: the leave count and losing streak each
    /// rise by one and the league gets a non-KO loss, but no match record is saved and no result is
    /// shown.
    /// </summary>
    public override void OnGameQuit()
    {
        SaveData.SetMatchLeaveCount(SaveData.GetMatchLeaveCount() + 1);
        GameManager.instance.matchMission.OnGameOver();
        GameManager.instance.ConsumeCondition();
        GameManager.leagueManager.OnGameOver(false, false);
        SaveData.SetLeagueLosingStreaks(SaveData.GetLeagueLosingStreaks() + 1);
        GameManager.instance.matchMission.RandomSelect();
        GameManager.instance.player.ResetFriendShipPower();
    }

    protected override void ResetResultPrefabs()
    {
        base.ResetResultPrefabs();
    }

    public override void ShowHideRetryButton(UIButton btn, bool hide)
    {
        // Always asks the base to hide the retry button.
        base.ShowHideRetryButton(btn, true);
    }

    /// <summary>
    /// After the base handling and closing popups, an awarding league goes to the award mode;
    /// otherwise the career management mode is selected and its ranking panel refreshed.
    /// </summary>
    public override void OnResultNext()
    {
        base.OnResultNext();
        GUIEventHandler.instance.EndPopup();

        if (GameManager.leagueManager.isAwarding)
        {
            GameManager.instance.SelectMode(GameModeID.AWARD);
        }
        else
        {
            GameManager.instance.SelectMode(GameModeID.CAREER_MANAGE);

            // The worldSeries panel is cast to UIRankingPanel to refresh its ranking after it is
            // brought in.
            UIPanel nextScreen = GUIEventHandler.instance.fightResultNext.worldSeries;
            UIPanelManager.instance.BringIn(nextScreen);
            ((UIRankingPanel)nextScreen).UpdateRanking();
        }
    }

    /// <summary>
    /// Gold is boosted by the coin booster; experience is derived from the pre-match level, XP and
    /// the unboosted gold, then boosted and capped at expIncMax. Only the boosted values are
    /// granted through OnMatchReward.
    /// </summary>
    public override void MatchReward()
    {
        GameManager                 instance    = GameManager.instance;
        Athlete                     player      = instance.player;

        rewardGold                              = GameManager.instance.CalcMatchRewardMoney(player);
        boostedGold                             = GameEventHandler.ApplyBooster(eBoosterType.COIN, rewardGold);

        rewardExp                               = GameEventHandler.CalcRewardXp(instance.prevLV, instance.prevXP, rewardGold);
        boostedExp                              = Mathf.Min(instance.expIncMax, GameEventHandler.ApplyBooster(eBoosterType.XP, rewardExp));

        // When boosting or the cap changes experience, the base value becomes half the boosted one
        // (integer division). Example: rewardExp 100, boosted 200, cap 150 gives boostedExp 150
        // and rewardExp 75.
        if (boostedExp != rewardExp)
            rewardExp                           = boostedExp / 2;

        CheckBoostRunOut();

        GameManager.instance.OnMatchReward(boostedGold, boostedExp);
    }

    /// <summary>
    /// boost selects the boosted array; both hold the values from the last MatchReward call.
    /// </summary>
    public override int GetRewardValue(eRewardType type, bool boost)
    {
        int         idx     = (int)type;
        return         boost ? _boostedValues[idx] : _rewardValues[idx];
    }

    /// <summary>
    /// A booster counts as applied when its boosted value differs from the base; after the XP
    /// halving, boostedExp 1 and rewardExp 0 still count as boosted, while boostedExp 0 sets
    /// rewardExp to 0 and counts as not boosted.
    /// </summary>
    public override bool IsBoosted(eBoosterType type)
    {
        switch (type)
        {
            case eBoosterType.COIN:
                return     boostedGold != rewardGold;
            case eBoosterType.XP:
                return     boostedExp != rewardExp;
            default:
                break;
        }

        return false;
    }

    public override int GetRewardGrade(eRewardType type)
    {
        return _rewardGrade[(int)type];
    }

    /// <summary>
    /// Sets up the next-match screen: the enemy is chosen by the league's enemy name, both boxers
    /// are shown facing each other with their info cards filled, and the league's fight money is
    /// copied to the manager before the player is exhausted.
    /// </summary>
    public override void OnSelected()
    {
        AudienceManager.instance.Show(true);
        UIPanelManager.instance.BringIn("Panel_Main_Play_Career_NextMatch");

        GameManager.instance.player.SetCondition(SaveData.GetCondition());

        string enemy = GameManager.leagueManager.enemy.name;
        GameManager.instance.SelectEnemy(enemy);

        GameManager.instance.enemy.Show(true);
        GameManager.instance.LookAtEachOther(true);

        MatchInfoUI info = GUIEventHandler.instance.matchCareer;
        Athlete player = GameManager.instance.player;
        Athlete target = GameManager.instance.enemy;
        info.boxer1P.UpdateInfo(player);
        info.boxer2P.UpdateInfo(target);

        GameManager.eventHandler.OnGameSelect();
        GameManager.instance.fightMoney = GameManager.leagueManager.fightMoney;
        GameManager.instance.player.Exhaust();
    }

    /// <summary>
    /// Shows the current mission text for this mode and applies the league's level data to the
    /// selected enemy.
    /// </summary>
    public override void OnSelectEnemy()
    {
        MatchInfoUI info        = GUIEventHandler.instance.matchCareer;
        MatchMission manager    = GameManager.instance.matchMission;
        string missionDesc      = manager.GetCurrentMissionDesc();

        info.missionSign.SetMissionDesc(missionDesc, modeID);

        GameManager.instance.enemy.ApplyLeagueLevel(GameManager.leagueManager.levelData);
    }

    public override void TryToHit(Athlete hitter)
    {
        GameManager.instance.TryToHit(hitter);
    }

    /// <summary>
    /// The hitter's attack runs first, then the opponent is told it is targeted and the hitter
    /// turns to it when activeLookAt is set; the event handler is notified last.
    /// </summary>
    public override void OnAttackBegin(Athlete hitter)
    {
        hitter.OnAttack();

        Athlete target = GameManager.instance.GetOpponent(hitter);
        // Unity's object bool test: false for a null or destroyed opponent.
        if (target)
        {
            target.OnTargetAttack();

            if (hitter.activeLookAt)
                hitter.LookAt(target.TM.position);
        }

        GameManager.eventHandler.OnTryHit(hitter);
    }

    /// <summary>
    /// Hits and misses both end with Cheer after the usual handling; a miss passes no attack
    /// result.
    /// </summary>
    public override void OnHit(Athlete hitter, Athlete target, NewAttackResult result)
    {
        GameManager.eventHandler.OnHit(hitter, target, result);
        Cheer(hitter, target, result);
    }

    public override void OnMiss(Athlete hitter, Athlete target)
    {
        base.OnMiss(hitter, target);
        Cheer(hitter, target);
    }
}
