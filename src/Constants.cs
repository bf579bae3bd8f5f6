/*
 * Scene singleton that holds designer-tuned game data and answers lookups over it. Awake publishes
 * the instance and indexes attack stats, effects and missions into hashtables by their key fields.
 * It then starts each attack stat and instantiates the attack attribute prefab to fill a static
 * table used by the static hit-effect helpers. Level helpers walk _levels in order, treating each
 * entry's _exp as the threshold for leaving a level. Static build and server properties read from
 * Setting.instance on first access and cache the result, except those noted as read every time.
 */
using UnityEngine;
using System.Collections;

public class Constants : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so it is null until a Constants object has awoken, and a later Awake replaces
    /// it.
    /// </summary>
    public static Constants instance;

    public GameObject _guiCamera;
    public CustomFaceCamera _faceCamera;
    
    public GameObject _effectCamera;

    public bool _showBoundRing = false;
    public Vector3 _boundRingCenter = new Vector3(0.0f, 0.1f, 0.0f);
    public Vector3 _boundRingExtends = new Vector3(0.72f, 1.0f, 0.72f);
    public float _accelWeevingThreshold = 0.15f;
    public float _accelResetThreshold = 0.08f;
    public float _weevingMoveSpeed = 0.1f;
    
    public RegenParameter _regenParams;

    public int   _statusPointMax = 100;
    public int   _statusTotalPointMax = 500;

    public GameStateTimeTable _GameStateTimeTable;
    public DownSystem _DownSystem;

    public int _RoundCount = 3;
    public int _FightMoneyTemp = 1000;
    public int _FightMoneyOnline = 1000;
    public int _RegistrationFee = 500;
    public int _ReviewReward = 1000;

    public float _ComboHitCheckTime = 2.0f;
    public float _HitStopTime = 0.075f;
    public float _ExpressionTime = 0.5f;
    public float _RageActivePercent = 50.0f;

    public float _RevengePoint = 0.5f;
    public float _RevengePower = 1.5f;

    public TrainingInfo _TrainingSandbag;
    public TrainingInfo _TrainingMaizebag;

    public LeagueInfo[] _Leagues = null;
    public int _MissionChanceSuccess = 10;
    public int _MissionChanceFail = 30;
    public MatchMissionInfo[] _Missions = null;
    public AchievementData[] _Achievements = null;
    public LevelInfo[] _levels;
	public AttackStats[] _attackTable;

    public GameObject _AttackAttributePrefab = null;
    /// <summary>
    /// Static, so it outlives this component and stays null if no prefab was ever instantiated.
    /// Every static hit-effect helper below checks it first.
    /// </summary>
    protected static AttackAttributeTable _Attacks;
    public GameObject _Skills;
    
    public MegaPunchData[] _megaPunches;
    public MegaPunchStartEffect _MegaPunchStartEffects;

	public AttackTypeStat _HealthDamage;
    
    public CommonStats _PlayerStats;
    public RecoveryProbabilityCurve[] _recoveryProbabilities;
        
    public EnemyAttribute[] _enemyAttributeTable;
    public AttackAIStats[] _simulateAI;

    public InGameEffectPrefabs _EffectInGame;
    public EffectByMode[] _EffectByMode;
    public EffectByState[] _EffectByState;
    public EventPrefabUpgrade _EffectTrain;
    public EventPrefabUpgrade _TextEffectTrain;
    
    public bool _FlashEnable = true;
    public int  _FlashCount = 1;
    public float _FlashGap = 0.5f;
    public Rect _FlashArea = new Rect( -150.0f, -100.0f, 300.0f, 200.0f );
    public GameObject[] _Flashes;
    public float _FlashDepth = 100.0f;

    public GameObject _EffectComboHit = null;
    public GameObject _EffectComboHitExtra = null;
    public GameObject _AdOnAppStart = null;
    
    public EventTimeScale _EventTimeScale;
    public ExhaustStep[] _ExhaustAnimation;
    public ExhaustStep[] _ExhaustExpression;
    
    public ShopItemIconPrefab _ShopItemIcon;

    public int _friendShipMinPower = 20;
    public int _friendShipMaxPower = 40;
    public int _friendShipPowerLimit= 100;
    public string _friendPowerCoinType = "house";
    public string _friendPowerCoinName = "home";
    public Texture2D _dummyFriendFace = null;


    public int _CureValue = 20;
    public int _CureWarning = 70;
    
    public GameObject[] _medals;
    public GameObject[] _smallMedals;
    
    public Transform _ShopTM;
    public Transform _InGameTM;

    /// <summary>
    /// Filled in Awake by indexer assignment, so a later array entry with the same key replaces an
    /// earlier one instead of throwing.
    /// </summary>
    protected System.Collections.Hashtable _missionTable = new System.Collections.Hashtable();
    protected System.Collections.Hashtable _SearchAttackStats = new System.Collections.Hashtable();
    public bool _enableAI = true;
    public bool _enableCustomControll = true;
    protected System.Collections.Hashtable _SearchEffectByMode = new System.Collections.Hashtable();
    protected System.Collections.Hashtable _SearchEffectByState = new System.Collections.Hashtable();

    public readonly static int ID_MIN = 1;
    public readonly static int ID_MAX = 10;

    /// <summary>
    /// Cached settings. A null nullable or a null or empty string means not yet read, and -1 in the
    /// two review fields means the same.
    /// </summary>
    protected static System.Nullable<int> _gameID;
    protected static System.Nullable<int> _newsID;
    protected static System.Nullable<int> _appType;
    protected static System.Nullable<int> _salesCode;
    protected static System.Nullable<int> _companyCode;
    protected static System.Nullable<int> _versionCode;
    protected static string _appID;
    protected static string _bundleID;
    protected static string _strVersion;
    protected static string _strBuildVersion;
    protected static string _rankingSrvUrl;
    protected static string _vendor;
    protected static string _crashReport;
    protected static string _attendAddress;
    protected static int _ReviewCount = -1;
    protected static int _ReviewPeriod = -1;

    public int FriendPowerLimit { get { return _friendShipPowerLimit; } }
    public float RageActivePercentage { get { return _RageActivePercent; } }

    public GameObject guiCamera { get { return _guiCamera; } }
    public CustomFaceCamera faceCamera { get { return _faceCamera; } }

    public Vector3 boundRingCenter { get { return _boundRingCenter; } }
    public Vector3 boundRingExtends { get { return _boundRingExtends; } }

    public float comboHitCheckTime { get { return _ComboHitCheckTime; } }
    public float accelWeevingThreshold { get { return _accelWeevingThreshold; } }
    public float accelResetThreshold { get { return _accelResetThreshold; } }
    public GameStateTimeTable gameStateTimeTable { get { return _GameStateTimeTable; } }

    public int enemyCount { get { return _enemyAttributeTable.Length; } }
    public AttackAIStats[] simulateAI { get { return _simulateAI; } }

    public InGameEffectPrefabs effectsInGame { get { return _EffectInGame; } }
    public EventPrefabUpgrade effectsTraining { get { return _EffectTrain; } }
    public EventPrefabUpgrade textEffectsTraining { get { return _TextEffectTrain; } }

    public GameObject comboHitEffect { get { return _EffectComboHit; } }
    public GameObject extraComboHitEffect { get { return _EffectComboHitExtra; } }
    
    public int roundCount { get { return _RoundCount; } }

    public float revengePoint { get { return _RevengePoint; } }
    public float revengePower { get { return _RevengePower; } }

    public LeagueInfo[] leagues { get { return _Leagues; } }
    
    public ShopItemIconPrefab shopItemIcon { get { return _ShopItemIcon; } }
    
    public int registrationFee { get { return _RegistrationFee; } }

    public float hitStopTime { get { return _HitStopTime; } }
    public float expressionTime { get { return _ExpressionTime; } }

    public MatchMissionInfo[] missions { get { return _Missions; } }
    public AchievementData[] achievements { get { return _Achievements; } }

    public static AttackAttributeTable attacks { get { return _Attacks; } }
    public Transform ShopTM { get { return _ShopTM; } }
    public Transform InGameTM { get { return _InGameTM; } }
    
    public int cureValue { get { return _CureValue; } }
    public int cureWarning { get { return _CureWarning; } }
    
    public ExhaustStep[] exhaustAnimation { get { return _ExhaustAnimation; } }
    public ExhaustStep[] exhaustExpression { get { return _ExhaustExpression; } }

    /// <summary>
    /// Each Init loop walks its array directly, so _attackTable, _EffectByMode, _EffectByState and
    /// _Missions must be assigned before this runs. A null array throws and stops the remaining
    /// steps.
    /// </summary>
    void Awake()
    {
        instance = this;

        InitSearchAttackStats();
        InitSearchEffectByMode();
        InitSearchEffectByState();
        InitSearchMissions();
        InitAttackTable();

        // When the prefab is unset or yields no object, _Attacks keeps whatever value it already
        // had.
        if( null != _AttackAttributePrefab )
        {
            GameObject attackAttributes = CommonAction.CreateGameObject( _AttackAttributePrefab );
            if( null != attackAttributes )
            {
                _Attacks = attackAttributes.GetComponent< AttackAttributeTable >();
            }
        }
    }
    void InitAttackTable()
    {
		foreach( AttackStats stat in _attackTable )
		{
			stat.Start();
		}
    }
    void InitSearchAttackStats()
    {
        foreach( AttackStats stat in _attackTable )
        {
            _SearchAttackStats[ stat._Type ] = stat;
        }
    }
    void InitSearchEffectByMode()
    {
        foreach( EffectByMode effect in _EffectByMode )
        {
            _SearchEffectByMode[ effect.mode ] = effect;
        }
    }
    void InitSearchEffectByState()
    {
        foreach( EffectByState e in _EffectByState )
        {
            _SearchEffectByState[ e.state ] = e;
        }
    }
    void InitSearchMissions()
    {
        foreach( MatchMissionInfo info in _Missions )
        {
            _missionTable[ info._name ] = info;
        }
    }

    /// <summary>
    /// Absent keys return null rather than throwing. The attack stat and mission lookups below
    /// behave the same way.
    /// </summary>
    public EffectByMode GetEffectByMode( GameMode mode )
    {
        if( _SearchEffectByMode.ContainsKey( mode ) )
        {
            return (EffectByMode)_SearchEffectByMode[ mode ];
        }
        return null;
    }
    public EffectByState GetEffectByState( GameManager.GameStateID state )
    {
        if( _SearchEffectByState.ContainsKey( state ) )
        {
            return (EffectByState)_SearchEffectByState[ state ];
        }
        return null;
    }
    public float GetHealthDamage( Athlete.ActionType type )
    {
		return _HealthDamage.GetValue( type );
    }
    public AttackStats GetAttackStats(Athlete.ActionID type)
    {
        if (_SearchAttackStats.ContainsKey(type))
        {
            return (AttackStats)_SearchAttackStats[type];
        }
        return null;
    }
    public MatchMissionInfo GetMissionInfo( string name )
    {
        if( _missionTable.ContainsKey( name ) )
        {
            return (MatchMissionInfo)_missionTable[ name ];
        }
        return null;
    }
    /// <summary>
    /// Linear scan that returns the first league whose id matches, or null.
    /// </summary>
    public LeagueInfo GetLeagueInfo( string id )
    {
        foreach( LeagueInfo info in _Leagues )
        {
            if( info.id == id ) return info;
        }
        return null;
    }

    /// <summary>
    /// The upper bound passed is the last valid index of the enemy table.
    /// </summary>
    public string GetEnemyNameByRandom()
    {
        int index = CommonAction.RandomValue( 0, _enemyAttributeTable.Length - 1 );
        return _enemyAttributeTable[ index ].name;
    }
    /// <summary>
    /// N thresholds give N+1 levels. With three entries, maxLevel is 4 and maxLevelStatusPoint is
    /// 3, and a null or empty table gives 1.
    /// </summary>
    public int maxLevel { get { return ( ( _levels == null || _levels.Length == 0 )? 1 : _levels.Length + 1 ); } }
    public int maxLevelStatusPoint { get { return maxLevel - 1; } }

    /// <summary>
    /// Counts the thresholds reached. With _exp values 100, 300 and 600, exp 99 gives 1 and exp 250
    /// gives 2. Exp 300 gives 3 because the test is strict, and exp 600 or more gives 4.
    /// </summary>
    public int GetLevel( int exp )
    {
        int level = 1;
		foreach( LevelInfo info in _levels )
		{
            if( exp < info._exp )
            {
                return level;
            }
            ++level;
		}
        return level;
    }
    /// <summary>
    /// Level 1 costs _levels[0]._cash, and levels past the table reuse the last entry. An empty
    /// table returns int.MaxValue, and a level below 1 produces a negative index.
    /// </summary>
    public int GetLevelUpCost( int level )
    {
        if( _levels.Length == 0 )
        {
            return int.MaxValue;
        }
        int index = Mathf.Min( level - 1, _levels.Length - 1 );
        return _levels[ index ]._cash;
    }
    /// <summary>
    /// With thresholds 100, 300 and 600, level 1 gives 0 to 100 and level 2 gives 100 to 300. Level
    /// 4 gives 600 to 600 because GetMaxExp clamps to the last entry.
    /// </summary>
    public void GetExpRange( int curLv, out int from, out int to )
    {
        from = ( 1 < curLv ) ? GetMaxExp( curLv - 1 ) : 0;
        to = GetMaxExp( curLv );
    }
    /// <summary>
    /// Returns the highest threshold below exp, or 0. The break test is inclusive, so with 100, 300
    /// and 600 an exp of exactly 300 gives 100, while GetLevel(300) already reports level 3.
    /// </summary>
    public int GetFromExp( int exp )
    {
        int from = 0;
		foreach( LevelInfo info in _levels )
		{
            if( exp <= info._exp )
            {
                break;
            }
            from = info._exp;
		}
        return from;
    }
    /// <summary>
    /// Returns the first threshold at or above exp. Exp 300 gives 300, exp 301 gives 600, and
    /// anything above 600 gives int.MaxValue.
    /// </summary>
    public int GetToExp( int exp )
    {
        int to = int.MaxValue;
        foreach( LevelInfo info in _levels )
        {
            if( exp <= info._exp )
            {
                to = info._exp;
                break;
            }
        }
        return to;
    }
    /// <summary>
    /// Uses the same clamped index as GetLevelUpCost and reads the threshold that ends the given
    /// level.
    /// </summary>
    public int GetMaxExp( int level )
    {
        if( _levels.Length == 0 )
        {
            return int.MaxValue;
        }
        int index = Mathf.Min( level - 1, _levels.Length - 1 );
        return _levels[ index ]._exp;
    }
    /// <summary>
    /// Static counterpart of the leagues property. Returns null when no instance exists, the league
    /// array is null, or index is past its end.
    /// </summary>
    public static LeagueInfo GetLeagueInfo( int index )
    {
        if( null == instance || instance.leagues == null || index >= instance.leagues.Length ) 
            return null;
        return instance.leagues[ index ];
    }
    public static AttackAttribute GetAttackAttribute( Athlete.NewActionID id )
    {
        if( null == attacks ) return null;
        return attacks.GetAttribute( id );
    }
    public static GameObject GetHitEffect( int level )
    {
        if( null == attacks ) return null;
        return attacks.GetHitEffect( level );
    }
    /// <summary>
    /// Returns an empty array instead of null when no attack table is loaded, so callers can
    /// iterate without a check.
    /// </summary>
    public static GameObject[] GetHitEffects( NewAttackResult result )
    {
        if( null == attacks ) return new GameObject[]{};
        return attacks.GetHitEffects( result.attack.id, result.hitter.curAttackLevel, result );
    }
    public static GameObject GetHitEffect( NewAttackResult result, int level )
    {
        if( null == attacks ) return null;
        return attacks.GetHitEffect( result, level );
    }
    public static GameObject GetHitEffectExtra( NewAttackResult result )
    {
        if( null == attacks ) return null;
        return attacks.GetExtraEffect( result.attack.id, result );
    }
    public static GameObject GetHitEffectExtraCounter( NewAttackResult result, int level )
    {
        if( null == attacks ) return null;
        return attacks.GetExtraEffectCounter( result.attack.id, level );
    }
    /// <summary>
    /// A null array or an out-of-range id returns null.
    /// </summary>
    public MegaPunchData GetMegaPunchData( int id )
    {
        if( _megaPunches != null && 0 <= id && id < _megaPunches.Length )
        {
            return _megaPunches[ id ];
        }
        return null;
    }
    /// <summary>
    /// Runs from the component's context menu in the Unity editor and refreshes the string ids on
    /// every league.
    /// </summary>
    [ContextMenu("Update Strings...")]
    public void UpdateStringID()
    {
        foreach( LeagueInfo info in _Leagues )
        {
            info.UpdateStringID();
        }
    }
    /// <summary>
    /// rank is 1-based, so rank 1 maps to index 0. Any exception, such as an out-of-range rank or
    /// an unassigned array, is swallowed and yields null.
    /// </summary>
    public GameObject GetMedal( int rank, bool isSmall )
    {
        try
        {
            if( isSmall ) return _smallMedals[ rank - 1 ];
            else return _medals[ rank - 1 ];
        }
        catch( System.Exception )
        {
        }
        return null;
    }

    /// <summary>
    /// Read from Setting.instance on first access and cached afterwards. The other nullable-backed
    /// integers below follow the same pattern.
    /// </summary>
    static public int gameID
    {
        get
        {
            if( _gameID == null)
                _gameID = Setting.instance.GetIntValue( "/setting/ralratia/game_id" );
            return ((int)_gameID);
        }
    }
    static public int newsID
    {
        get
        {
            if (_newsID == null)
                _newsID = Setting.instance.GetIntValue( "/setting/ralratia/news_id" );
            return ((int)_newsID);
        }
    }
    static public int salesCode
    {
        get
        {
            if( _salesCode == null)
                _salesCode = Setting.instance.GetIntValue( "/setting/ralratia/sales_code" );
            return ((int)_salesCode);
        }
    }
    static public int companyCode
    {
        get
        {
            if (_companyCode == null)
                _companyCode = Setting.instance.GetIntValue( "/setting/ralratia/company_code" );
            return ((int)_companyCode);
        }
    }
    static public string crashReport
    {
        get
        {
            // String settings treat an empty value as unread, so an empty result is fetched again
            // on the next access.
            if (_crashReport == null || _crashReport == "")
                _crashReport = Setting.instance.GetStringValue( "/setting/ralratia/crash_report" );
            return (_crashReport);
        }
    }
    public enum RALRATIA_NEWSBANNER_DIRECTION
    {
        NEWS_POS_TOPDOWN = 0,
        NEWS_POS_BOTTOMUP = 1,
        NEWS_POS_FULL = 2,
    };

    public enum RALRATIA_NEWSBANNER_TYPE
    {
        NEWS_TYPE_FULL = 1,
        NEWS_TYPE_NORMAL = 2,
    };

    static public string appID
    {
        get
        {
            if (_appID == null || _appID == "")
                _appID = Setting.instance.GetStringValue( "/setting/build/app_id" );
            return (_appID);
        }
    }
    static public string bundleID
    {
        get
        {
            if (_bundleID == null || _bundleID == "")
                _bundleID = Setting.instance.GetStringValue( "/setting/build/bundle_identifier" );
            return (_bundleID);
        }
    }
    static public string bundleVersion
    {
        get
        {
            if (_strVersion == null || _strVersion == "")
                _strVersion = Setting.instance.GetStringValue( "/setting/build/version" );
            return (_strVersion);
        }
    }
    static public int versionCode
    {
        get
        {
            if (_versionCode == null)
                _versionCode = Setting.instance.GetIntValue( "/setting/build/version_code" );
            return ((int)_versionCode);
        }
    }
    static public string buildVersion
    {
        get
        {
            if (_strBuildVersion == null || _strBuildVersion == "")
                _strBuildVersion = Setting.instance.GetStringValue( "/setting/build/build_version" );
            return (_strBuildVersion);
        }
    }
    static public string rankingServerURL
    {
        get
        {
            if (_rankingSrvUrl == null || _rankingSrvUrl == "")
                _rankingSrvUrl = Setting.instance.GetStringValue( "/setting/game/ranking_server_url" );
            return (_rankingSrvUrl);
        }
    }
    static public string vendor
    {
        get
        {
            if ((_vendor == null) || (_vendor == ""))
                _vendor = Setting.instance.GetStringValue( "/setting/ralratia/vendor" );
            return (_vendor);
        }
    }
    /// <summary>
    /// Not cached. Each access checks the current language and reads the jp_ key for ja_JP and the
    /// en_ key otherwise.
    /// </summary>
    static public string noticeUrl
    {
        get
        {
            if( StringTable.instance.curLangId == StringTable.LangId.ja_JP )
            {
                return Setting.instance.GetStringValue( "/setting/line/jp_notice" );    
            }
            return Setting.instance.GetStringValue( "/setting/line/en_notice" );
        }
    }
    static public string helpUrl
    {
        get
        {
            if( StringTable.instance.curLangId == StringTable.LangId.ja_JP )
            {
                return Setting.instance.GetStringValue( "/setting/line/jp_help" );
            }
            return Setting.instance.GetStringValue( "/setting/line/en_help" );
        }
    }
    static public string AttendAddress
    {
        get    
        {
            if (_attendAddress == null || _attendAddress == "")
                _attendAddress = Setting.instance.GetStringValue( "/setting/game/attendance_server_url" );
            return (_attendAddress);
        }
    }

    /// <summary>
    /// These two are not cached and query Setting.instance on every access.
    /// </summary>
    static public string tapjoyID { get { return Setting.instance.GetStringValue( "/setting/tapjoy/id" ); } }
    static public string tapjoyKey { get { return Setting.instance.GetStringValue( "/setting/tapjoy/key" ); } }

    static public int reviewCount
    {
        get
        {
            // A negative setting value also counts as unread, so it would be fetched again on
            // every access.
            if( _ReviewCount < 0 )
                _ReviewCount = Setting.instance.GetIntValue( "/setting/review/count" );
            return _ReviewCount;
        }
    }
    static public int reviewPeriod
    {
        get
        {
            if( _ReviewPeriod < 0 )
                _ReviewPeriod = Setting.instance.GetIntValue( "/setting/review/period" );
            return _ReviewPeriod;
        }
    }
}
