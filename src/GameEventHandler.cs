using UnityEngine;

/// <summary>
/// Match events (effects, sounds and analytics for what happens in a fight and after it) and the
/// game's formulas and display strings. GameManager owns the one instance; the formulas and
/// strings are static.
/// </summary>
public class GameEventHandler
{
	// fight
	protected const float BASE_DAMAGE_JAB = 4.0f;			// DP damage of a jab at zero stats
	protected const float BASE_DAMAGE_HOOK = 6.0f;
	protected const float BASE_DAMAGE_UPPERCUT = 8.0f;
	protected const float BASE_DAMAGE_MEGAPUNCH = 30.0f;
	protected const float MEGAPUNCH_HEALTH_RATE = 0.5f;		// share of mega punch DP damage also taken from HP
	protected const float COUNTER_POWER = 1.5f;				// a punch into an attacking boxer
	protected const float GUARD_RATE = 0.2f;				// DP damage left through a guard; a guard stops HP damage
	protected const float STAT_SCALE = 100.0f;				// a stat of 100 doubles (attack) or halves (health) damage
	protected const float RAGE_PER_SWING = 0.01f;
	protected const float GROGGY_DP_RATE = 0.3f;			// groggy becomes possible below this share of DP
	protected const float GROGGY_TIME = 2.0f;
	protected const int BRUISE_STEPS = 5;					// a bruise for each fifth of HP lost
	protected const float COUNT_TIME = 10.0f;				// a recovery count this long is a knock-out
	protected const float RECOVERY_FASTEST = 3.0f;
	protected const float RECOVERY_SLOWEST = 9.0f;
	protected const int MAX_CONDITION_LOSS = 30;

	// skills
	protected const float LEVEL_POWER = 0.1f;
	protected const float ATTACK_SPEED = 0.05f;
	protected const float EXTRA_CHANCE_PER_LEVEL = 0.25f;	// chance doubles from level 1 to level 5
	protected const float REGEN_POINT = 1.0f;
	protected const float REGEN_TERM = 5.0f;
	protected const float REGEN_TERM_PER_LEVEL = 0.5f;
	protected const float REGEN_MIN_TERM = 2.0f;
	protected const float SUPER_ARMOR_TIME = 2.0f;
	protected const float RAGE_TIME_MAX = 5.0f;

	// rewards and prices
	protected const float ZOMBIE_HP = 30.0f;
	protected const float ZOMBIE_HP_PER_DOWN = 10.0f;
	protected const int MATCHES_PER_LEVEL = 5;				// matches at full fight money to clear a level
	protected const int BOOST_RATE = 2;
	protected const int KO_POINT = 3;
	protected const int TKO_POINT = 2;
	protected const int TRAINING_PRICE = 100;
	protected const int TRAINING_PRICE_PER_POINT = 10;
	protected const int TRAINING_CASH_PER_POINTS = 20;

	// effects
	protected const int EXTRA_COMBO_COUNT = 5;
	protected const float SHAKE_TIME = 0.3f;
	protected const float SHAKE_RANGE = 0.05f;

	protected GameObject _comboEffect;

	//=============================================================================
	// Events
	//=============================================================================
	public void OnGameSelect()
	{
		ClearComboEffect();
	}

	public void OnGameStart()
	{
		ClearComboEffect();
		PhotoFlashes(1);
	}

	public void OnRoundEnd()
	{
		ClearComboEffect();
	}

	public void OnDown()
	{
		ShakeCamera(SHAKE_TIME * 2, SHAKE_RANGE * 2);
		PhotoFlashes(2);
	}

	public void OnKnockOut(Athlete loser)
	{
		PhotoFlashes(3);
	}

	public void OnFirstHit(Athlete hitter)
	{
		PhotoFlashes(1);
	}

	/// <summary>
	/// Shows the player's combo count; a long chain uses the extra effect. The last count shown is
	/// replaced.
	/// </summary>
	public void OnComboHit(int count)
	{
		GameObject prefab = Constants.instance.comboHitEffect;
		if (count >= EXTRA_COMBO_COUNT && null != Constants.instance.extraComboHitEffect)
			prefab = Constants.instance.extraComboHitEffect;
		if (null == prefab)
			return;

		ClearComboEffect();
		_comboEffect = CommonAction.CreateGameObjectAndAttach(prefab, Constants.instance.guiCamera);
		if (null == _comboEffect)
			return;

		string text = count.ToString();
		foreach (SpriteText t in _comboEffect.GetComponentsInChildren<SpriteText>())
			t.Text = text;
	}

	public void OnHit(Athlete hitter, Athlete target, NewAttackResult result)
	{
		if (result.miss)
			return;

		CreateHitEffects(hitter, result);

		if (result.blocked)
			return;

		if (result.counter)
		{
			PlaySoundSet(SoundManager.instance.CountHitSoundSet);
			PhotoFlashes(1);
		}
		else if (result.hit)
		{
			PlaySoundSet(SoundManager.instance.HitSoundSet);
		}
	}

	/// <summary>
	/// The swing itself has no event effect; what it hits is shown by OnHit.
	/// </summary>
	public void OnTryHit(Athlete hitter)
	{
	}

	public void OnWeavingSuccess(Athlete hitter, Athlete target)
	{
		if (GameManager.instance.IsPlayer(target))
			PhotoFlashes(1);
	}

	public void OnWeavingFail(Athlete hitter, Athlete target)
	{
		if (GameManager.instance.IsPlayer(target))
			CommonAction.Vibrate();
	}

	public void OnMegaPunchSuccess(Athlete hitter, Athlete target)
	{
		ShakeCamera(SHAKE_TIME, SHAKE_RANGE);
		PhotoFlashes(3);
	}

	public void OnMegaPunchHit(Athlete hitter, Athlete target, NewAttackResult result)
	{
		CreateHitEffects(hitter, result);
		PlaySoundSet(SoundManager.instance.CountHitSoundSet);
		ShakeCamera(SHAKE_TIME, SHAKE_RANGE);
	}

	/// <summary>
	/// A level gained by a match is reported like a bought one.
	/// </summary>
	public void OnMatchResultLevelUp()
	{
		FlurryHelper.OnLevelUp();
	}

	public void OnBoughtItem()
	{
		GameManager.instance.player.Ceremony();
	}

	/// <summary>
	/// Plays the training effect of each raised stat on the player, one a second, in step with the
	/// floating texts GUIEventHandler.OnTrainingSuccess shows.
	/// </summary>
	public void OnTrainingEnd(StatUpgradeInfo before, StatUpgradeInfo after)
	{
		EventPrefabUpgrade effects = Constants.instance.effectsTraining;
		if (null == effects || null == Scheduler.instance)
			return;

		GameObject target = GameManager.instance.player.gameObject;
		float start = 0.0f;
		for (StatUpgradeInfo.Type type = StatUpgradeInfo.Type.HEALTH; type < StatUpgradeInfo.Type.TOTAL_COUNT; ++type)
		{
			if (before.GetValue(type) == after.GetValue(type))
				continue;

			GameObject prefab = effects.GetValue(type);
			if (null == prefab)
				continue;

			Scheduler.instance.AddOperation(new EffectCreateOp(prefab, target, Vector3.zero, false), start);
			start += 1.0f;
		}
	}

	protected void ClearComboEffect()
	{
		CommonAction.SafeDestroy(_comboEffect);
		_comboEffect = null;
	}

	/// <summary>
	/// Hit effects of the attack's level, placed by HitEffect at the hitter's hit point, plus the
	/// attack's extra effect and, on a counter, its counter effect.
	/// </summary>
	protected static void CreateHitEffects(Athlete hitter, NewAttackResult result)
	{
		if (null == result.attack)
			return;

		HitEffect.hitter = hitter;
		foreach (GameObject prefab in Constants.GetHitEffects(result))
			CreateEffect(prefab);

		CreateEffect(Constants.GetHitEffectExtra(result));
		if (result.counter)
			CreateEffect(Constants.GetHitEffectExtraCounter(result, hitter.curAttackLevel));
		HitEffect.hitter = null;
	}

	protected static void CreateEffect(GameObject prefab)
	{
		if (null != prefab)
			CommonAction.CreateGameObject(prefab);
	}

	/// <summary>
	/// Plays one sound of the set at its volume: a random one between the first two indices when
	/// two are given.
	/// </summary>
	protected static void PlaySoundSet(SoundPlayInfo info)
	{
		if (null == info || null == info._SoundIndex || 0 == info._SoundIndex.Length)
			return;

		int index = info._SoundIndex[0];
		if (2 <= info._SoundIndex.Length)
			index = CommonAction.RandomValue(info._SoundIndex[0], info._SoundIndex[1]);

		SoundManager.instance.SetAudioVolume(info._AudioIndex, info._Volume);
		SoundManager.instance.PlaySound(info._AudioIndex, index, info._Loop);
	}

	/// <summary>
	/// Camera flashes from the crowd: the set count of flashes times the given number.
	/// </summary>
	protected static void PhotoFlashes(int times)
	{
		Constants constants = Constants.instance;
		if (!constants._FlashEnable || null == AudienceManager.instance)
			return;

		AudienceManager.instance.PhotoFlashes(constants._FlashCount * times, constants._FlashGap);
	}

	protected static void ShakeCamera(float time, float range)
	{
		if (null != GameCamera.instance)
			GameCamera.instance.Shake(time, range);
	}

	//=============================================================================
	// Fight formulas
	//=============================================================================
	/// <summary>
	/// DP damage grows with the hitter's stat for the punch and its level, and shrinks with the
	/// target's health stat; a counter hits harder, a hitter low on HP (revenge) too, and a guard
	/// lets little DP and no HP through. HP damage is the punch type's health share of it.
	/// </summary>
	public static void CalcAttackDamage(ref float dp, ref float hp, Athlete hitter, Athlete target, NewAttackResult.eResult result)
	{
		dp = 0.0f;
		hp = 0.0f;

		AttackAttribute attack = hitter.curAttack;
		if (NewAttackResult.eResult.MISS == result || null == attack)
			return;

		Athlete.ActionType type;
		float damage;
		switch (attack.category)
		{
		case AttackAttribute.eCategory.HOOK:
			type = Athlete.ActionType.HOOK;
			damage = BASE_DAMAGE_HOOK;
			break;
		case AttackAttribute.eCategory.UPPERCUT:
			type = Athlete.ActionType.UPPERCUT;
			damage = BASE_DAMAGE_UPPERCUT;
			break;
		default:
			type = Athlete.ActionType.JAB;
			damage = BASE_DAMAGE_JAB;
			break;
		}

		int power = hitter.upgrades.GetValue(attack.category);
		int health = target.upgrades.GetValue(StatUpgradeInfo.Type.HEALTH);
		damage *= (1.0f + power / STAT_SCALE) / (1.0f + health / STAT_SCALE);
		damage *= CalcLevelPower(hitter.curAttackLevel);

		Constants constants = Constants.instance;
		if (hitter.curHP < hitter.maxHP * constants.revengePoint)
			damage *= constants.revengePower;

		float healthRate = constants.GetHealthDamage(type);
		if (NewAttackResult.eResult.COUNTER == result)
		{
			damage *= COUNTER_POWER;
		}
		else if (NewAttackResult.eResult.GUARD == result && attack.blockable)
		{
			damage *= GUARD_RATE;
			healthRate = 0.0f;
		}

		dp = damage;
		hp = damage * healthRate;
	}

	/// <summary>
	/// The finishing blow of a mega punch: grows with the hitter's mean attack stat and the punch's
	/// level, shrinks with the target's health stat.
	/// </summary>
	public static void CalcMegaPunchDamage(ref float dp, ref float hp, Athlete hitter, Athlete target)
	{
		StatUpgradeInfo stats = hitter.upgrades;
		float power = (stats.jab + stats.hook + stats.uppercut) / 3.0f;
		int health = target.upgrades.GetValue(StatUpgradeInfo.Type.HEALTH);

		dp = BASE_DAMAGE_MEGAPUNCH * (1.0f + power / STAT_SCALE) / (1.0f + health / STAT_SCALE) * CalcLevelPower(hitter.curAttackLevel);
		hp = dp * MEGAPUNCH_HEALTH_RATE;
	}

	/// <summary>
	/// Rage from taking damage: the share of max HP the hit took. Nothing while raging or when rage
	/// is off; the gauge never passes 1.
	/// </summary>
	public static float CalcRageGauge(Athlete target, float dp, float hp)
	{
		if (target.isRage || !target.isRagable || 0.0f >= target.maxHP)
			return 0.0f;

		return LimitRage(target, (dp + hp) / target.maxHP);
	}

	/// <summary>
	/// Rage from throwing a punch.
	/// </summary>
	public static float CalcRageGauge(Athlete hitter)
	{
		if (hitter.isRage || !hitter.isRagable)
			return 0.0f;

		return LimitRage(hitter, RAGE_PER_SWING);
	}

	protected static float LimitRage(Athlete boxer, float value)
	{
		return Mathf.Clamp(value, 0.0f, Mathf.Max(0.0f, 1.0f - boxer.rageGauge));
	}

	/// <summary>
	/// A bruise shows each time the HP lost passes another fifth of max HP. HP is already reduced
	/// by the hit.
	/// </summary>
	public static bool CheckBruise(Athlete target, float dp, float hp)
	{
		if (0.0f >= hp || 0.0f >= target.maxHP)
			return false;

		float step = target.maxHP / BRUISE_STEPS;
		int after = Mathf.FloorToInt((target.maxHP - target.curHP) / step);
		int before = Mathf.FloorToInt((target.maxHP - (target.curHP + hp)) / step);
		return after > before;
	}

	/// <summary>
	/// A landed punch can stagger a boxer whose DP is low: the lower the DP and the stronger the
	/// punch, the likelier; mental resists. A guarded, downed or already groggy boxer is not.
	/// </summary>
	public static bool CheckGroggy(Athlete hitter, Athlete target)
	{
		if (target.groggy || 0.0f >= target.curDP || 0.0f >= target.maxHP || null == hitter.curAttack)
			return false;
		if (target.CheckState(Athlete.StateID.GUARD))
			return false;

		float dpRate = target.curDP / target.maxHP;
		if (dpRate >= GROGGY_DP_RATE)
			return false;

		int power = hitter.upgrades.GetValue(hitter.curAttack.category);
		int mental = target.upgrades.GetValue(StatUpgradeInfo.Type.MENTAL);
		float chance = (1.0f - dpRate / GROGGY_DP_RATE) * (1.0f + power / STAT_SCALE) * 0.5f / (1.0f + mental / STAT_SCALE);
		return Random.value < chance;
	}

	/// <summary>
	/// Seconds of groggy: longer for a stronger punch, shorter for more mental.
	/// </summary>
	public static float CalcGroggyTime(Athlete hitter, Athlete target)
	{
		int power = (null == hitter.curAttack) ? 0 : hitter.upgrades.GetValue(hitter.curAttack.category);
		int mental = target.upgrades.GetValue(StatUpgradeInfo.Type.MENTAL);
		return GROGGY_TIME * (1.0f + power / STAT_SCALE) / (1.0f + mental / STAT_SCALE);
	}

	/// <summary>
	/// Seconds until a downed boxer stands up; 10 means he stays down. The chance to get up is the
	/// curve at the HP share (the share itself with no curve), raised by mental; a likelier
	/// recovery is also a quicker one.
	/// </summary>
	public static float CalcRecoveryCount(AnimationCurve curve, float curHP, float maxHP, int mental)
	{
		float rate = (0.0f < maxHP) ? Mathf.Clamp01(curHP / maxHP) : 0.0f;
		float chance = (null == curve) ? rate : Mathf.Clamp01(curve.Evaluate(rate));
		chance = Mathf.Clamp01(chance * (1.0f + mental / STAT_SCALE));

		if (Random.value >= chance)
			return COUNT_TIME;

		return Mathf.Lerp(RECOVERY_SLOWEST, RECOVERY_FASTEST, chance);
	}

	/// <summary>
	/// Condition (0..100) a league match costs, by the share of HP the player lost.
	/// </summary>
	public static int CalcLeagueConsumeCondition(float lostHpRate)
	{
		return Mathf.CeilToInt(Mathf.Clamp01(lostHpRate) * MAX_CONDITION_LOSS);
	}

	//=============================================================================
	// Skill formulas
	//=============================================================================
	/// <summary>
	/// DP a regeneration skill restores each term.
	/// </summary>
	public static float CalcRegenerationPoint(int lv)
	{
		return REGEN_POINT * Mathf.Max(0, lv);
	}

	/// <summary>
	/// Seconds between regenerations: 5 at level 1, half a second less a level, at least 2.
	/// </summary>
	public static float CalcRegenerationTerm(int lv)
	{
		return Mathf.Max(REGEN_MIN_TERM, REGEN_TERM - REGEN_TERM_PER_LEVEL * (lv - 1));
	}

	/// <summary>
	/// Seconds of super armor.
	/// </summary>
	public static float CalcSuperArmorTime(int lv)
	{
		return SUPER_ARMOR_TIME + Mathf.Max(0, lv);
	}

	/// <summary>
	/// Extra seconds of rage, up to RAGE_TIME_MAX at the top level.
	/// </summary>
	public static float CalcRageTime(int lv, int maxLv)
	{
		if (0 >= maxLv)
			return 0.0f;
		return RAGE_TIME_MAX * Mathf.Clamp(lv, 0, maxLv) / maxLv;
	}

	/// <summary>
	/// Attack speed multiplier: 1 at level 0, 5% more a level.
	/// </summary>
	public static float CalcAttackSpeed(int lv)
	{
		return 1.0f + ATTACK_SPEED * Mathf.Max(0, lv);
	}

	/// <summary>
	/// Damage multiplier of an attack's level: 1 at level 0, 10% more a level.
	/// </summary>
	public static float CalcLevelPower(int lv)
	{
		return 1.0f + LEVEL_POWER * Mathf.Max(0, lv);
	}

	/// <summary>
	/// Percent chance of an extra attack: the skill's chance at level 1, a quarter more each level
	/// (so a 20% skill reaches 40% at level 5), none at level 0.
	/// </summary>
	public static float CalcExtraAttackChance(int chance, int lv)
	{
		if (0 >= lv)
			return 0.0f;
		return chance * (1.0f + EXTRA_CHANCE_PER_LEVEL * (lv - 1));
	}

	//=============================================================================
	// Rewards and prices
	//=============================================================================
	/// <summary>
	/// Max HP of a graveyard zombie, more for each one knocked down.
	/// </summary>
	public static float CalcZombieHealth(int downs)
	{
		return ZOMBIE_HP + ZOMBIE_HP_PER_DOWN * Mathf.Max(0, downs);
	}

	/// <summary>
	/// Gold for the seconds spent, at perSec gold a second times the multiplier, up to max.
	/// </summary>
	public static int CalcRewardGoldValue(float seconds, int perSec, int multiplier, int max)
	{
		int gold = Mathf.FloorToInt(Mathf.Max(0.0f, seconds) * perSec * multiplier);
		return Mathf.Clamp(gold, 0, max);
	}

	/// <summary>
	/// XP for a match: a match paying the full fight money clears a fifth of the level the XP is
	/// in; nothing at the top level.
	/// </summary>
	public static int CalcRewardXp(int lv, int xp, int gold)
	{
		Constants constants = Constants.instance;
		if (0 >= gold || lv >= constants.maxLevel)
			return 0;

		int from = constants.GetFromExp(xp);
		int to = constants.GetToExp(xp);
		if (int.MaxValue == to)
			return 0;

		float share = gold / (float)Mathf.Max(1, GameManager.instance.fightMoney);
		return Mathf.Max(1, Mathf.RoundToInt((to - from) * share / MATCHES_PER_LEVEL));
	}

	/// <summary>
	/// Uses one booster of the type, if any is left, to double the value.
	/// </summary>
	public static int ApplyBooster(eBoosterType type, int value)
	{
		int count = SaveData.GetBoostCount(type);
		if (0 >= count || 0 >= value)
			return value;

		SaveData.SetBoostCount(type, count - 1);
		return value * BOOST_RATE;
	}

	/// <summary>
	/// League points: 3 for a KO win, 2 for a win on points, none for a loss.
	/// </summary>
	public static int CalcRankingPoints(int ko, int tko, int lose)
	{
		return ko * KO_POINT + tko * TKO_POINT;
	}

	/// <summary>
	/// Price of the next training of a stat, rising with what it has been trained; in cash one
	/// coin plus one for every 20 points.
	/// </summary>
	public static int CalcTrainingPrice(StatUpgradeInfo.Type type, int trained, bool cash)
	{
		trained = Mathf.Max(0, trained);
		if (cash)
			return 1 + trained / TRAINING_CASH_PER_POINTS;
		return TRAINING_PRICE + TRAINING_PRICE_PER_POINT * trained;
	}

	/// <summary>
	/// Price of the next level of a skill: the base cost, half as much again for each level owned.
	/// </summary>
	public static int CalcSkillPrice(eSkillType type, bool coco, int cost, int level)
	{
		return cost + cost * Mathf.Max(0, level) / 2;
	}

	/// <summary>
	/// Level status points not spent yet: one for each level above 1.
	/// </summary>
	public static int GetLeftStatusPoint()
	{
		int earned = Mathf.Min(SaveData.GetLevel() - 1, Constants.instance.maxLevelStatusPoint);
		return Mathf.Max(0, earned - SaveData.GetLevelStatus().GetTotalPoint());
	}

	//=============================================================================
	// Strings
	//=============================================================================
	protected static string GetString(StringTable.StringId id)
	{
		return StringTable.instance.GetItem(id);
	}

	protected static string GetStatName(StatUpgradeInfo.Type type)
	{
		switch (type)
		{
		case StatUpgradeInfo.Type.HEALTH:	return GetString(StringTable.StringId.Status_Health);
		case StatUpgradeInfo.Type.MENTAL:	return GetString(StringTable.StringId.Status_Mental);
		case StatUpgradeInfo.Type.JAB:		return GetString(StringTable.StringId.Status_Jab);
		case StatUpgradeInfo.Type.HOOK:		return GetString(StringTable.StringId.Status_Hook);
		case StatUpgradeInfo.Type.UPPERCUT:	return GetString(StringTable.StringId.Status_Uppercut);
		}
		return type.ToString();
	}

	public static string GetItemCoinString(ShopItemInfo item)
	{
		return item.coin.ToString("#,0");
	}

	/// <summary>
	/// A rate of 0.2 shows as "20%".
	/// </summary>
	public static string GetItemDiscountString(float rate)
	{
		return string.Format("{0}%", Mathf.RoundToInt(rate * 100.0f));
	}

	/// <summary>
	/// "Jab +3", or "Jab +2~+5" for a rolled effect.
	/// </summary>
	public static string GetItemEffectString(ItemEffect effect)
	{
		string name = GetStatName(effect.type);
		if (effect._min == effect._max)
			return string.Format("{0} {1:+0;-0;0}", name, effect._min);
		return string.Format("{0} {1:+0;-0;0}~{2:+0;-0;0}", name, effect._min, effect._max);
	}

	/// <summary>
	/// One line per effect, each starting a new line after the text before it.
	/// </summary>
	public static string GetItemEffectString(ItemEffect[] effects)
	{
		string str = string.Empty;
		if (null == effects)
			return str;
		foreach (ItemEffect effect in effects)
			str += "\n" + GetItemEffectString(effect);
		return str;
	}

	/// <summary>
	/// The level an item needs, on a new line, while the player is below it.
	/// </summary>
	public static string GetItemRequireString(ShopItemInfo item)
	{
		if (!item.locked)
			return string.Empty;
		return "\n" + string.Format(GetString(StringTable.StringId.Item_Require), item.level);
	}

	/// <summary>
	/// Rank 0 is "1st".
	/// </summary>
	public static string GetRankingString(int rankingIndex)
	{
		int rank = rankingIndex + 1;
		string suffix = "th";
		if (rank % 100 < 11 || rank % 100 > 13)
		{
			switch (rank % 10)
			{
			case 1: suffix = "st"; break;
			case 2: suffix = "nd"; break;
			case 3: suffix = "rd"; break;
			}
		}
		return rank.ToString() + suffix;
	}

	public static string GetRecordString(int ko, int tko, int lose)
	{
		return string.Format("KO {0} / TKO {1} / Lose {2}", ko, tko, lose);
	}

	public static string GetRegistrationFeeString(int fee)
	{
		if (0 == fee)
			return GetString(StringTable.StringId.Menu_Main_NewBoxer_ForFree);
		return fee.ToString("#,0");
	}

	/// <summary>
	/// The skill's description and, on a new line, its effect at the level owned (level 1 when not
	/// owned yet).
	/// </summary>
	public static string GetSkillEffectString(SkillAttribute skill)
	{
		string str = skill.desc;
		SkillManager skillManager = GameManager.instance.skillManager;
		if (null == skillManager)
			return str;

		int level = skill.IsEventSkill ? skill.EventSkillLevel : SaveData.GetSkillLevel(skill.id);
		string effect = skillManager.GetUpgradeEffectString(skill, Mathf.Max(1, level))[0];
		if (!string.IsNullOrEmpty(effect))
			str += (0 < str.Length ? "\n" : string.Empty) + effect;
		return str;
	}

	public static string GetSkillLevelString(int level)
	{
		return string.Format("{0} {1}", GetString(StringTable.StringId.Common_LevelName), level);
	}

	/// <summary>
	/// "Rage Lv 2/5" for a skill with levels that is owned, the plain name otherwise.
	/// </summary>
	public static string GetSkillNameString(string name, int level, int maxLevel)
	{
		if (1 >= maxLevel || 0 >= level)
			return name;
		return string.Format("{0} {1}/{2}", name, GetSkillLevelString(level), maxLevel);
	}

	/// <summary>
	/// The stats a skill level needs ("Health 10, Jab 20"), or the all-stats text with the value
	/// when all five are needed, ending with a new line; empty when nothing is needed.
	/// </summary>
	public static string GetSkillRequireString(StatUpgradeInfo requires)
	{
		string list = string.Empty;
		int count = 0;
		int value = 0;
		for (StatUpgradeInfo.Type type = StatUpgradeInfo.Type.HEALTH; type < StatUpgradeInfo.Type.TOTAL_COUNT; ++type)
		{
			value = requires.GetValue(type);
			if (0 >= value)
				continue;
			list += string.Format("{0}{1} {2}", (0 == count) ? string.Empty : ", ", GetStatName(type), value);
			++count;
		}

		if (0 == count)
			return string.Empty;
		if ((int)StatUpgradeInfo.Type.TOTAL_COUNT == count)
			return string.Format(GetString(StringTable.StringId.Skill_RequireAll), value) + "\n";
		return string.Format(GetString(StringTable.StringId.Skill_Require), list) + "\n";
	}

	/// <summary>
	/// Training points used out of the total allowed, e.g. "120/500".
	/// </summary>
	public static string GetTrainingPointString(StatUpgradeInfo info, int max)
	{
		return string.Format("{0}/{1}", info.GetTotalPoint(), max);
	}

	/// <summary>
	/// The floating text of a trained stat, e.g. "Jab +3".
	/// </summary>
	public static string GetTrainingResultString(StatUpgradeInfo.Type type, int delta)
	{
		return string.Format("{0} {1:+0;-0;0}", GetStatName(type), delta);
	}
}
