using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//-----------------------------------------------------------------------------
public class ShopData : MonoBehaviour, CustomInspectorHelper
{
    public static ShopData instance;

    protected static int ItemTypeCount = (int)ShopItemInfo.ItemType.TOTAL_COUNT;

    public int[] _CustomHead;       // 커스텀 머리 목록(머리카락), 커스텀 보스인 경우에만 사용한다.
    public int[] _CustomHair;       // 커스텀 헤어 목록(헤어), 커스텀 보스인 경우에만 사용한다.
    public string _LockedTexture;   // 레벨 제한으로 인해 구입하지 못한 경우 볼 수 있는 자물쇠 잠긴 모습

    public ShopItemInfo[] _items;   // ShopItemInfo 리스트
    public SetItemInfo[] _sets;     // 세트 아이템 리스트
    public ShopItemInfo[] _CoinBoost;   // 코인 부스터 리스트
    public ShopItemInfo[] _XpBoost;     // 경험치 부스터 리스트

    public int[] _DefaultParts = new int[ShopItemInfo.EquipPosCount];    // 기본 착용 장비 목록
    public int _CustomFace = -1;    // 커스텀 얼굴 목록(얼굴이 겹처 보일 수 있으므로 별도로 관리한다.)

    protected bool _inited = false; // 초기화 되었나?
    protected ArrayList[] _category;   // 아이템 분류

    // 코스튬정보 (종류별)
    protected bool _IsPlayer = false;       // 선수가 개인선수인가?
    protected Athlete _Customer = null;     // 선수
    protected StatUpgradeInfo _CustomerUpgrade = null; // 선수의 업그레이드 상태
    protected int[] _CurrentWeaings = null;     // 현재 착용중인 아이템
    protected int[] _BackupWearings = null;     // 백업한 착용중인 아이템

    protected Dictionary<int, List<ShopItemInfo>> _UnlockLevels  // 레벨별로 언락되는 상품 목록
        = new Dictionary<int, List<ShopItemInfo>>();
    protected Dictionary<int, int> _searchSetItem = new Dictionary<int, int>();  // 세트에 포함된 아이템 검색
    protected HashSet<ShopItemInfo>[] _NewItems = new HashSet<ShopItemInfo>[ItemTypeCount]; // 새로운 아이템 목록
    protected int _NumNewItem = 0;  // 새로운 아이템 갯수

    #region Properties

    public Athlete customer
    {
        get { return _Customer; }
    }
    public int numNewItems
    {
        get { return _NumNewItem; }
    }

    public bool isPlayer
    {
        get { return _IsPlayer; }
    }

    public StatUpgradeInfo customerUpgrade
    {
        get { return _CustomerUpgrade; }
    }

    public int[] currentWearings
    {
        get { return _CurrentWeaings; }
    }

    protected int[] backupWearings
    {
        get { return _BackupWearings; }
    }

    public string lockedTexture
    {
        get { return _LockedTexture; }
    }

    public ShopItemInfo[] items
    {
        get { return _items; }
    }

    public SetItemInfo[] sets
    {
        get { return _sets; }
    }

    #endregion

    #region Initializers

    // 구매하려는 선수 정보를 받아서 현재 착용중인 아이템 테이블을 채워준다.
    public void SetCustomer(Athlete boxer)
    {
        _Customer = boxer;
        if(null == boxer)
            return;

        _IsPlayer = GameManager.instance.IsPlayer(boxer);
        if(isPlayer)
        {
            _CurrentWeaings = SaveData.GetWearingItems();
            // For the player, the base stats are the level stats plus purchased upgrades. Item
            // effects are added later, on a clone, by ApplyItemEffect.
            _CustomerUpgrade = SaveData.GetLevelStatus() + SaveData.GetUpgrade();   // 1.2 오류 수정.
            _BackupWearings = SaveData.GetWearingItems();
        }
        else
        {
            _CustomerUpgrade = boxer.upgrades.Clone();
            // Bosses get the fixed defaults (randomItems false), so their look does not change
            // between calls.
            _CurrentWeaings = GetCustomBoxerItems(false);       // 기본이미지를 가져온다.
            // A set tried on starts again from this outfit, not from an earlier customer's.
            _BackupWearings = (int[])_CurrentWeaings.Clone();
        }
    }

    #endregion

    #region Accessors

    // id로 상품검색
    public ShopItemInfo GetItemInfo(int id)
    {
        if(id >= 0 && id < items.Length)
            return items[id];
        return null;
    }

    public SetItemInfo GetSetItem(int id)
    {
        if(id >= 0 && id < _sets.Length)
            return _sets[id];
        return null;
    }

    // 세트에 포함된 아이템인가?
    public bool IsSetItem(int itemID)
    {
        return (null != GetSetItemInfo(itemID));
    }

    // 세트에 포함된 아이템인 경우 포함된 세트를 리턴한다.
    public SetItemInfo GetSetItemInfo(int itemID)
    {
        int setItemID = 0;
        if(_searchSetItem.TryGetValue(itemID, out setItemID))
            return GetSetItem(setItemID);

        return null;
    }

    // 부스터 조회
    public ShopItemInfo GetItemInfo(eBoosterType type, int id)
    {
        ShopItemInfo[] boosterItems = null;
        switch(type)
        {
        case eBoosterType.COIN:
            boosterItems = _CoinBoost;
            break;

        case eBoosterType.XP:
            boosterItems = _XpBoost;
            break;
        }

        // A negative id is not caught here and will throw. An unknown booster type returns null.
        if(boosterItems == null || id >= boosterItems.Length)
            return null;

        return boosterItems[id];
    }

    // 언락 여부 조회
    public bool IsItemUnlocked(int level)
    {
        return _UnlockLevels.ContainsKey(level);
    }

    // 언락된 상품 리스트 조회
    public List<ShopItemInfo> GetUnlockedItems(int level)
    {
        List<ShopItemInfo> items = null;
        _UnlockLevels.TryGetValue(level, out items);
        return items;
    }
    
    #endregion

    #region Unity events

    public void Awake()
    {
        instance = this;
        // The component is switched off because it serves only as a data holder and needs no
        // Update.
        enabled = false;
        Init();
    }
    #endregion

    #region Items

    private void Init()
    {
        if(_inited)
            return;

        int count = (int)ShopItemInfo.ItemType.TOTAL_COUNT;
        _category = new ArrayList[count];
        for(int a = 0; a < count; ++a)
            _category[a] = new ArrayList();

        // ShopItemInfo의 분류 배열에 아이템을 넣는다.
        int index = 0;
        ArrayList list;
        foreach(var item in items)
        {
            // Each item's ID is its index in _items, and this is assigned before the hide check so
            // hidden items still get an ID. GetItemInfo(id) relies on ID equal to index.
            item.itemID = index++;      // 아이템 아이디 세팅.
            if(item.hide)
                continue;

            list = _category[(int)item.itemType];
            list.Add(item);

            // 필요 레벨에서 언락되는 아이템 오브젝트 리스트에 추가한다.
            if(1 < item.level)
            {
                List<ShopItemInfo> unlockItems = null;
                if(!_UnlockLevels.TryGetValue(item.level, out unlockItems))
                {
                    unlockItems = new List<ShopItemInfo>();
                    _UnlockLevels.Add(item.level, unlockItems);
                }
                unlockItems.Add(item);
            }
        }

        list = _category[(int)ShopItemInfo.ItemType.SET];
        index = 0;
        foreach(SetItemInfo item in _sets)
        {
            // Set IDs count from 0 in their own array, separate from item IDs. A set ID and an
            // item ID can therefore share a value, which is why new sets are saved in a separate
            // list.
            item.itemID = index++;
            item.Init();

            foreach(var setItemID in item._SetItems)
                _searchSetItem[setItemID] = item.itemID;

            if(item.hide)
                continue;

            list.Add(item);

            // 필요 레벨에서 언락되는 아이템 오브젝트 리스트에 추가한다.
            if(1 < item.level)
            {
                List<ShopItemInfo> unlockItems = null;
                if(!_UnlockLevels.TryGetValue(item.level, out unlockItems))
                {
                    unlockItems = new List<ShopItemInfo>();
                    _UnlockLevels.Add(item.level, unlockItems);
                }
                unlockItems.Add(item);
            }
        }

        foreach(ArrayList categoryItems in _category) {
            // 우선순위에 따라서 소팅한다.
            categoryItems.Sort(new ShopItemPriorityComparer());
        }

        // 구입 가능한 아이템이 아니면 기본 장착 아이템에 추가하여
        // 무조건 장착하도록 처리한다.
        foreach(int itemID in _DefaultParts)
        {
            if(itemID == -1)
                continue;
            // Default parts are marked purchased every time Init runs, so they can always be worn.
            SaveData.SetItemPurchased(itemID, true);
        }

        // This must run after IDs are assigned, because saved new items are looked up by ID.
        LoadNewItems();
        _inited = true;
    }

    public ArrayList GetItemsByType(ShopItemInfo.ItemType t)
    {
        int type = (int)t;
        if(_category != null && type < _category.Length)
            return _category[type];
        return null;
    }
    #endregion

    #region DressUp
    // 커스텀 보스의 장착 아이템을 반환한다.
    public int[] GetCustomBoxerItems(bool randomItems)
    {
        int i = 0;
        int itemCount = ShopItemInfo.EquipPosCount;
        int[] items = new int[itemCount];

        // -1은 아직 정해지지 않은 상태이다.
        for(i = 0; i < itemCount; ++i)
            items[i] = -1;  // 아직 정해지지 않은 상태

        // 보스의 특수 마스크
        int maskPos = (int)ShopItemInfo.ItemType.FACE;
        if(maskPos < itemCount)
            items[maskPos] = _CustomFace;

        // 보스의 커스텀 머리
        // 목록에서 하나를 랜덤하게 선택해 착용한다.
        int headPos = (int)ShopItemInfo.ItemType.HEAD;
        if(headPos < itemCount && _CustomHead.Length > 0)
        {
            // The pick spans 0 to Length - 1. For the index to stay in range, RandomValue has to
            // include its upper bound.
            int dressIdx = CommonAction.RandomValue(0, _CustomHead.Length - 1);
            items[headPos] = _CustomHead[dressIdx];
        }

        // 보스의 커스텀 헤어
        int hairPos = (int)ShopItemInfo.ItemType.HAIR;
        if(hairPos < itemCount && _CustomHair.Length > 0)
        {
            int dressIdx = CommonAction.RandomValue(0, _CustomHair.Length - 1);
            items[hairPos] = _CustomHair[dressIdx];
        }

        // 아직 정해지지 않은 부위는 아이템 리스트를 기준으로 아이템을 랜덤하게 고른다.
        for(i = 0; i < itemCount; ++i)
        {
            if(items[i] != -1)
                continue;

            if(randomItems)
            {
                // 목록 중에 하나를 얻는다.
                ArrayList list = GetItemsByType((ShopItemInfo.ItemType)i);
                if(list != null && list.Count > 0)
                {
                    // Unlike the head and hair picks, the upper bound here is list.Count, so the
                    // index can fall one past the end. The check below then leaves the slot at -1,
                    // and it takes the default part.
                    int listIndex = CommonAction.RandomValue(0, list.Count);
                    if(listIndex < list.Count && list[listIndex] != null)
                        items[i] = ((ShopItemInfo)list[listIndex]).itemID;
                }
            }

            // When randomItems is false, every slot not set by face, head or hair comes straight
            // from _DefaultParts. Slots past its length stay -1.
            if(i < _DefaultParts.Length && items[i] == -1)
                items[i] = _DefaultParts[i];
        }

        return items;
    }

    // item 목록과 face를 받아 멀티파츠로 변환한다.
    public MultipartsElement[] GetMultiPartsElements(int[] items, string face)
    {
        int itemCount = ShopItemInfo.EquipPosCount;

        MultipartsElement faceElem = null;
        bool[] vaildItem = new bool[itemCount];

        // 파츠 값을 저장할 List
        List<MultipartsElement> partsElements = new List<MultipartsElement>();   // 가변 리스트
        Hashtable checker = new Hashtable();

        // 부위별 착용 여부를 초기화한다.
        for(int i = 0; i < itemCount; ++i)
            vaildItem[i] = false;

        // 인자로 넘어온 아이템 순회
        for(int i = 0; i < items.Length; ++i)
        {
            int itemID = items[i];

            // 같은 아이템이 중복으로 들어가지 않도록 체크해준다.
            if(checker.ContainsKey(itemID))
                continue;

            // ShopItemInfo가 있는지 검사.
            ShopItemInfo itemInfo = GetItemInfo(items[i]);
            if(itemInfo == null)
                continue;

            // 이 아이템이 어디에 착용될 아이템인지 검사.
            int pos = (int)itemInfo.itemType;

            MultipartsElement multipartElement = itemInfo._parts.ToElement();

            if(multipartElement != null)
                partsElements.Add(multipartElement);

            // An item whose slot is outside the equip range, such as TRAINING, still adds its
            // parts, but it does not block a default part from being added.
            if(pos < vaildItem.Length)
                vaildItem[pos] = true;

            // 얼굴 위치 아이템은 face 이미지를 덮어씌우기 위해 기억해 둔다.
            if(pos == (int)ShopItemInfo.ItemType.FACE)
                faceElem = multipartElement;

            // 최종적으로 착용한 아이템 목록
            // 아이템 ID를 기록한다.
            checker.Add(itemID, 0);
        }

        // 착용하지 않은 부위는 기본 아이템을 착용해준다.
        int defParts = Mathf.Min(itemCount, _DefaultParts.Length);
        for(int i = 0; i < defParts; ++i)
        {
            int itemID = _DefaultParts[i];

            // vaildItem is indexed by item type, so _DefaultParts[i] is taken to belong to slot i.
            if(vaildItem[i])
                continue;

            // 같은 아이템이 중복으로 들어가지 않도록 체크해준다.
            if(checker.ContainsKey(itemID))
                continue;

            // ShopItemInfo가 있는지 검사.
            ShopItemInfo itemInfo = GetItemInfo(_DefaultParts[i]);
            if(itemInfo == null)
                continue;


            MultipartsElement multipartElement = itemInfo._parts.ToElement();

            if(multipartElement != null)
                partsElements.Add(multipartElement);

            // 최종적으로 착용한 아이템 목록
            // 아이템 ID를 기록한다.
            checker.Add(itemID, 0);
        }

        //face 이미지 덮어씌우기
        if (face.Length > 0 && faceElem != null)
        {
            faceElem.SetTextureFileName(face);
            faceElem.SetColorMask(string.Empty);
        }

        return partsElements.ToArray();
    }

    // item 목록을 Multiparts 객체로 변환한다.
    public MultipartsElement[] GetMultiPartsElements(int[] items)
    {
        return GetMultiPartsElements(items, string.Empty);
    }

    #endregion

    #region ItemEffects
    // items에 해당하는 아이템 효과를 upgrade에 적용한다.
    public static void ApplyItemEffect(StatUpgradeInfo upgrade, int[] items)
    {
        if(null == instance || items == null)
            return;

        int statusLimit = Constants.instance._statusPointMax;
        int statusTotalLimit = Constants.instance._statusTotalPointMax;

        foreach(var id in items)
        {
            ShopItemInfo info = instance.GetItemInfo(id);
            if(info == null)
                continue;

            info.ApplyItemEffect(upgrade, statusLimit, statusTotalLimit);
        }
    }

    #endregion

    // items에 해당하는 착용아이템을 착용시킨다.
    public void DressUp(Athlete boxer, int[] items)
    {
        DressUp(boxer, items, string.Empty, false);
    }

    public void DressUp(Athlete boxer, int[] items, string face)
    {
        DressUp(boxer, items, face, false);
    }

    public void DressUp(Athlete boxer, int[] items, string face, bool locked)
    {
        if(null == boxer)
            return;
        
        DressUp(boxer.gameObject, items, face, locked);
        boxer.OnDressUp();
    }

    public void DressUp(GameObject gameObject, int[] items)
    {
        DressUp(gameObject, items, string.Empty, false);
    }

    public void DressUp(GameObject gameObject, int[] items, string face, bool locked)
    {
        if(null == gameObject)
            return;
        
        Multiparts multiparts = gameObject.GetComponent<Multiparts>();
        if(null == multiparts)
            return;

        MultipartsElement[] partsList = GetMultiPartsElements(items, face);
        // If there are no parts, the model is left as it is rather than cleared.
        if(null == partsList || partsList.Length == 0)
            return;

        // Locked previews show every part with the lock texture and no colour mask, which hides
        // the real item.
        if(locked && _LockedTexture.Length > 0)
        {
            foreach(MultipartsElement part in partsList)
            {
                if(null == part)
                    continue;

                part.SetTextureFileName(_LockedTexture);
                part.SetColorMask(string.Empty);
            }
        }

        multiparts.Refresh(null, partsList);
    }


    // item을 장착해본다.
    public void TryOn(ShopItemInfo item)
    {
        if(item is SetItemInfo)
        {
            TryOn((SetItemInfo)item);
            return;
        }

        int itemid = item.itemID;
        int itemPart = (int)item.itemType;
        // The slot is set without a purchase check, so unpurchased items can be tried on. Only
        // purchased ones are saved for the player.
        currentWearings[itemPart] = itemid;

        if(isPlayer)
        {
            if(SaveData.IsItemPurchased(itemid))
                SaveData.SetWearedItemID(itemPart, itemid);
        }

        if(GameManager.instance.curGameMode.modeID == GameModeID.REGISTER)
            DressUp(customer, currentWearings, TextureUtil.tempCacheFilePath);
        else
            DressUp(customer, currentWearings);
    }

    // 임시 착용 (착용해 볼때 사용)
    public void TryOn(SetItemInfo set)
    {
        // A set is saved only if it is owned and the customer is the player. Otherwise the change
        // is visual only.
        bool save = (set.purchased && isPlayer);

        // 임시 착용이 적용되기 전의 착용아이템으로 바꿔준다.
        _BackupWearings.CopyTo(_CurrentWeaings, 0);

        // 데이터 저장
        if(save)
        {
            for(int i = 0; i < currentWearings.Length; ++i)
                SaveData.SetWearedItemID(i, currentWearings[i]);
        }

        foreach(ShopItemInfo item in set.setItems)
        {
            int itemid = item.itemID;
            int itemPart = (int)item.itemType;
            currentWearings[itemPart] = itemid;

            if(save)
                SaveData.SetWearedItemID(itemPart, itemid);
        }

        DressUp(customer, currentWearings);
    }

    // 현재 착용한 아이템에서 item 착용상태를 해제했을 때
    // 각각의 효과를 보여주고 싶은 경우(Effect에 보여줄 값) 호출한다.
    public void GetItemEffect(ShopItemInfo.ItemType type, ref StatUpgradeInfo before, ref StatUpgradeInfo after)
    {
        before = customerUpgrade.Clone();
        after = customerUpgrade.Clone();

        ApplyItemEffect(after, currentWearings);
        int itemPart = (int)type;
        if(itemPart < currentWearings.Length)
        {
            int[] wearings = (int[])currentWearings.Clone();
            wearings[itemPart] = -1;
            ApplyItemEffect(before, wearings);
        }
        else
        {
            // A type outside the equip range, such as SET, compares against the saved outfit
            // instead.
            ApplyItemEffect(before, SaveData.GetWearingItems());
        }
    }

    // type 부위에 착용할 아이템 아이디를 반환한다.
    public int GetWearingItem(ShopItemInfo.ItemType type)
    {
        int pos = (int)type;
        if(currentWearings == null || pos >= currentWearings.Length)
            return -1;
        return currentWearings[pos];
    }

    // itemType의 아이템 목록에 newItem이 추가되었는지 검사한다.
    public bool IsNewItem(ShopItemInfo item)
    {
        int pos = (int)item.itemType;
        HashSet<ShopItemInfo> set = _NewItems[pos];
        return set.Contains(item);
    }

    // type 아이템 종류에 새로 추가된 아이템이 있는지 검사한다.
    public bool HasNewItem(ShopItemInfo.ItemType type)
    {
        int pos = (int)type;
        HashSet<ShopItemInfo> set = _NewItems[pos];
        return 0 < set.Count;
    }

    // 새로운 아이템으로 등록한다.
    protected void SetNewItem(ShopItemInfo newItem)
    {
        if(newItem == null)
            return;

        int pos = (int)newItem.itemType;

        HashSet<ShopItemInfo> set = _NewItems[pos];
        if(set.Contains(newItem))
            return;

        set.Add(newItem);
        ++_NumNewItem;
    }

    // type 아이템 종류를 확인했을 때 새 아이템 정보를 갱신한다.
    public void OnCheckItems(ShopItemInfo.ItemType type)
    {
        HashSet<ShopItemInfo> set = _NewItems[(int)type];
        if(set.Count == 0)
            return;

        // The count is clamped at 0 so it cannot go negative if counts ever disagree.
        _NumNewItem = Mathf.Max(0, _NumNewItem - set.Count);    // 갱신된 아이템 수만큼 전체 수에서 빼준다.

        // 확인한 아이템의 목록을 지운다.
        set.Clear();
        SaveNewItems();

        // 더 이상 보여줄 아이템이 없으므로 Notice 정보를 Off 시켜준다.
        if(_NumNewItem == 0)
            SaveData.SetNoticeNew("Costume", false);
    }

    // 레벨업 했을 때 새로 추가된 아이템이 있으면 확인 대상으로 하기 위해 호출된다.
    public void OnLevelUp()
    {
        int level = SaveData.GetLevel();
        List<ShopItemInfo> items2 = GetUnlockedItems(level);
        if(items2 == null || items2.Count == 0)
            return;

        foreach(ShopItemInfo item in items2)
            SetNewItem(item);

        SaveNewItems();
        
        // 새로 갱신된 아이템이 있다면 Notice/New 정보에 반영한다.
        if(0 < _NumNewItem)
            SaveData.SetNoticeNew("Costume", true);
    }

    // 새롭게 추가된 아이템을 저장한다.
    protected void SaveNewItems()
    {
        List<int> lvItems = new List<int>();
        List<int> setItems = new List<int>();
        for(int i = 0; i < _NewItems.Length; ++i)
        {
            // Sets go to their own save list because their IDs index _sets, not _items.
            List<int> toSaveData = (i == (int)ShopItemInfo.ItemType.SET) ? setItems : lvItems;
            foreach(ShopItemInfo item in _NewItems[i])
            {
                toSaveData.Add(item.itemID);
            }
        }

        SaveData.SetNewItems(lvItems.ToArray());
        SaveData.SetNewSetItems(setItems.ToArray());
    }

    protected void ResetNewItems()
    {
        for(int i = 0; i < _NewItems.Length; ++i)
        {
            if(_NewItems[i] == null)
                _NewItems[i] = new HashSet<ShopItemInfo>();
            else
                _NewItems[i].Clear();
        }
        _NumNewItem = 0;
    }

    // 저장된 아이템 데이터를 읽어 샵 정보에 반영한다.
    protected void LoadNewItems()
    {
        ResetNewItems();

        int[] lvItems = SaveData.GetNewItems();
        foreach(int item in lvItems)
        {
            ShopItemInfo info = GetItemInfo(item);
            // IDs that no longer resolve give null, and SetNewItem ignores them.
            SetNewItem(info);
        }

        int[] setItems = SaveData.GetNewSetItems();
        foreach(int item in setItems)
        {
            ShopItemInfo info = GetSetItem(item);
            SetNewItem(info);
        }
    }

    // 공용함수
    public bool IsWearing(int id)
    {
        if(currentWearings == null)
            return false;

        foreach(int it in currentWearings)
        {
            if(it == id)
                return true;
        }
        return false;
    }

    // 가격을 업데이트한다.(트레이닝 팝업이 열릴 때 호출된다.)
    public void UpdatePrice()
    {
        // When training is unavailable, every training item is given price 0 and the limit-over
        // text.
        if(!GameManager.instance.isTrainingAvailable)
        {
            foreach(ShopItemInfo item in _items)
                item.UpdateTrainingPrice();
        }
        else
        {
            StatUpgradeInfo train = SaveData.GetUpgrade();
            StatUpgradeInfo total = GameManager.instance.player.upgrades;
            foreach(ShopItemInfo item in _items)
                item.UpdateTrainingPrice(train, total);
        }
    }

    #region CustomInspectorHelper interface
    // The string table's files, as in StringTable.
    public string relativePath { get { return "Strings"; } }
    public string fullPath { get { return System.IO.Path.Combine(Application.dataPath, System.IO.Path.Combine("Resources", relativePath)).Replace('\\', '/'); } }
    public void OnStatusChanged()
    {
        UpdatePrice();
    }
    #endregion
}

//----------------------
// 우선순위를 기준으로 소팅한다.
//----------------------
public class ShopItemPriorityComparer : IComparer
{
    /// <summary>
    /// Static scratch fields are shared by all comparer instances, so comparisons must not run at
    /// the same time on different threads.
    /// </summary>
    static ShopItemInfo item1 = null;
    static ShopItemInfo item2 = null;
    /// <summary>
    /// Order is priority, then required level, then coin, then name ignoring case, all ascending.
    /// </summary>
    int IComparer.Compare(object a, object b)
    {
        item1 = (ShopItemInfo)a;
        item2 = (ShopItemInfo)b;

        if(item1.priority < item2.priority)
            return -1;
        else if(item1.priority > item2.priority)
            return 1;

        // 우선순위가 같으면 필요레벨로 소팅한다.
        if(item1.level < item2.level)
            return -1;
        else if(item1.level > item2.level)
            return 1;

        // 레벨 조건이 같으면 Coin 기준으로 소팅한다.
        if(item1._coin < item2._coin)
            return -1;
        else if(item1._coin > item2._coin)
            return 1;

        // 모두 같으면 이름 순으로 정렬한다.
        CaseInsensitiveComparer comparer = new CaseInsensitiveComparer();
        return comparer.Compare(item1.referenceName, item2.referenceName);
    }

}
