/*
 * Runs an endless survival mode in which the player knocks down a stream of randomly dressed,
 * randomly named enemies whose health rises with the down count. OnSelected prepares a spare
 * Athlete, preloaded assets, fog, the ring and the ranking panel, and OnGameStart resets the
 * counters and starts the round. Each enemy down goes through OnDown, which scores it, restarts
 * the bonus timer, rolls for or grants a reward and moves the state machine to enemy regeneration,
 * where Regen swaps in the spare boxer. Hits, counters, guards and dodges add to a running score
 * that Update shows each frame, along with the bonus countdown and the counting-up gold text. When
 * the player is counted out, OnGameOver checks the online service, reports the score, stores best
 * values and shows results, and OnLeaveMode undoes the scene changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Maldives.Networks;
using Maldives.Security;

public class PubMode : GameMode
{
    /// <summary>
    /// Each value indexes _rewardFuncs and _chanceFuncs, and Count sizes those arrays, so a new
    /// kind must go before Count and get both handlers in the constructor. The Invalid slots stay
    /// null.
    /// </summary>
    public enum eRewardType
    {
        Invalid = 0, Gold, Recovery, Rage, EnableRage,
        Count,
    }
    public enum eMedalType
    {
        invalid = 0, gold, silver, bronze
    }
    /// <summary>
    /// Item pools used to dress each enemy; Awake flattens them into _items.
    /// </summary>
    public ZombieItemSet _RandomItems;
	/// <summary>
	/// Fallback enemy names; Start replaces their _Name texts from the string table.
	/// </summary>
	public RandomNameSet[] _RandomNames;

    /// <summary>
    /// Percent chance, clamped to 0..100 in Awake, that a down arms a reward for the next down.
    /// </summary>
    public int _RewardChance;
    public RandomRewardItem[] _RewardItems;
    public int rewardGoldMax { get { return _RewardGoldMax; } }

    protected delegate void RewardFunc(string param);
    
    protected delegate bool RewardChanceFunc();
    /// <summary>
    /// Static arrays filled in the constructor with delegates to instance methods, so they are
    /// bound to the most recently constructed PubMode.
    /// </summary>
    protected static RewardFunc[] _rewardFuncs = new RewardFunc[(int)eRewardType.Count];
    protected static RewardChanceFunc[] _chanceFuncs = new RewardChanceFunc[(int)eRewardType.Count];
	/// <summary>
	/// Names taken from the friend list; each is removed when used, so a friend names at most one
	/// enemy until the list is refilled.
	/// </summary>
	protected List<RandomNameSet> _FriendNamePool = new List<RandomNameSet>();
	
    public int _RewardGoldMax;
    public int _RewardGoldPerSec;

    public GameObject _RandomBox;
    public PackedSprite _RewardSprite;

    protected GameObject _RandomBoxEffect;
    protected PositionLinker _RandomBoxLinker;

    public GameObject _Ring;
    public Vector3 _RingOffset;
    public Vector3 _RingScale;
    public FogParams _FogParams;

    public SpriteText _ScoreText;
    public SpriteText[] _RewardTexts;
    public float _RewardTextAnimSpeed = 10f;

    public PlayMakerFSM _RewardEffect;
    public SpriteText[] _RewardEffectText;
    protected bool isPlayingRewardText = false;

    public GameObject[] _resultPrefabs;

    public string _KillSoundName;
    public EnvSoundData _EnvironmentSound;
    protected float _EnvSoundTime = 0f;

    /// <summary>
    /// One array of item ids per item slot, taken from _RandomItems.
    /// </summary>
    protected int[][] _items = null;
    protected bool _loaded = false;
    /// <summary>
    /// Enemies knocked down this game; it drives enemy health, the pool size, the bonus time and
    /// the down bonus.
    /// </summary>
    protected ev_int _numDown = 0;
    protected ev_int _pubModeScore;
    /// <summary>
    /// curReward is the gold value currently shown while the text counts up to totalReward.
    /// </summary>
    protected ev_float curReward = 0f;
    protected ev_int totalReward = 0;

    /// <summary>
    /// Number of leading enemyPool entries that SelectEnemy may pick from.
    /// </summary>
    protected int _idxEnemyPoolMax;
    protected int[] _enemyPool = null;
    /// <summary>
    /// Spare Athlete that Regen swaps with the current enemy.
    /// </summary>
    protected Athlete _switcher = null;

    protected Vector3 _RingBackupOffset;
    protected Vector3 _RingBackupScale;
    /// <summary>
    /// True while the ring holds its backed-up transform; UpdateRingTransform checks it so a
    /// repeated call does not overwrite the backup with the mode values.
    /// </summary>
    protected bool _ringRestored = true;
    /// <summary>
    /// Set by a successful roll in ProcTurnReward and consumed on the next down; it also decides
    /// whether the box effect shows on the enemy.
    /// </summary>
    protected bool _hasReward;
    protected float lastRegenRoundTime = 0f;
    protected float lastGoldRewardRoundTime = 0f;
    protected int lastNameIndex = -1;
    
    public SpriteText _bonusScoreText;
    public SpriteText[] _TotalScoreTexts;

    public SpriteText[] _bonusTimeTexts;
    public UIProgressBar _bonusTimeBar;

    public UIProgressBar barTimeBonus { get { return _bonusTimeBar; } }
    public SpriteText[] textTimeBonusMsg { get { return _bonusTimeTexts; } }
    public SpriteText[] textTotalScore { get { return _TotalScoreTexts; } }

    protected SpriteText _unsupportedCheck;
    public int _jabScore;
    public int _hookScore;
    public int _upperScore;
    public int _guardScore;
    public int _weavingScore;
    public int _bonusTimeScore;
    public int _downBonusScore;

    public AnimationCurve _bonusTimeCurve;
    /// <summary>
    /// Seconds allowed for the bonus on the current enemy; _processTime counts fighting time since
    /// the last down.
    /// </summary>
    protected float _bonusTime;
    protected float _processTime;

    protected RankData _pubModeRanking;
    // 일반적인 게임모드에 있는 같은 역할의 변수보다 Athlete를 덜 의존
    protected bool _isMatchPlay;

    public static readonly string leaderboardName = "graves";
    public static readonly int PUBMODE_RANK_FACTOR = 1;

    private UIRankingPanelGraves _panelGraves;

	/// <summary>
	/// Sets the mode id and fills the handler tables; the Invalid slots stay null.
	/// </summary>
	public PubMode()
	{
		_modeID = GameModeID.PUB_MODE;
		
		_rewardFuncs[(int)eRewardType.Gold] = ProcRewardGold;
		_rewardFuncs[(int)eRewardType.Recovery] = ProcRewardRecovery;
		_rewardFuncs[(int)eRewardType.Rage] = ProcRewardRage;
        _rewardFuncs[(int)eRewardType.EnableRage] = ProcRewardRageEnable;
		
		_chanceFuncs[(int)eRewardType.Gold] = CheckRewardChanceGold;
		_chanceFuncs[(int)eRewardType.Recovery] = CheckRewardChanceRecovery;
		_chanceFuncs[(int)eRewardType.Rage] = CheckRewardChanceRage;
        _chanceFuncs[(int)eRewardType.EnableRage] = CheckRewardChanceRageEnable;
	}

    public override bool pausable
    {
        get { return true; }
    }

    public int curScore
    {
        get { return (int)_numDown; }
    }

    public override bool IsNeedAI()
    {
        return true;
    }

    public static bool unlocked
    {
        get { return SaveData.GetModeUnlocked("PubMode"); }
    }

    /// <summary>
    /// Only the first unlock raises the new-mode notice.
    /// </summary>
    public static void Unlock()
    {
        if (unlocked == true)
            return;

        SaveData.SetNoticeNew("PubMode", true);
        SetModeUnlocked(true);
    }

    public static void SetModeUnlocked(bool unlocked)
    {
        SaveData.SetModeUnlocked("PubMode", unlocked);
    }
        
	/// <summary>
	/// Builds ids UIText_Zombie_00, _01 and so on, one per fallback name. Enum.Parse throws if a
	/// name is missing, so the enum needs an entry for every element of _RandomNames.
	/// </summary>
	private void Start()
	{
		for (int i = 0; i < _RandomNames.Length; ++i) 
		{
			string id = string.Format("UIText_Zombie_{0:00}", i);
			StringTable.StringId stringID = (StringTable.StringId)Enum.Parse (typeof(StringTable.StringId), id);
			
			_RandomNames[i]._Name = StringTable.instance.GetItem (stringID);
		}
	}

	/// <summary>
	/// Unsubscribes first, so each subscription handles a single answer. On result code 0 the pool
	/// is rebuilt, and display names that _unsupportedCheck reports as unsupported are skipped; any
	/// other code keeps the old pool.
	/// </summary>
	private void OnRequestLineFriends( List<HSPLine.HSPLineProfile> lineFriends, int totalLineFriendCount, HSPResult result ) 
	{
		HSPListener.onRequestFriend -= OnRequestLineFriends;		
		
		if (result.GetCode() == 0) {
			_FriendNamePool.Clear();
            foreach (HSPLine.HSPLineProfile lineFriend in lineFriends)
            {
                if (_unsupportedCheck.IsSupportedString(lineFriend.GetDisplayName()) == false)
                    continue;
				
                RandomNameSet newFriend = new RandomNameSet();
				newFriend._Name = lineFriend.GetDisplayName();
				_FriendNamePool.Add(newFriend);
            }
        }
	}

	/// <summary>
	/// The clamp keeps the roll in ProcTurnReward meaningful: Random.Range(0, 100) yields 0..99, so
	/// a chance of 0 never arms a reward and a chance of 100 always does.
	/// </summary>
	protected override void Awake()
    {
        base.Awake();
        _items = _RandomItems.ToArray();
        _RewardChance = Mathf.Clamp(_RewardChance, 0, 100);
    }

    /// <summary>
    /// restore=false saves the scene transform before applying the mode offset and scale;
    /// restore=true puts the saved values back. A call that matches the current state does nothing.
    /// </summary>
    protected void UpdateRingTransform(bool restore)
    {
        if (null == _Ring || _ringRestored == restore)
            return;

        if (restore)
        {
            _Ring.transform.localPosition = _RingBackupOffset;
            _Ring.transform.localScale = _RingBackupScale;
        }
        else
        {
            _RingBackupOffset = _Ring.transform.localPosition;
            _RingBackupScale = _Ring.transform.localScale;
            _Ring.transform.localPosition = _RingOffset;
            _Ring.transform.localScale = _RingScale;
        }

        _ringRestored = restore;
    }

    /// <summary>
    /// Uses the blow animation of the hitter's current attack and falls back to its down animation;
    /// it returns an empty string when no attack is active.
    /// </summary>
    public override string GetDownAnimName(Athlete hitter)
    {
        string downMotion = string.Empty;
        AttackAttribute atkInfo = hitter.curAttack;
        if (atkInfo != null)
        {
            downMotion = atkInfo.blowAnimName;
            if (string.IsNullOrEmpty(downMotion) == true)
            {
                downMotion = atkInfo.downAnimName;
            }
        }
        return downMotion;
    }

    /// <summary>
    /// Built on first use from the association's boxers, skipping null and custom ones, and then
    /// cached; the stored values are boxer indices, not pool positions.
    /// </summary>
    protected int[] enemyPool
    {
        get
        {
            if (_enemyPool == null)
            {
                List<int> pool = new List<int>();

                for (int i = 0; i < GameManager.theAssociation.boxerCount; ++i)
                {
                    BoxerData boxer = GameManager.theAssociation.GetBoxer(i);
                    if (boxer == null || boxer.custom == true)
                        continue;
                    pool.Add(i);
                }

                _enemyPool = pool.ToArray();
            }

            return _enemyPool;
        }
    }

    /// <summary>
    /// Picks uniformly among the first _idxEnemyPoolMax pool entries, clamped to 1..pool length.
    /// With a pool of 12 and a max of 5, pool positions 0..4 are candidates. An empty pool selects
    /// boxer 0.
    /// </summary>
    private void SelectEnemy()
    {
        int idxEnemy = 0;
        if (enemyPool != null && enemyPool.Length > 0)
        {
            int limit = Mathf.Clamp(_idxEnemyPoolMax, 1, enemyPool.Length);
            int idxPool = UnityEngine.Random.Range(0, limit);
            idxEnemy = enemyPool[idxPool];
        }

        GameManager.instance.SelectEnemy(idxEnemy);
    }

    /// <summary>
    /// The spare Athlete and the preloaded assets are created on the first selection and reused by
    /// later games.
    /// </summary>
    public override void OnSelected()
    {
        GUIEventHandler.instance.showNickNameInfo(string.Empty);
        
        if (null == _switcher)
        {
            GameManager gm = GameManager.instance;

            GameObject root = UnityEngine.Object.Instantiate(gm._enemyPrefab) as GameObject;
            _switcher = root.GetComponent(typeof(Athlete)) as Athlete;
            _switcher.activeLookAt = true;
            _switcher.gameObject.SetActiveRecursively(false);
        }

        if (_loaded == false)
            PreloadResources();

        _switcher.multiparts.combine = false;
        // OnLeaveMode turns combining back on for the enemy.
        GameManager.instance.enemy.multiparts.combine = false;

        SelectEnemy();
        GameManager.instance.LookAtEachOther(true);

        GameManager.instance.player.Reset();
        GameManager.instance.player.Show(true);
        GameManager.instance.enemy.Show(false);

        GameManager.eventHandler.OnGameSelect();
        GameManager.instance.fightMoney = Constants.instance._FightMoneyTemp;

        MatchInfoUI uiMatch = GUIEventHandler.instance.matchExhibition;
        Athlete ath1P = GameManager.instance.player;
        uiMatch.boxer1P.UpdateInfo(ath1P);
        uiMatch.boxer2P.UpdateInfo(GameManager.instance.enemy);
       
        // graves ranking
        _panelGraves = GUIEventHandler.instance.GetRuntimePanel("Panel_Main_Play_Zombie") as UIRankingPanelGraves;
        GUIEventHandler.instance.BringInRuntimePanel(_panelGraves);
        _pubModeRanking = _panelGraves.GetComponentInChildren<RankData>();

        RenderSettings.fog = true;
        UpdateFogParams();
        UpdateRingTransform(false);
        AudienceManager.instance.Show(false);

        if (DateTime.Now.CompareTo(SaveData.GetZombieResetTime()) > 0)
        {

        }

        // Any SpriteText found in the scene serves to test whether friend names can be drawn.
        if (_unsupportedCheck == null)
            _unsupportedCheck = FindObjectOfType(typeof(SpriteText)) as SpriteText;

		// Subscribes before the request so that the answer reaches OnRequestLineFriends, which
		// removes itself.
		HSPListener.onRequestFriend += OnRequestLineFriends;
        HSPHelper.Instance.requestLineFriendList(0, 200);
    }

    /// <summary>
    /// Shows the box effect on the new enemy's head while a reward is pending.
    /// </summary>
    public override void OnSelectEnemy()
    {
        ShowRandomBoxEffect(_hasReward, GameManager.instance.enemy._dummyHead);
    }

    /// <summary>
    /// Reverses OnSelected. Disabling the component stops Update, the spare is destroyed, and fog,
    /// ring, audience and part combining are restored.
    /// </summary>
    public override void OnLeaveMode()
    {
        RenderSettings.fog = false;
        enabled = false;

        if (null != _switcher)
        {
            UnityEngine.Object.Destroy(_switcher.gameObject);
            _switcher = null;
        }

        // Friendship power is reset only if a match was started.
        if (_isMatchPlay)
        {
            GameManager.instance.player.ResetFriendShipPower();
        }

        GameManager.instance.enemy.multiparts.combine = true;
        UpdateRingTransform(true);
        AudienceManager.instance.Show(true);
        ShowRandomBoxEffect(false, null);
    }

    public override void ShowHideUI()
    {
        GUIEventHandler.instance.BringInVsPanel();
        base.ShowHideUI();
    }

    protected void ResetUI()
    {
        GUIEventHandler.instance._InGameVS.Reset();
        GUIEventHandler.instance.SetInGameVsName(GameManager.instance.player.name, string.Empty);

        GUIEventHandler.instance._InGameVS.timeLeft.text = "0";
        UpdateRoundText(GUIEventHandler.instance._InGameVS.round);

        GUIEventHandler.SetFlagCountry(GUIEventHandler.instance._InGameVS.flag1P, GameManager.instance.player.country);
        GUIEventHandler.SetFlagCountry(GUIEventHandler.instance._InGameVS.flag2P, GameManager.instance.enemy.country);

        UpdateStatus();

        UpdateNameText();
        UpdateScoreText();
        ResetRewardText();
        SetTimeBonusMsg(null);
        SetTimeBonusGauge(0f);
    }

    /// <summary>
    /// The value is clamped to 0..1; at exactly 0 the bar is scaled to zero so that it is hidden
    /// rather than shown empty.
    /// </summary>
    private void SetTimeBonusGauge(float value)
    {
        if (barTimeBonus == null)
            return;

        value = Mathf.Clamp01(value);
        Vector3 visibleScale = value == 0f ? Vector3.zero : Vector3.one;
        barTimeBonus.Value = value;
        barTimeBonus.transform.localScale = visibleScale;
    }

    private void SetTimeBonusMsg(string msg)
    {
        SetTimeBonusMsg(msg, 0f);
    }

    /// <summary>
    /// A null or empty message hides every text through zero scale and leaves its old content in
    /// place.
    /// </summary>
    private void SetTimeBonusMsg(string msg, float duration)
    {
        bool blankString = string.IsNullOrEmpty(msg);
        Vector3 scale = blankString ? Vector3.zero : Vector3.one;

        foreach (SpriteText text in textTimeBonusMsg)
        {
            if (blankString == false)
                text.Text = msg;
            text.transform.localScale = scale;
        }
    }

    /// <summary>
    /// An achievement notice takes priority; the mode is re-entered only when none is shown.
    /// </summary>
    public override void CheckPopupNotice()
    {
        if (CheckPopupNoticeAchievements())
            return;

        OnCheckPopupNotice();
    }

    /// <summary>
    /// Ends the game and selects this mode again, then brings the ranking panel back.
    /// </summary>
    private void OnCheckPopupNotice()
    {
        GameManager.instance.EndGame();

        GameManager.instance.SelectMode(GameModeID.PUB_MODE);

        _panelGraves = GUIEventHandler.instance.GetRuntimePanel("Panel_Main_Play_Zombie") as UIRankingPanelGraves;
        GUIEventHandler.instance.BringInRuntimePanel(_panelGraves);

        _pubModeRanking = _panelGraves.GetComponentInChildren<RankData>();
    }

    public override void OnMatchStart()
    {
        base.OnMatchStart();

        _isMatchPlay = true;
    }

    /// <summary>
    /// Order matters: Reset clears the counters before ResetUI reads them, and enabling the
    /// component starts Update.
    /// </summary>
    public override void OnGameStart()
    {
        enabled = true;

        Reset();
        ResetTransforms();

        GameManager.instance.player.SetCondition(100);
        GameManager.instance.player.Reset();

        GameManager.instance.enemy.Reset();
        GameManager.instance.enemy.Show(true);
        GameManager.instance.ResetRound();

        GameManager.instance.StateInputForce(GameManager.GameStateID.ROUND);
        GameManager.instance.FsmEvent("match");

        GameCamera.instance.followToPlayer = true;

        ShowHideUI();
        ResetUI();
        PlayBgm();
        PlayEnvSound();
    }

    /// <summary>
    /// _numDown is zeroed first because UpdateEnemyPool and ResetBonusTime read it.
    /// </summary>
    protected void Reset()
    {
        _numDown = 0;
        lastRegenRoundTime = 0f;
        lastGoldRewardRoundTime = 0f;
        _pubModeScore = 0;
        totalReward = 0;
        curReward = 0;
        isPlayingRewardText = false;
        _EnvSoundTime = 0f;
        _hasReward = false;
        _processTime = 0;

        UpdateEnemyPool();
        ResetBonusTime();
        ShowRandomBoxEffect(false, null);
    }

    /// <summary>
    /// Evaluates the curve at the current down count and rounds to whole seconds; a curve value of
    /// 14.6 gives 15 s.
    /// </summary>
    private void ResetBonusTime()
    {
        _bonusTime = Mathf.Round(_bonusTimeCurve.Evaluate(_numDown));
        _processTime = 0;
    }

    protected void UpdateFogParams()
    {
        RenderSettings.fogStartDistance = _FogParams.startDistance;
        RenderSettings.fogEndDistance = _FogParams.endDistance;
        RenderSettings.fogColor = _FogParams.color;
        RenderSettings.fogMode = FogMode.Linear;
    }

    public override void OnGameOver()
    {
        // Scores are reported and results shown only when the service reports the Available launch
        // state. Otherwise a network error is shown and the player returns to the main menu.
        HSPHelper.Instance.CheckServiceProperties((service_state) => {

            if (service_state.HasValue
                && service_state.Value == HSPServiceProperties.HSPLaunchingState.Available)
            {
                _panelGraves.Invoke("OnRefreshRank", 0.01f);

                // Must be subscribed before ReportScore so the result callback is caught.
                // OnReportScore unsubscribes only on success; one left from a failed earlier game
                // over is taken off first, so the handler is subscribed once.
                HSPListener.onReportScore -= OnReportScore;
                HSPListener.onReportScore += OnReportScore;
                if (_pubModeRanking.gameObject.active == false)
                    _pubModeRanking.gameObject.SetActiveRecursively(true);
                HSPHelper.Instance.ReportScore(PUBMODE_RANK_FACTOR, (double)_pubModeScore, string.Empty);


                // The previous bests are read before OnNewRecord can overwrite them, so the result
                // screen gets the old values.
                int bestScore = SaveData.GetGravesBestScore();
                int bestDownCount = SaveData.GetGravesBestDownCount();
                 
                // The latest down count is written whatever bestDownCount was.
                SaveData.SetGravesBestDownCount((int)_numDown);

                // stat
                UIGravesResult.prevBest = bestScore;
                UIGravesResult.prevDownBest = bestDownCount;
                
                UIGravesResult.score = (int)_pubModeScore;
                UIGravesResult.gold = (int)totalReward;
                UIGravesResult.downCount = (int)_numDown;
                
                GameManager.instance.player.ResetFriendShipPower();

                if (_pubModeScore > bestScore)
                    OnNewRecord();

                // Stops the count-up sound if the gold text was still animating.
                if (isPlayingRewardText)
                {
                    SoundManager.instance.StopSound("scoring");
                    isPlayingRewardText = false;
                }
                StopEnvSound();
                ShowGameResult();

                //알림 업적
                GameManager.instance.achievementManager.OnGameOver();
            }
            else
            {
                UIMessageBox.instance.Begin(
                    () => { GUIEventHandler.instance.GotoMainMenu(); },
                    () => { GUIEventHandler.instance.GotoMainMenu(); },
                    string.Empty,
                    StringTable.instance.GetItem(StringTable.StringId.LineMessage_NetworkError_General),
                    UIMessageBox.MessageType.OK);
            }

        });
     
    }
   
    
    public override void ShowResultNextPanel()
    {
        base.ShowResultNextPanel();
        GUIEventHandler.instance.fightResult.ShowNextButton(true);
    }

    private void OnNewRecord()
    {
        SaveData.SetGravesBestScore((int)_pubModeScore);
    }

    /// <summary>
    /// On success the handler removes itself and loads the all-time friends ranking; on failure the
    /// score is reported again while the handler stays subscribed.
    /// </summary>
    protected void OnReportScore(HSPResult result)
    {
        if (result.IsSuccess() == true)
        {
            HSPListener.onReportScore -= OnReportScore;
            _pubModeRanking.SetRankScope(HSPRanking.HSPRankingScope.SCOPE_FRIENDS);
            _pubModeRanking.SetRankPeriod(HSPRanking.HSPRankingPeriod.ALLTIME);
            _pubModeRanking.LoadRanking(null);
        }
        else
        {
            HSPHelper.Instance.ReportScore(PUBMODE_RANK_FACTOR, (double)_pubModeScore, string.Empty);
        }
    }

    /// <summary>
    /// Passes the score to the ranking panel and returns true on every call.
    /// </summary>
    public override bool CheckRankup()
    {
        _pubModeRanking.calcRankup((double)_pubModeScore);
        
        return true;
    }

    public override void OnResultNext()
    {
        CheckPopupNotice();
    }

    public override void OnRetryMatch()
    {
        OnGameStart();
    }

    protected override void ResetResultPrefabs()
    {
        _ResultPrefabs.Clear();
        foreach (GameObject prefab in _resultPrefabs)
            EnqueueResultPrefab(prefab);
    }

    // 일반적인 result 출력 방식과 크게 달라서 오버라이드
    public override void ShowGameResult()
    {
        _isLvUp = GameManager.instance.isLevelUp;
        // _firstLvUp is true when the previous level was 1 and the current level is higher.
        _firstLvUp = (GameManager.instance.prevLV == 1 && 1 < GameManager.instance.curLV) ? true : false;
        if (_isLvUp) {
            _itemUnlocked = ShopData.instance.IsItemUnlocked(GameManager.instance.curLV);
        } else {
            _itemUnlocked = false;
        }

        _reviewed = !SaveData.IsReviewTime();

        ResetResultPrefabs();
        UIPanelManager.instance.Dismiss();

        // The score animation is skipped; the result goes straight to OnResultScoreAnimEnd.
        OnResultScoreAnimEnd();
    }

    /// <summary>
    /// The hide flag is ignored; false is passed, so the retry button stays shown.
    /// </summary>
    public override void ShowHideRetryButton(UIButton btn, bool hide)
    {
        base.ShowHideRetryButton(btn, false);
    }

    /// <summary>
    /// Builds an enemy outfit: the skin id first, then one random id from each non-null slot set,
    /// dropping ids the shop has no info for.
    /// </summary>
    protected int[] GetRandomItems()
    {
        List<int> items = new List<int>();
        items.Add(_RandomItems._skin);

        ShopData shop = ShopData.instance;
        foreach (int[] itemSet in _items)
        {
            if (itemSet == null)
                continue;

            int index = UnityEngine.Random.Range(0, itemSet.Length);
            int id = itemSet[index];
            if (shop.GetItemInfo(id) == null)
                continue;

            items.Add(id);
        }

        return items.ToArray();
    }

    public override void UpdateRoundText(SpriteText mesh)
    {
        // Blanks the round text in every state of this mode.
        mesh.Text = string.Empty;
    }

    public override void UpdateRoundTimeText(SpriteText mesh, float time)
    {
        mesh.Text = string.Empty;
    }

    /// <summary>
    /// Ignores the items, face and lock arguments and dresses the boxer from GetRandomItems.
    /// </summary>
    public override void DressUp(Athlete boxer, int[] items, string face, bool locked)
    {
        ShopData.instance.DressUp(boxer, GetRandomItems());
    }

    /// <summary>
    /// Records the time and swaps in the spare boxer, keeping the returned Athlete as the new
    /// spare. A new enemy is then picked, reset, renamed and given health for the current down
    /// count. The gauge refresh waits for the configured regen delay.
    /// </summary>
    public override void Regen()
    {
        lastRegenRoundTime = GameManager.instance.elapsedRoundTime;

        _switcher = GameManager.instance.SwitchBoxer(_switcher);
        SelectEnemy();

        Athlete enemy = GameManager.instance.enemy;
        enemy.Reset();
        enemy.Relax(true);

        UpdateStatus();
        UpdateNameText();

        Invoke("UpdateGauge", Constants.instance._regenParams.GaugeUpdateDelayTime);
    }

    void Update()
    {
        UpdateRewardText();
        UpdateEnvSound();
        UpdateScore();

        // Bonus time advances only during FIGHTING, so regen and other states do not use it up.
        if (GameManager.instance.curStateID == GameManager.GameStateID.FIGHTING)
            UpdateTime();
    }

    protected void UpdateStatus()
    {
        Athlete enemy = GameManager.instance.enemy;
        // Enemy health scales with the downs so far.
        enemy.maxHP = GameEventHandler.CalcZombieHealth((int)_numDown);
    }

    /// <summary>
    /// True while accumulated fighting time is below the bonus allowance.
    /// </summary>
    public bool isBonusTime
    {
        get
        {
            float time = Mathf.Max(0f, _bonusTime - _processTime);
            return time > 0f;
        }
    }

    /// <summary>
    /// With _bonusTime 30 and _processTime 12.4, remain is 30 - 12 = 18, shown as 00:18, and the
    /// gauge is 1 - 12.4/30, about 0.59. Once the time has passed, gauge and message are hidden
    /// each frame.
    /// </summary>
    protected void UpdateTime()
    {
        _processTime += Time.deltaTime;
        
        if (isBonusTime == false)
        {
            SetTimeBonusGauge(0f);
            SetTimeBonusMsg(null);
            return;
        }

        float remain = ((int)_bonusTime - (int)_processTime);
        TimeSpan t = TimeSpan.FromSeconds(remain);
        string timeMsg = string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds);
        SetTimeBonusMsg(timeMsg);

        float value = 1f - Mathf.Clamp01(_processTime / _bonusTime);
        SetTimeBonusGauge(value);
    }

    protected void UpdateScore()
    {
		// The format shows grouped digits for positive values, so 12345 becomes 12,345 in an
		// English culture, and 0 for zero or negative values.
		string score = ((int)_pubModeScore).ToString("#,#;0;0");
		
        foreach (SpriteText text in textTotalScore)
            text.Text = score;
    }

    /// <summary>
    /// Prefers a friend name, removing it from the pool, and plays a random flag frame 0..89.
    /// Otherwise it picks a fallback name whose index differs from the previous one when there are
    /// two or more, and shows its country flag. Both branches store the chosen index in
    /// lastNameIndex.
    /// </summary>
    protected void UpdateNameText()
    {
        int index = -1;
        string name = string.Empty;
        string country = string.Empty;
		if (_FriendNamePool.Count > 0)
		{
			index = UnityEngine.Random.Range(0, _FriendNamePool.Count);
			name = _FriendNamePool[index].name;
			country = _FriendNamePool[index].country;
			_FriendNamePool.RemoveAt(index);

			GUIEventHandler.instance._InGameVS.flag2P.PlayAnim(UnityEngine.Random.Range(0, 90));
		}
		else
		{
			if (_RandomNames == null || _RandomNames.Length == 0)
				return;
			if (_RandomNames.Length == 1)
				index = 0;
			else
			{
				do { index = UnityEngine.Random.Range(0, _RandomNames.Length); } while (lastNameIndex == index);
			}

			RandomNameSet nameSet = _RandomNames[index];
			name = nameSet.name;
			country = nameSet.country;
			GUIEventHandler.instance._InGameVS.flag2P.PlayAnim(country);
		}

        GUIEventHandler.instance.SetInGameVsName(name, false);
        lastNameIndex = index;
    }

    /// <summary>
    /// Invoked by name from Regen after a delay; the rage gauge is shown only if the enemy can
    /// rage.
    /// </summary>
    protected void UpdateGauge()
    {
        Athlete enemy = GameManager.instance.enemy;

        GUIEventHandler uiGen = GUIEventHandler.instance;
        uiGen.ShowRageGauge(enemy, enemy.isRagable);

        uiGen.UpdateHealthGauge(enemy);
        uiGen.UpdateRageGauge(enemy);
        uiGen.UpdateRage(enemy);
    }

    protected void UpdateScoreText()
    {
        if (null == _ScoreText)
            return;

        _ScoreText.Text = _numDown.ToString();
    }

    /// <summary>
    /// Counts the shown gold up by fixedDeltaTime times the speed each frame, 0.02 x 10 = 0.2 for
    /// example, capped at totalReward. Reaching the total ends the animation and its sound.
    /// </summary>
    protected void UpdateRewardText()
    {
        if (!isPlayingRewardText)
            return;

        curReward = (ev_float)Mathf.Min(curReward + Time.fixedDeltaTime * _RewardTextAnimSpeed, totalReward);
        SetRewardText(Mathf.FloorToInt(curReward).ToString());

        if ((int)curReward >= totalReward)
        {
            isPlayingRewardText = false;
            SoundManager.instance.StopSound("scoring");
        }
    }

    protected void ResetRewardText()
    {
        SetRewardText("0");
    }

    protected void SetRewardText(string str)
    {
        foreach (SpriteText text in _RewardTexts)
        {
            text.Text = str;
        }
    }

    /// <summary>
    /// Preloads every item part in every slot set using the skin's color, then creates the hidden
    /// box effect. _loaded prevents a second run.
    /// </summary>
    protected void PreloadResources()
    {
        ShopData shop = ShopData.instance;
        ShopItemInfo skin = shop.GetItemInfo(_RandomItems._skin);
        SkinColorElement skinColor = skin._parts.ToElement() as SkinColorElement;
        foreach (int[] itemSet in _items)
        {
            if (itemSet == null)
                continue;

            foreach (int itemId in itemSet)
            {
                ShopItemInfo item = shop.GetItemInfo(itemId);
                if (item == null)
                    continue;

                MultipartsElement parts = item._parts.ToElement();
                parts.Preload(skinColor.skinColor);
            }
        }

        _RandomBoxEffect = CommonAction.CreateGameObject(_RandomBox);
        if (null != _RandomBoxEffect)
        {
            _RandomBoxLinker = _RandomBoxEffect.GetComponentInChildren<PositionLinker>();
            _RandomBoxEffect.SetActiveRecursively(false);
        }

        _loaded = true;
    }

    /// <summary>
    /// Attaches the box effect to the target while it is shown and detaches it when hidden; it does
    /// nothing until PreloadResources has created the effect.
    /// </summary>
    protected void ShowRandomBoxEffect(bool show, Transform target)
    {
        if (null == _RandomBoxEffect)
            return;

        _RandomBoxEffect.SetActiveRecursively(show);
        if (show)
            _RandomBoxLinker.SetTarget(target);
        else
            _RandomBoxLinker.SetTarget(null);
    }


    /// <summary>
    /// Pays out the gold gathered this game.
    /// </summary>
    public override void MatchReward()
    {
		GameManager.instance.OnMatchReward((int)totalReward, 0);

        Debug.Log("Total Reward : " + totalReward);
    }

    public override void TryToHit(Athlete hitter)
    {
        GameManager.instance.TryToHit(hitter);
    }

    public override void OnAttackBegin(Athlete hitter)
    {
        hitter.OnAttack();

        Athlete target = GameManager.instance.GetOpponent(hitter);
        if (target)
        {
            target.OnTargetAttack();
            if (hitter.activeLookAt)
                hitter.LookAt(target.TM.position);
        }
        GameManager.eventHandler.OnTryHit(hitter);
    }

    /// <summary>
    /// Only the player's count-out ends the game; enemy downs go through OnDown instead.
    /// </summary>
    public override void TryToCountdown(Athlete loser)
    {
        GameManager gm = GameManager.instance;
        if (gm.IsPlayer(loser))
        {
            gm.StateInputForce(GameManager.GameStateID.GAME_OVER);
        }
    }

    /// <summary>
    /// Widens the pickable part of the pool as downs grow. The rate is the downs over nine plus
    /// one, clamped to 1..4, divided by 4. With 20 boxers, 0 downs give 20 x 0.25 = 5 and 27 downs
    /// give 20. The result is at least 5; a pool under 5 entries sets 5, which SelectEnemy clamps
    /// to the pool length.
    /// </summary>
    private void UpdateEnemyPool()
    {
        if (enemyPool == null || enemyPool.Length == 0)
            return;

        int enemyMax = enemyPool.Length;
        float levelMax = 4f;

        int safeMargin = 5;
        if (enemyMax < safeMargin)
        {
            _idxEnemyPoolMax = safeMargin;
            return;
        }

        float rate = (Mathf.Clamp(_numDown / 9 + 1, 1, Mathf.FloorToInt(levelMax))) / levelMax;

        int newCountMax = Mathf.Clamp(Mathf.RoundToInt(enemyMax * rate), safeMargin, enemyMax);
        if (newCountMax != _idxEnemyPoolMax)
        {
            _idxEnemyPoolMax = newCountMax;
        }
    }

    /// <summary>
    /// The down is counted and the pool widened first, then the down bonus is added. The time bonus
    /// applies if the window from the last down is still open, and only then is the window
    /// restarted for the next enemy. ProcTurnReward arms or grants a reward before regeneration
    /// begins.
    /// </summary>
    public override void OnDown(Athlete target)
    {
        GameManager gm = GameManager.instance;
        if (gm.IsPlayer(target))
            return;

        ++_numDown;
        UpdateEnemyPool();

        // This should be called before the bonus time is updated.
        OnScoreDownBonus();

        if (isBonusTime == true)
            OnScoreTimeBonus();

        ResetBonusTime();
        ProcTurnReward();
        CommonAction.Vibrate();
        SoundManager.instance.PlaySound(_KillSoundName);
        UpdateScoreText();
        gm.StateInput(GameManager.GameStateID.ENEMY_REGEN);
    }

    /// <summary>
    /// Uses the already incremented count, so the third down with _downBonusScore 10 adds 30.
    /// </summary>
    private void OnScoreDownBonus()
    {
        _pubModeScore += _numDown * _downBonusScore;
    }

    private void OnScoreTimeBonus()
    {
        _pubModeScore += _bonusTimeScore;
        string fmt = StringTable.instance.GetItem(StringTable.StringId.InGame_TimeBonusScore);
        string msg = string.Format(fmt, _bonusTimeScore);
        SetTimeBonusMsg(msg);
        SetTimeBonusGauge(0f);
    }

    /// <summary>
    /// Zero means stopped; otherwise the sound plays once Time.time passes the scheduled moment.
    /// </summary>
    private void UpdateEnvSound()
    {
        if (_EnvSoundTime == 0f)
            return;

        if (Time.time < _EnvSoundTime)
            return;

        PlayEnvSound();
    }

    /// <summary>
    /// The first call after Reset only schedules, because _EnvSoundTime is 0. Later calls play the
    /// sound and then schedule the next one at a random gap between playTermMin and playTermMax.
    /// </summary>
    private void PlayEnvSound()
    {
        if (_EnvironmentSound.isAvailable == false)
            return;

        if (_EnvSoundTime > 0f)
            SoundManager.instance.PlaySound(_EnvironmentSound.soundName);

        _EnvSoundTime = Time.time + UnityEngine.Random.Range(_EnvironmentSound.playTermMin, _EnvironmentSound.playTermMax);
    }

    private void StopEnvSound()
    {
        _EnvSoundTime = 0f;
    }

    /// <summary>
    /// A reward takes two downs. A down with nothing pending rolls _RewardChance to arm one, so
    /// with a chance of 30 a roll of 0..29 arms it. The next down grants a random eligible reward
    /// and clears the flag.
    /// </summary>
    protected void ProcTurnReward()
    {
        if (_hasReward == false)
        {
            _hasReward = _RewardChance > UnityEngine.Random.Range(0, 100);
        }
        else
        {
            RandomRewardItem item = GetRandomReward();

            RewardFunc func = _rewardFuncs[(int)item._Type];
            if (func != null)
                func(item._Param);
            
            if (null != _RewardEffect)
            {
                // The effect receives "gold" for gold rewards and "others" for every other kind.
                _RewardSprite.PlayAnim(item._IconName);

                // 현재 한정 사용중이므로 하드코딩
                switch (item._Type)
                {
                    case eRewardType.Gold:
                        _RewardEffect.Fsm.Event("gold");
                        break;
                    default:
                        _RewardEffect.Fsm.Event("others");
                        break;
                }
            }

            _hasReward = false;
        }
    }

    /// <summary>
    /// Only rewards whose chance check passes for the player's current state join the draw.
    /// </summary>
    protected RandomRewardItem GetRandomReward()
    {
        int totalPercent = 0;
        List<RandomRewardItem> options = new List<RandomRewardItem>();
        foreach (RandomRewardItem reward in _RewardItems)
        {
            RewardChanceFunc func = _chanceFuncs[(int)reward._Type];
            if (func != null && func() == true)
            {
                totalPercent += reward._Chance;
                options.Add(reward);
            }
        }

        int random = UnityEngine.Random.Range(0, totalPercent);
        int chanceStack = 0;

        foreach (RandomRewardItem opt in options)
        {
            chanceStack += opt._Chance;
            // Weighted pick: the rolled value lies in [0, totalPercent) and is matched against the
            // running sum with <. With chances 30 and 70, a roll of 0..29 picks the first and
            // 30..99 the second; a zero chance is never picked. With no eligible options, or
            // all chances zero, the loop finds nothing and null is returned.
            if (random < chanceStack)
            {
                return opt;
            }
        }

        return null;
    }

    protected bool CheckRewardChanceGold()
    {
        return true;
    }

    /// <summary>
    /// Eligible while curDP is below orgHP.
    /// </summary>
    protected bool CheckRewardChanceRecovery()
    {
        return GameManager.instance.player.curDP < GameManager.instance.player.orgHP;
    }

    /// <summary>
    /// Eligible when the player can rage but is not raging.
    /// </summary>
    protected bool CheckRewardChanceRage()
    {
        return GameManager.instance.player.isRage == false && GameManager.instance.player.isRagable == true;
    }

    /// <summary>
    /// Eligible only when the player cannot rage.
    /// </summary>
    protected bool CheckRewardChanceRageEnable()
    {
        return GameManager.instance.player.isRagable == false;
    }

    /// <summary>
    /// Gold scales with the round time since the last gold reward, and a negative gap counts as 0.
    /// The marker then moves to now, so the next gold reward counts only from this point.
    /// </summary>
    private void ProcRewardGold(string param)
    {
        GameManager gm = GameManager.instance;
        float deltaRoundTime = Mathf.Max(gm.elapsedRoundTime - lastGoldRewardRoundTime, 0f);
        int addGold = GameEventHandler.CalcRewardGoldValue(deltaRoundTime, _RewardGoldPerSec, 1, rewardGoldMax);
        totalReward += addGold;

        if (_RewardEffectText != null)
        {
            string goldText = addGold.ToString();
            foreach (SpriteText text in _RewardEffectText)
                text.Text = goldText;
        }

        lastGoldRewardRoundTime = gm.elapsedRoundTime;
    }

    /// <summary>
    /// The parameter is a percent of orgHP: "25" with orgHP 100 and curHP 60 gives min(100, 60 +
    /// 25) = 85. An unparsable parameter leaves rate at 0, so hp equals curHP. The value goes to
    /// the regen state rather than straight to the player.
    /// </summary>
    private void ProcRewardRecovery(string param)
    {
        GameManager gm = GameManager.instance;
        EnemyRegenState state = GameManager.instance.stateMachine.GetState((int)GameManager.GameStateID.ENEMY_REGEN) as EnemyRegenState;
        if (state == null)
            return;

        Athlete player = gm.player;
        float rate = 0f;
        if (float.TryParse(param, out rate))
        {
            rate = rate / 100f;
        }
        float hp = Mathf.Min(player.orgHP, (player.curHP + (player.orgHP * rate)));
        state.SetHealthRecovery(hp, hp);
    }

    private void ProcRewardRageEnable(string param)
    {
        Athlete player = GameManager.instance.player;
        player.ReactivateRage();

        GUIEventHandler uiGen = GUIEventHandler.instance;
        uiGen.ShowRageGauge(player, true);
        uiGen.UpdateRageGauge(player);
        uiGen.UpdateRage(player);
    }

    /// <summary>
    /// Fills the rage gauge through the regen state.
    /// </summary>
    private void ProcRewardRage(string param)
    {
        GameManager gm = GameManager.instance;
        EnemyRegenState state = GameManager.instance.stateMachine.GetState((int)GameManager.GameStateID.ENEMY_REGEN) as EnemyRegenState;
        if (state == null)
            return;

        state.SetRageGauge(1f);
    }

    /// <summary>
    /// Starts the count-up only when the shown value differs from totalReward.
    /// </summary>
    public void PlayRewardTextAnim()
    {
        if (totalReward == Mathf.FloorToInt(curReward))
            return;

        isPlayingRewardText = true;
        SoundManager.instance.PlaySound("scoring");
    }

    /// <summary>
    /// A HIT on the enemy adds the score for its category and a COUNTER adds double, so a _jabScore
    /// of 10 gives 20; other categories add nothing. A GUARD by the player adds _guardScore.
    /// </summary>
    public override void OnHit(Athlete hitter, Athlete target, NewAttackResult result)
    {
        GameManager.eventHandler.OnHit(hitter, target, result);
        if (target._type == Athlete.Type.ENEMY)
        {
            switch (result.result)
            {
                case NewAttackResult.eResult.HIT:
                    {
                        if (hitter.curAttack._Category == AttackAttribute.eCategory.JAB)
                        {
                            _pubModeScore += _jabScore;
                        }
                        else if (hitter.curAttack._Category == AttackAttribute.eCategory.HOOK)
                        {
                            _pubModeScore += _hookScore;
                        }
                        else if (hitter.curAttack._Category == AttackAttribute.eCategory.UPPERCUT)
                        {
                            _pubModeScore += _upperScore;
                        }
                        break;
                    }
                case NewAttackResult.eResult.COUNTER:
                    {
                        if (hitter.curAttack._Category == AttackAttribute.eCategory.JAB)
                        {
                            _pubModeScore += (_jabScore * 2);
                        }
                        else if (hitter.curAttack._Category == AttackAttribute.eCategory.HOOK)
                        {
                            _pubModeScore += (_hookScore * 2);
                        }
                        else if (hitter.curAttack._Category == AttackAttribute.eCategory.UPPERCUT)
                        {
                            _pubModeScore += (_upperScore * 2);
                        }
                        break;
                    }
            }
        }
        else if (target._type == Athlete.Type.PLAYER)
        {
            switch (result.result)
            {
                case NewAttackResult.eResult.GUARD:
                    {
                        _pubModeScore += _guardScore;
                        break;
                    }
                default:
                    break;
            }
        }
        Cheer(hitter, target, result);
    }

    public override void OnMiss(Athlete hitter, Athlete target)
    {
        base.OnMiss(hitter, target);

        Cheer(hitter, target);

        // A miss against the player counts as a dodge and adds _weavingScore.
        if (target._type == Athlete.Type.PLAYER)
        {
            _pubModeScore += _weavingScore;
        }
    }
}
