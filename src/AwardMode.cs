/*
 * Runs the award ceremony selected when the league manager reports awarding: it places up to four
 * boxers in ranked slots, dresses them, plays per-slot animations and spawns effects for the
 * player's rank. OnSelected sets things up in a fixed order: spare enemy instances are created
 * first because InitBoxers borrows them for rival slots, then effects are spawned and the
 * reward-unlock flag is computed. Result popups chain through CheckPopupNotice, which each popup
 * passes back as its close callback, until OnResultNext is invoked after one second. Leaving the
 * mode destroys the spare boxers and effects and restores the player's saved outfit if the
 * ceremony changed it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwardMode : GameMode
{
    /// <summary>
    /// Ranking indices below this are podium slots; a player with rankingIndex 0-2 stands among
    /// them and needs only one spare rival instance.
    /// </summary>
    const int           AWARD_RANKING               = 3;
    /// <summary>
    /// Slot count for _boxers and the per-slot arrays: three podium slots (0-2) filled by
    /// InitBoxers' loop, plus slot 3, which InitBoxers uses only for a player ranked outside the
    /// podium.
    /// </summary>
    const int           AWARD_BOXER_NUM             = 4;

    /// <summary>
    /// Used twice: as the number of spare instances when the player is off the podium, and as the
    /// one-based rank from which the encouragement popup shows, which is every rank except first.
    /// </summary>
    const int           ENCOURAGE_RANKING           = 2;

    [System.Serializable]
    public class AwardItems
    {
        /// <summary>
        /// Item IDs to put on the boxer in the matching slot; an empty array skips the merge step
        /// in InitBoxers.
        /// </summary>
        public int[]    _ID;
    };

    /// <summary>
    /// Indexed by ranking slot; InitBoxers leaves a slot unset when the league has no entry for
    /// that rank.
    /// </summary>
    protected Athlete[] _boxers                             = new Athlete[AWARD_BOXER_NUM];

    /// <summary>
    /// Clips matched to _boxers by slot index; slots beyond this array get no animation.
    /// </summary>
    public AnimationClip[] _awardAnim                       = null;

    /// <summary>
    /// Per-slot outfit IDs; slot 0 additionally receives the league's reward items through
    /// WearRewardItems.
    /// </summary>
    public AwardItems[] _awardItems                         = new AwardItems[AWARD_BOXER_NUM];

    /// <summary>
    /// UI and scene effects are picked by the player's ranking clamped to slot 3, so all off-podium
    /// ranks share the last entry.
    /// </summary>
    public GameObject[] _uiEffect                           = new GameObject[AWARD_BOXER_NUM];
    public GameObject[] _sceneEffect                        = new GameObject[AWARD_BOXER_NUM];

    public GameObject   _nextPanel                          = null;

    // Used for mode restore when player logout in the middle of awarding
    protected bool      _changed                            = false;
    /// <summary>
    /// Limits CheckPopupEncouragement to one run per award; cleared in OnSelected.
    /// </summary>
    protected bool      _encourage                          = false;

    // The others
    protected Athlete[] extraInstance                       = new Athlete[2];
    protected List<GameObject> _effects                     = new List<GameObject>();

    public AwardMode()
    {
        _modeID = GameModeID.AWARD;
    }
    

    // Achievement
    #region Achievement
    static int[]        belts                               = new int[] { 51, 52, 247, 248, 249, 250 };
    /// <summary>
    /// WearRewardItems treats these IDs as one group: if any reward is in the set, every member is
    /// removed from the current outfit before the rewards are added.
    /// </summary>
    static HashSet<int> setBeltItems                        = new HashSet<int>(belts);
    #endregion

    public void Start()
    {
    }

    /// <summary>
    /// Returns the game object of the boxer in a ranking slot, or null when the array is missing,
    /// the slot is past its end, or the slot is empty.
    /// </summary>
    public GameObject GetTarget(int ranking)
    {
        if (null != _boxers && ranking < _boxers.Length && null != _boxers[ranking])
        {
            return _boxers[ranking].gameObj;
        }

        return null;
    }

    public override void OnGameStart()
    {
        enabled                                              = true;
    }

    /// <summary>
    /// OnGameOver also ends the league's awarding, so it runs before the switch to the menu mode.
    /// </summary>
    public override void OnResultNext()
    {
        OnGameOver();
        GameManager.instance.ChangeMode(GameModeID.MENU);
    }

    public override void OnLeaveMode()
    {
        GameManager.instance.EndGame();
        Reset();

        if (null != GarbageCollector.instance)
            GarbageCollector.instance.Collect();
    }

    /// <summary>
    /// Undoes what OnSelected created: spare boxers, tracked effects, and, when _changed is set,
    /// the player's outfit, which is reapplied from SaveData's wearing list.
    /// </summary>
    protected void Reset()
    {
        // Remove all things
        for (int i = 0; i < extraInstance.Length; i++)
        {
            if (null == extraInstance[i])
                continue;
            CommonAction.SafeDestroy(extraInstance[i].gameObject);
            extraInstance[i] = null;
        }

        foreach (GameObject eff in _effects)
            CommonAction.SafeDestroy(eff);
        _effects.Clear();

        // Restore player's dressup
        if (_changed)
        {
            int[] wearings = SaveData.GetWearingItems();
            ShopData.instance.DressUp(GameManager.instance.player, wearings);
            _changed = false;
        }

        // Hide fans
        AudienceManager.instance.StopFlashes();

        // Tag-based sweep for in-game effects, separate from the _effects list.
        CommonAction.SafeDestroyWithTag("InGameEffect");
    }

    public override void OnGameOver()
    {
        base.OnGameOver();
        GameManager.leagueManager.OnAwardingEnd(); // Clear
    }

    public override void DoCeremony()
    {
    }

    public override void DoProvoke()
    {
    }
    
    /// <summary>
    /// Creates the spare rival bodies InitBoxers uses after the main enemy. Three podium slots
    /// minus the player's leave two rivals (enemy plus one spare) when rankingIndex is 0-2;
    /// otherwise three rivals need two spares. Example: rankingIndex 5 gives count 2.
    /// </summary>
    private void InitExtraInstance()
    {
        LeagueManager   manager = GameManager.leagueManager;
        int             count   = manager.player.rankingIndex < AWARD_RANKING ? 1 : ENCOURAGE_RANKING;
        GameObject      prefab  = GameManager.instance._enemyPrefab;

        for (int i = 0; i < count; i++)
        {
            GameObject newInstance  = Instantiate(prefab) as GameObject;
            extraInstance[i]        = newInstance.GetComponent(typeof(Athlete)) as Athlete;
        }
    }

    /// <summary>
    /// Merges reward IDs into an outfit. A null or empty side returns the other array unchanged.
    /// Otherwise a belt reward first strips every belt ID from the outfit, then all rewards are
    /// added; the HashSet drops duplicates and does not keep order. Example: wearings {10, 51} and
    /// rewards {52, 7} give {10, 52, 7} in some order.
    /// </summary>
    int[] WearRewardItems(int[] wearings, int[] rewards)
    {
        if (wearings == null || wearings.Length == 0) return rewards;
        if (rewards == null || rewards.Length == 0) return wearings;

        HashSet<int> set = new HashSet<int>(wearings);
        foreach (int id in rewards)
        {
            if (setBeltItems.Contains(id))
            {
                foreach (int belt in setBeltItems)
                    set.Remove(belt);
                break;
            }
        }

        foreach (int id in rewards)
            set.Add(id);
        int[] arr = new int[set.Count];
        set.CopyTo(arr);
        return arr;
    }

    /// <summary>
    /// Fills slots 0-2 by ranking: the player's slot gets the player, and each other slot takes the
    /// next rival body (enemy, then extraInstance[0], then [1]) dressed from the association's
    /// data. Example: rankingIndex 1 puts the enemy at slot 0 and extraInstance[0] at slot 2.
    /// </summary>
    private void InitBoxers()
    {
        LeagueManager manager               = GameManager.leagueManager;
        int         usedInstance            = 0;

        int[]       items                   = null;
        GameManager.instance.player.Relax(true);
        GameManager.instance.enemy.Relax(true);
        for (int i = 0; i < AWARD_BOXER_NUM - 1; i++)
        {
            int[]   willWearing             = null;

            if (i < _awardItems.Length)
                willWearing                 = _awardItems[i]._ID;
            
            // Slot 0 wears the league reward items on top of its configured items.
            if (0 == i)
                willWearing = WearRewardItems(willWearing, manager.rewardItems);

            if (i == manager.player.rankingIndex)
            {
                _boxers[i]                  = GameManager.instance.player;

                // A non-empty list is merged onto the saved outfit, and _changed makes Reset dress
                // the player back from SaveData.
                if (0 < willWearing.Length)
                {
                    items                   = WearRewardItems(SaveData.GetWearingItems(), willWearing);
                    ShopData.instance.DressUp(GameManager.instance.player, items);
                    _changed                = true;
                }
            }
            else
            {
                LeagueEntry entry           = manager.GetEntryByRanking(i);
                // With no league entry for this rank the slot stays empty and no rival body is
                // used up.
                if (null == entry)
                    continue;
                BoxerData   data            = GameManager.theAssociation.GetBoxer(entry.name);
                // usedInstance counts rivals placed so far: the first takes the main enemy, later
                // ones the spare at usedInstance - 1.
                Athlete     target          = (0 == usedInstance ? GameManager.instance.enemy : extraInstance[usedInstance - 1]);
                target.name                 = entry.name;

                items                       = (null != data ? data.items : null);
                if (0 < willWearing.Length)
                    items                   = WearRewardItems(items, willWearing);
                // Missing boxer data dresses the rival with null items and an empty face file
                // name.
                string      faceFileName    = null != data ? data.faceFileName : string.Empty;

                ShopData.instance.DressUp(target, items, faceFileName);
                target.Show(true);

                _boxers[i]                  = target;

                ++usedInstance;
            }
        }

        // At least, player should be at the last
        if (manager.player.rankingIndex + 1 > AWARD_BOXER_NUM - 1)
            _boxers[AWARD_BOXER_NUM - 1]    = GameManager.instance.player;

        // Each boxer plays the clip for its slot index; empty slots still advance the index.
        int         idx                     = 0;
        foreach (Athlete boxer in _boxers)
        {
            if (null != boxer && idx < _awardAnim.Length)
                boxer.PlayAnim(_awardAnim[idx].name);
            idx++;
        }
    }

    private void CreateEffect()
    {
        LeagueManager manager               = GameManager.leagueManager;
        // Clamps to the last slot: rankingIndex 6 uses the effects at index 3.
        int         ranking                 = Mathf.Min(manager.player.rankingIndex, AWARD_BOXER_NUM - 1);

        if (null != _sceneEffect[ranking])
            _effects.Add(CommonAction.CreateGameObject(_sceneEffect[ranking]));
        if (null != _uiEffect[ranking])
            _effects.Add(CommonAction.CreateGameObjectAndAttach(_uiEffect[ranking], Constants.instance.guiCamera));
    }

    public override void OnSelected()
    {
        _encourage = false;

        // Must run before InitBoxers, which reads extraInstance.
        InitExtraInstance();
        InitBoxers();
        CreateEffect();
        CheckUnlockMode();
        _itemUnlocked = IsRewardItemUnlocked();
      
        UIPanelManager.instance.Dismiss();
    }

    /// <summary>
    /// True only when the league result wins items and at least one reward item is not yet
    /// purchased.
    /// </summary>
    bool IsRewardItemUnlocked()
    {
        if (!GameManager.leagueManager.isWinningItems) return false;
        foreach (int itemID in GameManager.leagueManager.rewardItems)
            if (!SaveData.IsItemPurchased(itemID)) return true;
        return false;
    }

    public override void ShowResultNextPanel()
    {
        base.ShowResultNextPanel();


        ShowHideUI();
    }

    public override void ShowHideRetryButton(UIButton btn, bool hide)
    {
        // Passes hide as true whatever the caller asked.
        base.ShowHideRetryButton(btn, true);
    }

    /// <summary>
    /// Each popup reruns this method when closed; because each one clears or sets its own flag
    /// first, the next call falls through to the next step, ending with OnResultNext after one
    /// second.
    /// </summary>
    public override void CheckPopupNotice()
    {
        if (CheckPopupNoticeReward())
            return;
        if (CheckPopupEncouragement())
            return;
        GUIEventHandler.instance.Invoke("OnResultNext", 1.0f);
    }

    public void CheckUnlockMode()
    {
    }

    public bool CheckPopupNoticeReward()
    {
        if (!_itemUnlocked)
            return false;

        _itemUnlocked = false;
        UIPopupLeagueAward.instance.Begin(this, "CheckPopupNotice", GameManager.leagueManager.rewardItems);
        return true;
    }

    public bool CheckPopupEncouragement()
    {
        if (_encourage)
            return false;

        _encourage = true;

        LeagueManager manager = GameManager.leagueManager;
        // rankingIndex is zero-based, so first place (ranking 1) returns false without a popup,
        // with _encourage already set.
        int ranking = manager.player.rankingIndex + 1;
        if (ranking < ENCOURAGE_RANKING)
            return false;

        string title = StringTable.instance.GetItem(StringTable.StringId.UIText_Pop_Title_Encouragement);
        string desc = StringTable.instance.GetItem(StringTable.StringId.UIText_Pop_Des_Encouragement);

        UIMessageBox.instance.Begin(new UIMessageBox.Callback(CheckPopupNotice), null, title, desc, UIMessageBox.MessageType.OK);

        return true;
    }
}
