using UnityEngine;
using System;

// 아이템 효과
[Serializable]
public class ItemEffect
{
    public StatUpgradeInfo.Type _type;   // 효과 종류
    public int _min = 0;        // 최소 효과
    public int _max = 0;        // 최대 효과

    public StatUpgradeInfo.Type type
    {
        get { return _type; }
    }

    // 효과 값을 얻어옴 (Max < Min 이면 에러나니까 주의)
    public int GetValue()
    {
        if (_min == _max)
            return _min;
        return CommonAction.RandomValue(_min, _max);
    }

    // 설명 문자열
    public string GetString()
    {
        return GameEventHandler.GetItemEffectString(this);
    }

    public void Apply(StatUpgradeInfo upgrades)
    {
        if (upgrades == null)
            return;

        int current = upgrades.GetValue(type);
        upgrades.SetValue(type, current + GetValue());
    }

    public void Apply(StatUpgradeInfo upgrades, int limit, int total)
    {
        if(upgrades == null)
            return;

        // The rolled value is drawn once per call, so repeated application gives different results
        // when _min < _max.
        int value = GetValue();
        if(value == 0)
            return;

        int totalstatus = upgrades.GetTotalPoint();     // 전체 스탯
        int current = upgrades.GetValue(type);          // 현재 스탯
        if(value > 0)
        {
            // 전체 증가량 < limit 조건 확인해서 추가치를 한계치에 맞게 재조정한다.
            if((totalstatus + value) > total)
            {
                value = total - totalstatus;
                if(value <= 0)
                    return;
            }

            // 업그레이드 항목별 증가량 < limit 조건 확인해서
            // 추가치를 한계치에 맞게 재조정한다.
            if(current >= limit)
                return;
            else if((current + value) > limit)
                value = limit - current;
        }

        // Negative effects skip both caps, but the stat is floored at 0.
        upgrades.SetValue(type, Mathf.Max(0, value + current));
    }
}

//-----------------------------------------------------------------------------
// ShopItemInfo : 상점에 등록된 아이템 목록
[Serializable]
public class ShopItemInfo
{
    public enum ItemType
    {
        SKIN = 0,   // 스킨 색
        FACE,       // 얼굴
        HAIR,       // 머리
        SHIRT,      // 웃도리
        PANTS,      // 하의
        GLOVES,     // 장갑
        SHOES,      // 신발
        ACC,        // 보안대강
        HEAD,       // 머리 모자
        TRAINING,   // 훈련
        SET,        // 세트 아이템
        TOTAL_COUNT,
    }
    /// <summary>
    /// This counts the slots SKIN through HEAD, which is 9. TRAINING and SET are not wearable
    /// slots.
    /// </summary>
    public static int EquipPosCount = ItemType.HEAD - ItemType.SKIN + 1;

    public string _name;        // 이름
    public string _displayName; // 표현되는 이름
    public StringTable.StringId _displayNameID;
    public string _desc;
    public StringTable.StringId _descID;  // 아이템 설명

    public ItemType _itemType;  // 아이템 종류
    public int _priority;       // 우선순위
    public bool _hide;          // 숨김 여부
    public bool _SetOnly;       // 세트만 구입 가능한가?
    public bool _cash;          // 유료 재화인가?
    public int _coin;           // 구입 가격
    public int _level;          // 필요 레벨
    public string _cointext;    // 코인표시
    public StringTable.StringId _priceID;

    public ItemEffect[] _effects;   // 효과 목록

    // 현재 만들어둔 아이템 파츠 리스트에 어느 몸에 붙일 것인지를
    // 등록한 멀티파츠 구조체 리스트
    public PartsInfo _parts;

    // 아이템 상점 아이콘 불러오기 위한 변수
    public string _iconFileName;

    protected int _itemID;    // 아이템 ID : 로드 시 할당 (다양한 위치에서 아이템 식별에 사용된다)

    public virtual ItemType itemType
    {
        get { return _itemType; }
    }

    public ItemEffect[] effects
    {
        get { return _effects; }
    }

    public int itemID
    {
        get { return _itemID; }
        set { _itemID = value; }
    }

    public int priority
    {
        get{ return _priority; }
    }

    public bool hide
    {
        get { return _hide; }
    }

    public bool cash
    {
        get { return _cash; }
    }

    public int coin
    {
        get { return _coin; }
    }

    public virtual float discountRate
    {
        get { return 0.0f; }  // 현재 할인 가격
    }

    // 구매할 수 있는 아이템인지?
    public bool purchasable
    {
        // An item priced 0 counts as not purchasable. Training items at their cap are also set to
        // 0.
        get { return (_coin > 0); }
    }

    // 세트 구매전용인가?
    public bool setOnly
    {
        get { return _SetOnly; }
    }

    // 표현되는 이름
    public string displayName
    {
        get { return (_displayNameID == StringTable.StringId.Null) ? string.Empty : StringTable.instance.GetItem(_displayNameID); }
    }

    public int level
    {
        get { return _level; }
    }

    public string priceText
    {
        get
        {
            string str = string.Empty;
            // Set-only text takes precedence over the price, and the price over custom text.
            if(setOnly)
                str = StringTable.instance.GetItem(StringTable.StringId.Shop_SetOnly);
            else if(purchasable)
                str = GameEventHandler.GetItemCoinString(this);
            else if(_priceID != StringTable.StringId.Null)
                str = StringTable.instance.GetItem(_priceID);
            return str;
        }
    }

    public string descText
    {
        get { return StringTable.instance.GetItem(_descID); }
    }

    public string desc
    {
        get 
        {
            string str = string.Empty;
            if(_descID != StringTable.StringId.Null)
                str = StringTable.instance.GetItem(_descID);
            str += GetItemRequireString();
            str += GetItemEffectString();
            return str;
        }
    }

    public string discountText
    {
        get { return GameEventHandler.GetItemDiscountString(discountRate); }
    }

    public string referenceName
    {
        get { return _name; }
    }
	
    public virtual bool locked
    {
        get { return (_level > SaveData.GetLevel()); }
    }

    public virtual bool wearing
    {
        get { return SaveData.IsWearedItem(itemID); }
    }

    public virtual bool purchased
    {
        get { return SaveData.IsItemPurchased(itemID); }
    }

    public void UpdateStringID()
    {
        // Once the ID is parsed, the raw string is cleared, so later reads rely on the ID.
        if(StringTable.Parse(ref _displayNameID, _displayName))
            _displayName = string.Empty;

        if(StringTable.Parse(ref _descID, _desc))
            _desc = string.Empty;

        if(StringTable.Parse(ref _priceID, _cointext))
            _cointext = string.Empty;
    }

    public string GetItemRequireString()
    {
        return GameEventHandler.GetItemRequireString(this);
    }

    public virtual string GetItemEffectString()
    {
        return GameEventHandler.GetItemEffectString(effects);
    }

    public string GetCoinString()
    {
        return GameEventHandler.GetItemCoinString(this);
    }

    public GameObject GetIconPrefab(){

        GameObject iconSource = null;
        if(_iconFileName != null && 0 < _iconFileName.Length)
        {
            iconSource = Resources.Load(_iconFileName, typeof(GameObject)) as GameObject;
        }

        return iconSource;
    }

    public void ApplyItemEffect(StatUpgradeInfo upgrades)
    {
        foreach(ItemEffect effect in _effects)
            effect.Apply(upgrades);
    }

    public void ApplyItemEffect(StatUpgradeInfo upgrades, int limit, int total)
    {
        foreach(ItemEffect effect in effects)
            effect.Apply(upgrades, limit, total);
    }

    public void UpdateTrainingPrice()
    {
        if(itemType != ItemType.TRAINING)   // 트레이닝 아이템이 아니면 반환.
            return;

        _coin = 0;
        _priceID = StringTable.StringId.Training_Price_LimitOver;   // 무료 구매 불가
    }

    public void UpdateTrainingPrice(StatUpgradeInfo train, StatUpgradeInfo total)
    {
        if(itemType != ItemType.TRAINING)   // 트레이닝 아이템이 아니면 반환.
            return;

        if(_effects == null || _effects.Length == 0)
            return;

        int price = 0;

        foreach(ItemEffect effect in effects)
        {
            StatUpgradeInfo.Type t = effect.type;
            int statusValue = total.GetValue(t);
            int trainValue = train.GetValue(t);

            // Stats already at the per-stat maximum add nothing. If all of them are capped, the
            // price is 0 and the item shows as limit-over.
            if(statusValue < Constants.instance._statusPointMax)
                price += GameEventHandler.CalcTrainingPrice(t, trainValue, cash);
        }

        _coin = price;
        if(_coin == 0)
            _priceID = StringTable.StringId.Training_Price_LimitOver;    // 스탯이 맥스치.
    }

	public override string ToString() {
		string r = "Item : " + _name+"("+_itemID.ToString()+")\n";
		if(_parts!=null) {
			r += _parts.ToString();
		}
		return r;
	}

    // 필요한 곳에서 호출.
    public virtual void OnBuyItem()
    {
        bool firstBuy = (SaveData.GetEventCount("BuyItem") == 0);   // 첫 구매인가?
        SaveData.AddEventCount("BuyItem", 1);

        // Training purchases only count the event. Stat changes for training happen elsewhere.
        if(_itemType != ItemType.TRAINING)
        {
            FlurryHelper.OnBuyItem(referenceName, firstBuy);

            SaveData.SetItemPurchased(itemID, true);
            SaveData.SetWearedItemID((int)itemType, itemID);

            // Stats are rebuilt from the stored level points, upgrades and friend power plus the
            // newly saved outfit, so the effect of the replaced item is dropped.
            StatUpgradeInfo upgrade = SaveData.GetLevelStatus() + SaveData.GetUpgrade() + SaveData.GetFriendPower();    // 업그레이드 상태는
            int[] items = SaveData.GetWearingItems();           // 바뀐 착용 아이템부터 계산해준다.
            ShopData.ApplyItemEffect(upgrade, items);

            GameManager.instance.player.SetStats(upgrade);      // 최종 계산된 스탯을 선수에게 적용한다.
        }
    }
}

//-----------------------------------------------------------------------------
[Serializable]
public class SkillAttribute : IComparable
{
    public string _Name;            // 상점 등록 키값

    public string _DisplayName;      // 표현될 이름 (미사용)
    public StringTable.StringId _DisplayNameID = StringTable.StringId.Null;
    protected string _DisplayNameReal = null;
    public string _Desc;             // 설명 (미사용)
    public StringTable.StringId _DescID = StringTable.StringId.Null;
    public string _UpgradeDesc;      // UPGRADE 일때 추가 설명 (미사용)
    public StringTable.StringId _UpgradeDescID = StringTable.StringId.Null;

    public eSkillType _Type;        // 스킬 종류
    public int _MaxLevel;           // 최고 레벨

    public int priority;            // 우선순위
    public int cost;                // 가격
	public bool coco;				// 코코로 살 수 있는지?
    public bool _Hide = false;      // 숨김 상태인가?
    public string _IconName;        // 표현할 아이콘 이름
    public bool _Preview;           // 샵 보여줄때 샘플 캐릭터 보여줄 이펙트

    public StatUpgradeInfo[] _Requires;   // 각각의 레벨업에 필요한 조건들

    // Passive 스킬에서 사용
    public ePassiveSkillType _PassiveType;   // 패시브 스킬 이펙트 종류

    // Basic 스킬에서 사용
    public eBasicSkillType _BasicType;       // 기본 스킬할 때 이펙트 종류

    // Basic 스킬 or ActiveSkill 에서 사용
    // 여러개의 어택액션에 대응 하려면 이 액션명 대신에 사용할 수 있는 그룹(enum) ActinID 를 추가해 줘야 한다.
    public Athlete.NewActionID[] extraAttacks;

    // 선수의 공격 수를 늘리는 스킬에서 사용 40% 에 맞추려면 보너스를 20%만 넣어 준다.
    public int extraChance;

    // 액티브 스킬에서 사용
    public eActiveSkillType _ActiveType;    // 액티브 스킬의 종류

    // 액티브 스킬(공격)에서 사용
    public int _MegaPunchID;    // 사용할 수 있는 MegaPunch ID

	// 이벤트 스킬.
	public bool _isAttendanceEvent;
	public int _eventSkillLevel;
	
	protected DateTime _lastUseTime; // 시간 제한 스킬에서 사용. 마지막 사용 일자
	protected DateTime _expiredTime;
    protected int _ID;          // 스킬 ID
    protected bool? _UnlockNoticed = null;

    // 마지막 사용 일자
    public DateTime LastUsingTime
    {
        get { return _lastUseTime; }
        set { _lastUseTime = value; }
    }

    // 만료 일자
    public DateTime ExpiredTime
    {
        get { return _expiredTime; }
        set { _expiredTime = value; }
    }

    // 선수가 최대 레벨 이상의 레벨을 갖고 있더라도 이벤트 스킬은 인식할 떼만 적용한다.
    public bool IsEventSkill
    {
        get { return _isAttendanceEvent; }
        set { _isAttendanceEvent = value; }
    }

    // 추가 레벨 정보
    public int EventSkillLevel
    {
        get { return _eventSkillLevel; }
        set { _eventSkillLevel = value; }
    }

    public string name
    {
        get { return _Name; }
    }
    public string displayName
    {
        get
        {
            if(_DisplayNameReal == null)
                _DisplayNameReal = (_DisplayNameID == StringTable.StringId.Null) ? string.Empty : StringTable.instance.GetItem(_DisplayNameID);
            return _DisplayNameReal;
        }
    }

    public bool noticed
    {
        get
        {
            if(!_UnlockNoticed.HasValue)
                _UnlockNoticed = SaveData.IsSkillNoticed(id);
            return _UnlockNoticed.Value;
        }
        set
        {
            _UnlockNoticed = value;
            SaveData.SetSkillNoticed(id, value);
        }
    }

    public string desc
    {
        get { return (_DescID == StringTable.StringId.Null) ? string.Empty : StringTable.instance.GetItem(_DescID); }
    }
    public string upgradeDesc
    {
        get { return (_UpgradeDescID == StringTable.StringId.Null) ? string.Empty : StringTable.instance.GetItem(_UpgradeDescID); }
    }

    // 스킬의 종류
    public eSkillType type
    {
        get { return _Type; }
    }

    // 최대 레벨
    public int maxLevel
    {
        get { return _MaxLevel; }
    }

    public bool hide
    {
        get { return _Hide; }
    }

    // 미리보기 여부
    public bool preview
    {
        get { return _Preview; }
    }

    // 아이템 ID
    public int id
    {
        get { return _ID; }
        set { _ID = value; }
    }

    // 메가 퍼치에 사용
    public int megapunchID
    {
        get { return _MegaPunchID; }
    }

    //-----------------------------------------------------------------------------
    // 상점 우선 순위에 따라 Compare를 해준다.
    public int CompareTo(object obj)
    {
        if(obj is SkillAttribute)
        {
            SkillAttribute sa = obj as SkillAttribute;
            if(priority < sa.priority)
                return -1;
            if(priority > sa.priority)
                return 1;
            else
                return displayName.CompareTo(sa.displayName);
        }
        throw new ArgumentException("Object is not a SkillAttribute");
    }

    // 기본 스킬 구매 완료 여부
    public bool IsLocked(StatUpgradeInfo stats)
    {
        // 보유하고 있는 레벨 정보를 체크한다.
        int level = SaveData.GetSkillLevel(id);
        return IsLocked(stats, level);
    }

    //-----------------------------------------------------------------------------
    // 구매하기 위한 조건을 만족했는지 여부
    public bool IsLocked(StatUpgradeInfo stats, int level)
    {
        StatUpgradeInfo require = GetRequireStatus(level);
        if(require == null)
            return false;

        // This checks every stat type, from HEALTH up to TOTAL_COUNT.
        for(StatUpgradeInfo.Type t = StatUpgradeInfo.Type.HEALTH; t < StatUpgradeInfo.Type.TOTAL_COUNT; ++t)
        {
            int targetStat = stats.GetValue(t);      // 현재 상태 정보.
            if(targetStat < require.GetValue(t))
              return true;
        }

        return false;
    }

    // 아이콘 프리팹을 반환한다.
    public GameObject GetIconPrefab()
    {
        GameObject iconSource = null;
        if(_IconName != null && 0 < _IconName.Length)
        {
            iconSource = Resources.Load(_IconName, typeof(GameObject)) as GameObject;
        }

        return iconSource;
    }

    public int GetCost(int level)
    {
        return GameEventHandler.CalcSkillPrice(type, coco, cost, level);
    }

    // 현재 레벨에서 다음 레벨을 위해 필요한 요구사항을 조회하여 반환한다.
    public StatUpgradeInfo GetRequireStatus(int level)
    {
        if(_Requires == null || _Requires.Length == 0)
            return null;

        // Levels past the table reuse the last requirement, and negative levels use the first.
        int idx = Mathf.Clamp(level, 0, _Requires.Length - 1);
        return _Requires[idx];
    }

    // 설명을 반환한다.
    public string GetSkillDescString(int level)
    {
        StatUpgradeInfo requirements = GetRequireStatus(level);

        string strDesc = string.Empty;

        // Requirements are shown only while the skill can still level up, and never for event
        // skills.
        if(level < maxLevel && requirements != null && !IsEventSkill)
        {
            strDesc += GameEventHandler.GetSkillRequireString(requirements);
        }

        strDesc += GameEventHandler.GetSkillEffectString(this);

        return strDesc;
    }

}

//-----------------------------------------------------------------------------
// 스킬 아이템 ID 별 실제 적용 레벨 정보를 갖는 데이터 (세이브 데이터에서 정보 저장)
[Serializable]
public class SkillData 
{
    public int id;      // SkillAttribute의 인덱스
    public int level;   // 적용 단계
}
