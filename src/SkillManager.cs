/*
 * Handles a boxing game's skill list: it applies saved skill levels to an Athlete, plays short
 * preview animations, builds "current vs next level" upgrade text, and manages a single timed
 * event skill. Every entry point resolves a skill by id and then dispatches in two stages. The
 * first stage picks a delegate table by skill type, and the second by the matching subtype enum.
 * Levels come from SaveData, while the event skill's id and times persist in PlayerPrefsX so they
 * survive restarts. The file also declares serializable training data, including a pattern lookup
 * indexed by pattern length and difficulty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SkillManager : MonoBehaviour, CustomInspectorHelper
{
    public bool _UseTestData = false;
    /// <summary>
    /// Consumed only by TestApply, which applies each entry's id at its level instead of reading
    /// saved levels.
    /// </summary>
    public SkillData[] _PlayerTestSkills;
    
    /// <summary>
    /// Inspector-assigned skills; InitID makes each skill's id equal to its array index, which
    /// GetSkillAttribute relies on.
    /// </summary>
    public SkillAttribute[] _skills;

    public delegate void ApplyDelegate(Athlete boxer, SkillAttribute skill, int level);
    public delegate string[] UpgradeEffectStringDelegate(SkillAttribute skill, int level);
    /// <summary>
    /// Filled by OnStatusChanged with skills that just became unlocked, and drained one at a time
    /// by DequeueUnlocked.
    /// </summary>
    protected Queue<SkillAttribute> _unlocked = new Queue<SkillAttribute>();

    /// <summary>
    /// The one skill currently granted as an event; SetEventSkill sets it and RemoveEventSkill
    /// clears it.
    /// </summary>
    protected SkillAttribute _eventSkill;

    //--
    protected StatUpgradeInfo   _prevStatus;

    /// <summary>
    /// Sum of saved skill levels, with negatives counted as zero, computed in InitID and
    /// incremented by Buy.
    /// </summary>
    protected int _TotalLevel = 0;
    // Publics
    public int totalLevel { get { return _TotalLevel; } }
    /// <summary>
    /// Rebuilt by InitID with every skill whose type is MEGAPUNCH, in array order.
    /// </summary>
    protected List<SkillAttribute> _megapunches = new List<SkillAttribute>();
    public List<SkillAttribute> megapunches { get { return _megapunches; } }

    /// <summary>
    /// First-stage table indexed by (int)eSkillType; each entry forwards to one of the three
    /// subtype tables below or to SetMegaPunch.
    /// </summary>
    protected ApplyDelegate[] _applyDelegates;
    protected ApplyDelegate[] _activeDelegates;
    protected ApplyDelegate[] _basicDelegates;
    protected ApplyDelegate[] _passiveDelegates;

    /// <summary>
    /// Preview tables mirror the apply tables; a null slot means that type plays no preview.
    /// </summary>
    protected ApplyDelegate[] _previewDelegates;
    protected ApplyDelegate[] _previewBasic;

    /// <summary>
    /// Upgrade-text tables; every delegate returns a two-element array with the text for the given
    /// level and for the next level.
    /// </summary>
    protected UpgradeEffectStringDelegate[] _upgradeDelegates;
    protected UpgradeEffectStringDelegate[] _upgradeActive;
    protected UpgradeEffectStringDelegate[] _upgradeMegapunch;
    protected UpgradeEffectStringDelegate[] _upgradePassive;

    private void Awake()
    {
        // IDs and the megapunch list are built before the delegate tables, and all of it happens
        // before any Apply, Preview or upgrade-text call can index them.
        InitID();
        InitApplyDelegates();
        InitPreviewDelegates();
        InitUpgradeEffectStringDelegates();
    }

    // For Loading/Saving
    public static string KEY_EVENTSKILL_ID = "event_skill_id";
    /// <summary>
    /// Both timestamps are stored as longs from DateTime.ToBinary and read back with
    /// DateTime.FromBinary.
    /// </summary>
    public static string KEY_EVENTSKILL_LASTTIME = "event_skill_lasttime";
    public static string KEY_EVENTSKILL_EXPIRED = "event_skill_expired";

#region Init
    void InitID()
    {
        // Resets the totals first, so calling this again does not double-count levels or duplicate
        // megapunch entries.
        int id = 0; _TotalLevel = 0; _megapunches.Clear();
        foreach (SkillAttribute skill in _skills)
        {
            skill.id = id++;
            _TotalLevel += Mathf.Max(0, SaveData.GetSkillLevel(skill.id));
            if( skill.type == eSkillType.MEGAPUNCH ) {
                _megapunches.Add( skill );
            }
        }
    }

    void InitApplyDelegates()
    {
        // Each table is sized by its enum's COUNT and filled by enum value, so a new enum value
        // without an assignment stays null and the dispatchers silently skip it.
        int count = (int) eSkillType.COUNT; // 4
        _applyDelegates = new ApplyDelegate[count];
        _applyDelegates[(int)eSkillType.ACTIVE]     = ApplyActiveSkills;
        _applyDelegates[(int)eSkillType.PASSIVE]    = ApplyPassiveSkills;
        _applyDelegates[(int)eSkillType.BASICS]      = ApplyBasicSkills;
        _applyDelegates[(int)eSkillType.MEGAPUNCH]  = ApplyMegaPunchSkills;

        count = (int) eActiveSkillType.COUNT; // 1
        _activeDelegates = new ApplyDelegate[count];
        _activeDelegates[(int)eActiveSkillType.EXTRA_ATTACK] = AddExtraAttack;

        count = (int) eBasicSkillType.COUNT; // 2
        _basicDelegates = new ApplyDelegate[count];
        _basicDelegates[(int)eBasicSkillType.FAST_BLOCKING] = EnableFastBlocking;
        _basicDelegates[(int)eBasicSkillType.FEINTING]  = EnableFeint;

        count = (int) ePassiveSkillType.COUNT; // 5
        _passiveDelegates = new ApplyDelegate[count];
        _passiveDelegates[(int)ePassiveSkillType.EARLY_RAGE]        = ApplyRageTime;
        _passiveDelegates[(int)ePassiveSkillType.REGENERATION]= ApplyRegeneration;
        _passiveDelegates[(int)ePassiveSkillType.SPEED_JAB]   = ApplyAttackSpeedJab;
        _passiveDelegates[(int)ePassiveSkillType.SPEED_HOOK]   = ApplyAttackSpeedHook;
        _passiveDelegates[(int)ePassiveSkillType.SPEED_UPPERCUT]   = ApplyAttackSpeedUppercut;
    }

    void InitPreviewDelegates()
    {
        int count = (int) eSkillType.COUNT; // 4
        _previewDelegates = new ApplyDelegate[count];
        _previewDelegates[(int)eSkillType.ACTIVE]     = PreviewExtraAttack;
        // Passive skills have no preview, so Preview does nothing for them.
        _previewDelegates[(int)eSkillType.PASSIVE]    = null;
        _previewDelegates[(int)eSkillType.BASICS]      = PreviewBasicSkills;
        _previewDelegates[(int)eSkillType.MEGAPUNCH]  = PreviewMegaPunch;

        count = (int) eBasicSkillType.COUNT; // 2
        _previewBasic = new ApplyDelegate[count];
        _previewBasic[(int)eBasicSkillType.FAST_BLOCKING] = PreviewFastBlocking;
        _previewBasic[(int)eBasicSkillType.FEINTING]  = PreviewFeinting;
    }

    /// <summary>
    /// Feint preview alternates between these two weaving actions.
    /// </summary>
    private static Athlete.NewActionID[] previewFeinting = new Athlete.NewActionID[] {Athlete.NewActionID.WEAVING_L, Athlete.NewActionID.WEAVING_R};
    /// <summary>
    /// Fast-blocking preview starts with a random pick from these eight actions and then guards.
    /// </summary>
    private static Athlete.NewActionID[] previewFB = new Athlete.NewActionID[]{ Athlete.NewActionID.WEAVING_L, Athlete.NewActionID.WEAVING_R, 
                                                                                Athlete.NewActionID.JAB_L, Athlete.NewActionID.JAB_R, 
                                                                                Athlete.NewActionID.HOOK_L, Athlete.NewActionID.HOOK_R, 
                                                                                Athlete.NewActionID.UPPER_L, Athlete.NewActionID.UPPER_R};


    public void InitUpgradeEffectStringDelegates()
    {
        int count = (int)eSkillType.COUNT; //4
        _upgradeDelegates = new UpgradeEffectStringDelegate[count];
        _upgradeDelegates[(int)eSkillType.ACTIVE] = GetActiveSkillUpgradeEffectString;
        _upgradeDelegates[(int)eSkillType.PASSIVE] = GetPassiveSkillUpgradeEffectString;
        // Basic skills produce no upgrade text, so GetUpgradeEffectString returns two empty
        // strings for them.
        _upgradeDelegates[(int)eSkillType.BASICS] = null;
        _upgradeDelegates[(int)eSkillType.MEGAPUNCH] = GetMegaPunchUpgradeEffectString;

        count = (int)eActiveSkillType.COUNT;
        _upgradeActive = new UpgradeEffectStringDelegate[count];
        _upgradeActive[(int)eActiveSkillType.EXTRA_ATTACK] = GetIncreaseChanceString;

        count = (int)ePassiveSkillType.COUNT;
        _upgradePassive = new UpgradeEffectStringDelegate[count];
        _upgradePassive[(int)ePassiveSkillType.REGENERATION] = GetIncreaseRegenerationPointString;
        _upgradePassive[(int)ePassiveSkillType.SPEED_JAB] = GetIncreaseAttackSpeedString;
        _upgradePassive[(int)ePassiveSkillType.SPEED_HOOK] = GetIncreaseAttackSpeedString;
        _upgradePassive[(int)ePassiveSkillType.SPEED_UPPERCUT] = GetIncreaseAttackSpeedString;
        _upgradePassive[(int)ePassiveSkillType.EARLY_RAGE] = GetIncreaseRageString;

        // This table is sized by the number of declared enum values rather than a COUNT member;
        // COUNTER_PUNCH deliberately maps to null and so yields empty text.
        count = System.Enum.GetValues(typeof(MegaPunchData.eMegaPunchType)).Length;
        _upgradeMegapunch = new UpgradeEffectStringDelegate[count];
        _upgradeMegapunch[(int)MegaPunchData.eMegaPunchType.COUNTER_PUNCH] = null;
        _upgradeMegapunch[(int)MegaPunchData.eMegaPunchType.CROSS_COUNTER] = GetIncreaseDamageString;
        _upgradeMegapunch[(int)MegaPunchData.eMegaPunchType.DASH_PUNCH] = GetIncreaseSuperArmorTimeString;
    }

    public string[] GetActiveSkillUpgradeEffectString(SkillAttribute skill, int level)
    {
        // Second-stage lookup by active subtype; a missing delegate yields two empty strings
        // rather than null.
        UpgradeEffectStringDelegate upgradeStringDelegate = _upgradeActive[(int)skill._ActiveType];
        if (upgradeStringDelegate != null)
            return upgradeStringDelegate(skill, level);
        return new string[]{ string.Empty, string.Empty };
    }

    public string[] GetPassiveSkillUpgradeEffectString(SkillAttribute skill, int level)
    {
        UpgradeEffectStringDelegate upgradeStringDelegate = _upgradePassive[(int)skill._PassiveType];
        if (upgradeStringDelegate != null)
            return upgradeStringDelegate(skill, level);
        return new string[] { string.Empty, string.Empty };
    }

    public string[] GetMegaPunchUpgradeEffectString(SkillAttribute skill, int level)
    {
        // The megapunch subtype is not stored on the skill, so it is read from the MegaPunchData
        // found by megapunchID; if no data is found, empty text is returned.
        MegaPunchData mpData = Constants.instance.GetMegaPunchData(skill.megapunchID);
        if (mpData != null)
        {
            UpgradeEffectStringDelegate upgradeStringDelegate = _upgradeMegapunch[(int)mpData.type];
            if (upgradeStringDelegate != null)
                return upgradeStringDelegate(skill, level);
        }
        return new string[] { string.Empty, string.Empty };
    }

    public string[] GetIncreaseChanceString(SkillAttribute skill, int level)
    {
        string[] infos = new string[2];

        // The chance values for this level and the next are rounded to whole numbers before being
        // formatted into upgradeDesc's {0} placeholder.
        int current = Mathf.RoundToInt(GameEventHandler.CalcExtraAttackChance(skill.extraChance, level));
        int next = Mathf.RoundToInt(GameEventHandler.CalcExtraAttackChance(skill.extraChance, level + 1));

        infos[0] = string.Format(skill.upgradeDesc, current);
        infos[1] = string.Format(skill.upgradeDesc, next);

        return infos;
    }

    public string[] GetIncreaseDamageString(SkillAttribute skill, int level)
    {
        string[] infos = new string[2];

        // Shows the bonus above level 0 as a percentage. For example, if CalcLevelPower returned
        // 1.0 at level 0 and 1.25 at level 3, then current = 125 - 100 = 25.
        int basePoint = Mathf.RoundToInt(100 * GameEventHandler.CalcLevelPower(0));
        int current = Mathf.RoundToInt(100 * GameEventHandler.CalcLevelPower(level)) - basePoint;
        int next = Mathf.RoundToInt(100 * GameEventHandler.CalcLevelPower(level + 1)) - basePoint;

        infos[0] = string.Format(skill.upgradeDesc, current);
        infos[1] = string.Format(skill.upgradeDesc, next);

        return infos;
    }

    public string[] GetIncreaseAttackSpeedString(SkillAttribute skill, int level)
    {
        string[] infos = new string[2];

        // Uses the same percentage-above-base scheme as GetIncreaseDamageString, but with
        // CalcAttackSpeed.
        int basePoint = Mathf.RoundToInt(100 * GameEventHandler.CalcAttackSpeed(0));
        int current = Mathf.RoundToInt(100 * GameEventHandler.CalcAttackSpeed(level)) - basePoint;
        int next = Mathf.RoundToInt(100 * GameEventHandler.CalcAttackSpeed(level + 1)) - basePoint;

        infos[0] = string.Format(skill.upgradeDesc, current);
        infos[1] = string.Format(skill.upgradeDesc, next);

        return infos;
    }

    public string[] GetIncreaseRegenerationPointString(SkillAttribute skill, int level)
    {
        string[] infos = new string[2];

        // Regeneration points are shown as absolute rounded values, with no base subtracted.
        int current = Mathf.RoundToInt(GameEventHandler.CalcRegenerationPoint(level));
        int next = Mathf.RoundToInt(GameEventHandler.CalcRegenerationPoint(level + 1));

        infos[0] = string.Format(skill.upgradeDesc, current);
        infos[1] = string.Format(skill.upgradeDesc, next);

        return infos;
    }

    public string[] GetIncreaseSuperArmorTimeString(SkillAttribute skill, int level)
    {
        string[] infos = new string[2];

        int current = Mathf.RoundToInt(GameEventHandler.CalcSuperArmorTime(level));
        int next = Mathf.RoundToInt(GameEventHandler.CalcSuperArmorTime(level + 1));

        infos[0] = string.Format(skill.upgradeDesc, current);
        infos[1] = string.Format(skill.upgradeDesc, next);

        return infos;
    }

    public string[] GetIncreaseRageString(SkillAttribute skill, int level)
    {
        string[] infos = new string[2];

        // Rage time is formatted as a float without rounding and depends on the skill's maxLevel
        // as well as the level.
        float current = GameEventHandler.CalcRageTime(level, skill.maxLevel);
        float next = GameEventHandler.CalcRageTime(level + 1, skill.maxLevel);

        infos[0] = string.Format(skill.upgradeDesc, current);
        infos[1] = string.Format(skill.upgradeDesc, next);

        return infos;
    }
    


#endregion

#region SkillApply
    public SkillAttribute GetSkillAttribute(int id)
    {
        // Returns null for a null skill array or an out-of-range id, so callers only need a null
        // check.
        if (_skills != null && 0 <= id && id < _skills.Length)
            return _skills[id];
        return null;
    }

    public void TestApply(Athlete boxer)
    {
        foreach (SkillData data in _PlayerTestSkills)
            Apply(boxer, data.id, data.level);
    }

    public void ApplyPlayer(Athlete boxer) 
    {
        // Clears earlier skill effects first, so calling this repeatedly (as the event-skill
        // methods do) does not stack effects.
        boxer.ResetSkills();

        int count = _skills.Length;
        int id = 0, level = 0;
        for (id = 0; id < count; ++id) 
        {
            // Skills with a saved level of 0 or less are skipped; an event skill's level is not
            // read here, only the saved level.
            level = SaveData.GetSkillLevel(id);
            if (0 < level)
                Apply(boxer, id, level);
        }
    }

    public void Apply(Athlete boxer, int id, int level)
    {
        SkillAttribute skillAttribute = GetSkillAttribute(id);
        if (skillAttribute == null)
            return;
    
        // Routes by the skill's _Type into _applyDelegates; invalid ids return before any table
        // lookup.
        ApplyDelegate applyDelegate = _applyDelegates[(int)skillAttribute._Type];
        if (applyDelegate != null)
            applyDelegate(boxer, skillAttribute, level);
    }

    public void ApplyActiveSkills(Athlete boxer, SkillAttribute skill, int level) 
    {
        ApplyDelegate applyDelegate = _activeDelegates[(int)skill._ActiveType];
        if (applyDelegate != null)
            applyDelegate(boxer, skill, level);
    }

    public void ApplyPassiveSkills(Athlete boxer, SkillAttribute skill, int level) 
    {
        ApplyDelegate applyDelegate = _passiveDelegates[(int)skill._PassiveType];
        if (applyDelegate != null)
            applyDelegate(boxer, skill, level);
    }

    public void ApplyBasicSkills(Athlete boxer, SkillAttribute skill, int level) 
    {
        ApplyDelegate applyDelegate = _basicDelegates[(int)skill._BasicType];
        if (applyDelegate != null)
            applyDelegate(boxer, skill, level);
    }

    public void ApplyMegaPunchSkills(Athlete boxer, SkillAttribute skill, int level) 
    {
        // Megapunch skills go straight to SetMegaPunch, with no subtype table.
        SetMegaPunch(boxer, skill, level);
    }

    public void EnableFeint(Athlete boxer, SkillAttribute skill, int level)
    {
        // Feint and fast blocking are simple switches: the level is ignored and any level above
        // zero enables them.
        boxer.EnableFeint(true);
    }

    public void EnableFastBlocking(Athlete boxer, SkillAttribute skill, int level)
    {
        boxer.EnableFastBlocking(true);
    }

    public void ApplyRageTime(Athlete boxer, SkillAttribute skill, int level)
    {
        // The rage bonus is assigned rather than added, so the last applied rage skill wins.
        boxer.rageTimeExtra = GameEventHandler.CalcRageTime(level, skill.maxLevel);
    }

    public void ApplyRegeneration(Athlete boxer, SkillAttribute skill, int level)
    {
        boxer.EnableUpdateSkill(skill, level);
    }

    public void ApplyAttackSpeedJab(Athlete boxer, SkillAttribute skill, int level)
    {
        boxer.SetAttackSpeed(AttackAttribute.eCategory.JAB, level);
    }

    public void ApplyAttackSpeedHook(Athlete boxer, SkillAttribute skill, int level)
    {
        boxer.SetAttackSpeed(AttackAttribute.eCategory.HOOK, level);
    }

    public void ApplyAttackSpeedUppercut(Athlete boxer, SkillAttribute skill, int level)
    {
        boxer.SetAttackSpeed(AttackAttribute.eCategory.UPPERCUT, level);
    }

    public void AddExtraAttack(Athlete boxer, SkillAttribute skill, int level)
    {
        int extraChance = skill.extraChance;

        // Every action in extraAttacks is registered with the same level and the skill's base
        // extraChance.
        foreach (Athlete.NewActionID extraAttack in skill.extraAttacks)
            boxer.AddExtraAttack(extraAttack, level, extraChance);
    }

    public void SetMegaPunch(Athlete boxer, SkillAttribute skill, int level)
    {
        // For the player, a megapunch is installed only when it is the one stored as the selected
        // megapunch; other megapunches are skipped. Non-player boxers, or a null skill, always
        // reach SetMegaPunch.
        if(skill != null && GameManager.instance.IsPlayer(boxer) 
        && SaveData.GetMegaPunchSkill() != skill.id)
            return;

        boxer.SetMegaPunch(skill, level);
    }
#endregion

#region Preview
    public void PreviewExtraAttack(Athlete boxer, SkillAttribute skill, int level) 
    {
        // Returns early when the skill has no extra attacks; otherwise it plays one of them,
        // picked at random when there are several.
        int extraAttackCount = skill.extraAttacks.Length;
        if (extraAttackCount == 0)
            return;
        
        Athlete.NewActionID action = Athlete.NewActionID.IDLE;
        if (extraAttackCount == 1)
            action = skill.extraAttacks[0];
        else 
            action = skill.extraAttacks[UnityEngine.Random.Range(0, skill.extraAttacks.Length)];
        
        // Puts the boxer in a relaxed state before triggering the action.
        boxer.Relax(true);
        boxer.DoAction( action );
    }

    public void PreviewMegaPunch(Athlete boxer, SkillAttribute skill, int level) 
    {
        MegaPunchData mpData = Constants.instance.GetMegaPunchData(skill.megapunchID);
        if (mpData != null)
        {
            // Sets the action limit to the command count, with at least 1 even for an empty
            // command list, so every reserved command can run. DoNextAction starts the first
            // command.
            boxer.maxActionCount = Mathf.Max(mpData.commands.Length, 1);
            foreach(Athlete.NewActionID actionID in mpData.commands)
                boxer.ReserveAction(actionID);
            boxer.DoNextAction();
            boxer.EnableForceAction(true);
        }
        else
        {
            // Without megapunch data, any reserved actions are dropped and the boxer's action
            // limit and force-action state are set back to 1 and off.
            boxer.ResetReservedActions();
            boxer.maxActionCount = 1;
            boxer.EnableForceAction(false);
        }
    }

    public void PreviewBasicSkills(Athlete boxer, SkillAttribute skill, int level) 
    {
        // Second-stage lookup by basic subtype into the preview table.
        ApplyDelegate applyDelegate = _previewBasic[(int)skill._BasicType];
        if (applyDelegate != null)
            applyDelegate(boxer, skill, level);
    }

    public void PreviewFeinting(Athlete boxer, SkillAttribute skill, int level)
    {
        // Random.Range with int arguments excludes the upper bound, so this yields 0 or 1.
        int random = UnityEngine.Random.Range(0, previewFeinting.Length);

        boxer.ResetReservedActions();
        boxer.EnableForceAction(true);
        boxer.DoAction(previewFeinting[random]);

        // Picks the other weaving direction. For example, random 1 gives (1+1)%2 = 0, so a right
        // weave may follow a left one or the reverse.
        random = (random+1) % previewFeinting.Length;

        float reservedTime = UnityEngine.Random.Range(0.2f, 0.5f);
        // The second weave is scheduled 0.2 to 0.5 seconds from now, giving the feint look.
        boxer.ReserveAction(previewFeinting[random], Time.time + reservedTime);
    }

    public void PreviewFastBlocking (Athlete boxer, SkillAttribute skill, int level)
    {
        int rand = UnityEngine.Random.Range(0, previewFB.Length);

        // Allows the random action, the guard and the idle to be queued together.
        boxer.maxActionCount = 3;
        boxer.ResetReservedActions();
        boxer.EnableForceAction(true);
        float reservedTime = Time.time;
        boxer.DoAction(previewFB[rand]);

        reservedTime += UnityEngine.Random.Range(0.2f, 0.4f);
        boxer.ReserveAction(Athlete.NewActionID.GUARD, reservedTime);
        // Adds one second, so the boxer returns to idle one second after the guard starts.
        reservedTime++;
        boxer.ReserveAction(Athlete.NewActionID.IDLE, reservedTime);
    }

#endregion

#region system
    public void Buy(int id) {
        SkillAttribute skillAttribute = GetSkillAttribute(id);
        if (skillAttribute == null)
            return;

        // Adds one level, capped at _MaxLevel; for example, saved 4 with max 5 gives 5. The new
        // level is saved and then applied to the player at once.
        int level = SaveData.GetSkillLevel(id);
        level = Mathf.Min(skillAttribute._MaxLevel, level + 1);
        SaveData.SetSkillLevel(id, level);
        _TotalLevel++;
        Apply(GameManager.instance.player, id, level);
    }

    public SkillAttribute GetEventSkill()
    {
        return _eventSkill;
    }

    public void TestEventSkill()
    {
        // Each call clears the previous event state first, so repeated calls leave at most one
        // skill flagged as the event skill.
        for(int i = 0; i < 19;i++)
            SetEventSkill(i,NISTService.UTCNow, NISTService.UTCNow.AddSeconds(20));
    }

    public void CheckEventSkill()
    {
        // A value of -1 means the key is absent. The event is restored or removed only when all
        // three keys exist.
        int id = PlayerPrefsX.GetInt(KEY_EVENTSKILL_ID, -1);
        long lastTime = PlayerPrefsX.GetLong(KEY_EVENTSKILL_LASTTIME, -1);
        long expired = PlayerPrefsX.GetLong(KEY_EVENTSKILL_EXPIRED, -1);

        if (id != -1 && expired != -1 && lastTime != -1)
        {
            // Once the stored last-use time has reached the expiry, the event is removed;
            // otherwise it is reinstated with the stored times.
            if (DateTime.FromBinary(lastTime).CompareTo(DateTime.FromBinary(expired)) >= 0)
                RemoveEventSkill(id);
            else
                SetEventSkill(id, DateTime.FromBinary(lastTime), DateTime.FromBinary(expired));
        }
    }

    public void SaveRemainEvent(SkillAttribute skill)
    {
        // Only the last-use time is updated; the id and expiry keys keep their values from
        // SetEventSkill.
        if (skill != null)
            PlayerPrefsX.SetLong(KEY_EVENTSKILL_LASTTIME, skill.LastUsingTime.ToBinary());
    }

    public void RemoveEventSkill(int id)
    {
        SkillAttribute skillAttribute = GetSkillAttribute(id);
        if (skillAttribute == null)
            return;

        // Clears the skill's event fields, puts back the megapunch choice saved by
        // BackupMegaPunchSkill, and deletes all three persisted keys.
        skillAttribute.IsEventSkill = false;
        skillAttribute.LastUsingTime = DateTime.MinValue;
        skillAttribute.ExpiredTime = DateTime.MinValue;
        skillAttribute.EventSkillLevel = 0;
        _eventSkill = null;

        SaveData.RestoreMegaPunchSkill();

        PlayerPrefsX.DeleteKey(KEY_EVENTSKILL_EXPIRED);
        PlayerPrefsX.DeleteKey(KEY_EVENTSKILL_ID);
        PlayerPrefsX.DeleteKey(KEY_EVENTSKILL_LASTTIME);

        if (skillAttribute.type == eSkillType.MEGAPUNCH)
        {
            // For a megapunch event, the selection button's icon is refreshed after a short delay
            // and the restored megapunch is reselected, but only when such a button exists in the
            // scene.
            UISkillSelectButton selectButton = FindObjectOfType(typeof(UISkillSelectButton)) as UISkillSelectButton;
            
            if (selectButton != null)
            {
                selectButton.Invoke("RefreshIcon", 0.01f);
                GameManager.instance.skillManager.Select(GameManager.instance.player, SaveData.GetMegaPunchSkill());
            }
        }

        // Reapplies saved skills, so the event skill's level no longer affects the player.
        ApplyPlayer(GameManager.instance.player);
    }

    private void ResetEventState()
    {
        // Clears event fields on every flagged skill, then rebuilds the player's skills from saved
        // levels alone.
        foreach(SkillAttribute skill in _skills)
        {
            if (skill.IsEventSkill)
            {
                skill.EventSkillLevel = 0;
                skill.IsEventSkill = false;
                skill.LastUsingTime = DateTime.MinValue;
                skill.ExpiredTime = DateTime.MinValue;
            }
        }
        ApplyPlayer(GameManager.instance.player);
    }

    public void SetEventSkill(int id, DateTime applyTime, DateTime expiredTime)
    {
        // Runs before the id check, so even an invalid id clears any earlier event's flags and
        // reapplies saved skills.
        ResetEventState();

        SkillAttribute skillAttribute = GetSkillAttribute(id);

        if (skillAttribute == null)
            return;

        skillAttribute.IsEventSkill = true;
        skillAttribute.LastUsingTime = applyTime;
        skillAttribute.ExpiredTime = expiredTime;

        // Keeps an existing event level only when it is between 1 and maxLevel-1. For example,
        // with max 5, level 0 or 7 becomes 5 and level 3 stays 3.
        if(skillAttribute.EventSkillLevel >= skillAttribute.maxLevel 
            || skillAttribute.EventSkillLevel == 0)
            skillAttribute.EventSkillLevel = skillAttribute.maxLevel;

        _eventSkill = skillAttribute;
        // Applied on top of the saved skills that ResetEventState just reapplied.
        Apply(GameManager.instance.player, id, skillAttribute.EventSkillLevel);

        // The current megapunch choice is backed up so RemoveEventSkill can restore it.
        if (skillAttribute.type == eSkillType.MEGAPUNCH)
            SaveData.BackupMegaPunchSkill();

        PlayerPrefsX.SetInt(KEY_EVENTSKILL_ID, skillAttribute.id);
        PlayerPrefsX.SetLong(KEY_EVENTSKILL_LASTTIME, skillAttribute.LastUsingTime.ToBinary());
        PlayerPrefsX.SetLong(KEY_EVENTSKILL_EXPIRED, skillAttribute.ExpiredTime.ToBinary());
    }

    public void OnStatusChanged()
    {
        // The first call only takes a snapshot, so no unlocks are reported before a baseline
        // exists.
        StatUpgradeInfo status = GameManager.instance.player.upgrades;

        if(_prevStatus == null)
        {
            _prevStatus = status.Clone();
            return;
        }

        // When Compare returns true, the scan is skipped and the snapshot is left as it is.
        if(_prevStatus.Compare(status) == true)
        {
            return;
        }

        foreach(SkillAttribute skill in _skills)
        {
            if (skill.hide)
                continue;

            int level = SaveData.GetSkillLevel(skill.id);

            // Maxed skills and skills already reported are ignored, so each skill is queued at
            // most once.
            if (level >= skill.maxLevel || skill.noticed)
                continue;

            // Reports only a transition from locked under the old stats to unlocked under the new
            // ones.
            if(skill.IsLocked(_prevStatus) && skill.IsLocked(status) == false)
            {
                _unlocked.Enqueue(skill);
                skill.noticed = true;
            }
        }
        // Marks the "Skill" notice as new only when something was queued; the snapshot is then
        // updated for the next comparison.
        if (_unlocked.Count > 0)
            SaveData.SetNoticeNew("Skill", true);
        _prevStatus = status.Clone();
    }

    public void ClearUnlocked()
    {
        _unlocked.Clear();
    }

    public SkillAttribute DequeueUnlocked()
    {
        // Returns null instead of throwing when the queue is empty.
        if (_unlocked.Count == 0)
            return null;
        return _unlocked.Dequeue();
    }
            

    public void Select(Athlete boxer, int id)
    {
        int level = 0;
        SkillAttribute skillAttribute = GetSkillAttribute(id);
        // A normal megapunch is stored as selected only if it has been bought (level above 0);
        // otherwise the selection is stored as -1.
        if (skillAttribute != null && skillAttribute.type == eSkillType.MEGAPUNCH && !skillAttribute.IsEventSkill)
        {
            level = SaveData.GetSkillLevel(id);
            if (0 < level)
                SaveData.SetMegaPunchSkill(id);
            else
                SaveData.SetMegaPunchSkill(-1);
        }
        else
        {
            // Event skills, non-megapunch skills and unknown ids store the id as given, and level
            // stays 0 when passed to SetMegaPunch.
            SaveData.SetMegaPunchSkill(id);
        }

        Athlete player = GameManager.instance.player;
        player.SetMegaPunch(skillAttribute, level);
    }

    public void Preview(SkillAttribute skill)
    {
        if (skill == null)
            return;
        
        // Previews the next level, clamped to [1, _MaxLevel]. For example, saved 0 gives 1, and
        // saved 5 with max 5 stays 5.
        int level = Mathf.Clamp(SaveData.GetSkillLevel(skill.id) + 1, 1, skill._MaxLevel);
        Athlete player = GameManager.instance.player;

        ApplyDelegate previewDelegate = _previewDelegates[(int)skill.type];
        if (previewDelegate != null)
            previewDelegate(player, skill, level);
    }

    public string[] GetUpgradeEffectString(SkillAttribute skill, int level)
    {
        if (skill != null)
        {
            // First-stage dispatch by skill type; a null skill or a type without a delegate
            // returns two empty strings.
            UpgradeEffectStringDelegate upgradeStringDelegate = _upgradeDelegates[(int)skill.type];
            if (upgradeStringDelegate != null)
                return upgradeStringDelegate(skill, level);
        }
        return new string[] { string.Empty, string.Empty };
    }

    public string[] GetUpgradeEffectString(int id, int level)
    {
        // Convenience overload: an unknown id becomes a null skill and so yields empty strings.
        SkillAttribute skillAttribute = GetSkillAttribute(id);
        return GetUpgradeEffectString(skillAttribute, level);
    }

#endregion

    // CustomInspectorHelper: the string table's files, as in StringTable.
    public string relativePath { get { return "Strings"; } }
    /// <summary>
    /// Combines dataPath, "Resources" and relativePath, then turns backslashes into forward slashes
    /// so the path looks the same on every platform.
    /// </summary>
    public string fullPath { get { return System.IO.Path.Combine(Application.dataPath, System.IO.Path.Combine("Resources", relativePath)).Replace('\\', '/'); } }
}

/// <summary>
/// Serializable data for one training turn, exposed through read-only properties over the public
/// fields that Unity serializes.
/// </summary>
[System.Serializable]
public class TrainingTurnInfo
{
    public float time { get { return _Time; } }
    public int length { get { return _Length; } }
    public int difficulty { get { return _Difficulty; } }

    public float _Time;
    public int _Length;
    public int _Difficulty;
};

/// <summary>
/// Serializable training pattern. GetPattern and Sort group patterns by the character length of the
/// pattern string and by difficulty.
/// </summary>
[System.Serializable]
public class TrainingPatternInfo
{
    public string pattern { get { return _Pattern; } }
    public int difficulty { get { return _Difficulty; } }

    public string _Pattern;
    public int _Difficulty;
};

/// <summary>
/// Training setup: inputs, turns and patterns, plus what to do on a miss. It also holds a lazily
/// built index used to pick patterns.
/// </summary>
[System.Serializable]
public class TrainingInfo
{
    public Athlete.ActionID[] inputs { get { return _Inputs; } }
    public TrainingTurnInfo[] turns { get { return _Turns; } }
    public TrainingPatternInfo[] patterns { get { return _Patterns; } }
    public bool resetWhenMiss { get { return _ResetWhenMiss; } }
    public bool endWhenMiss { get { return _EndWhenMiss; } }

    public bool _ResetWhenMiss;
    public bool _EndWhenMiss;
    public Athlete.ActionID[] _Inputs;
    public TrainingTurnInfo[] _Turns;
    public TrainingPatternInfo[] _Patterns;

    [NonSerialized]
    protected Dictionary<int, Dictionary<int, ArrayList>> _Sorted = new Dictionary<int, Dictionary<int, ArrayList>>();
    public TrainingPatternInfo GetPattern(int length, int difficulty)
    {
        if (_Patterns.Length == 0)
            return null;

        // Builds the index only while it is empty, so later changes to _Patterns are not seen
        // until Sort is called again.
        if (_Sorted.Keys.Count == 0)
            Sort();

        if (!_Sorted.ContainsKey(length))
            return null;

        Dictionary<int, ArrayList> branch = _Sorted[length];
        if (!branch.ContainsKey(difficulty))
            return null;

        ArrayList node = branch[difficulty];
        if (node.Count == 0)
            return null;

        // Picks one matching pattern at random by index.
        int idx = CommonAction.RandomValue(0, node.Count - 1);
        return (TrainingPatternInfo)node[idx];
    }

    public void Sort()
    {
        _Sorted.Clear();

        foreach (TrainingPatternInfo pattern in _Patterns)
        {
            // Outer key is the pattern string's length; for example, a three-character pattern
            // with difficulty 2 is stored in _Sorted[3][2].
            int len = pattern.pattern.Length;
            Dictionary<int, ArrayList> container = null;
            if (!_Sorted.TryGetValue(len, out container))
            {
                container = new Dictionary<int, ArrayList>();
                _Sorted[len] = container;
            }

            // The same local variable is reused to hold the difficulty, which is the inner key.
            len = pattern.difficulty;
            if (!container.ContainsKey(len))
                container[len] = new ArrayList();

            container[len].Add(pattern);
        }
    }
};
