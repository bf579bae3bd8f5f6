/*
 * Reward popup that spawns one icon per reward item id under _ItemIconRoot and destroys them when
 * disabled. One Begin shows fixed messages with shiny effects and a callback on close; the other
 * shows the first item's name, hides the shinies and has no callback.
 */
using UnityEngine;

public class UIPopupLeagueAward : UIPanel 
{
    public GameObject _ItemIconRoot;
    public SpriteTextHelper[] _descriptions;
    public GameObject[] _shiny;
    protected static UIPopupLeagueAward _instance;
    protected SkillAttribute skill;
    protected int[] rewardItems;
    protected GameObject[] itemIcons;
    protected MonoBehaviour scriptWithMethodToInvoke;
    protected string methodToInvoke;
    
    public static UIPopupLeagueAward instance
    {
        get
        {
            if (null == _instance)
            {
                GameObject prefab = GUIEventHandler.CreateFromResource("PopupLeagueAward");
                // The getter assigns _instance from the created object's component; Awake only
                // fills it while still empty, so the first instance stays.
                _instance = prefab.GetComponent<UIPopupLeagueAward>();
            }
            return _instance;
        }
    }

    public GameObject itemIconRoot
    {
        get { return _ItemIconRoot; }
    }
    
    void Awake()
	{
		if (null == _instance)
		{
			_instance = this;
		}
	}

    void OnDisable()
    {
        // Icons are destroyed on every disable, so each Begin creates a fresh set.
        RemoveItemIcons();
    }

    private void CreateItemIcons()
    {
        if (null == rewardItems || 0 == rewardItems.Length)
        {
            Debug.Log("No Item");
            return;
        }

        // Slots line up with rewardItems; an id with no shop info, no icon prefab or a failed
        // creation leaves its slot null, which RemoveItemIcons skips.
        itemIcons = new GameObject[rewardItems.Length];
        for (int i = 0; i < rewardItems.Length; ++i)
        {
            ShopItemInfo itemInfo = ShopData.instance.GetItemInfo(rewardItems[i]);
            if (null == itemInfo)
            {
                continue;
            }
            GameObject prefab = itemInfo.GetIconPrefab();
            if (null == prefab)
            {
                continue;
            }
            
            itemIcons[i] = CommonAction.CreateGameObjectAndAttach(prefab, itemIconRoot);
            if (null == itemIcons[i])
            {
                continue;
            }
            
            // Each icon sits at the root's origin, so several icons share one position.
            itemIcons[i].transform.localPosition = Vector3.zero;
            UIListItem li = itemIcons[i].GetComponent<UIListItem>();
            if (null != li)
            {
                li.controlIsEnabled = false;
                li.selected = true;
            }
        }
    }
    
    private void RemoveItemIcons()
    {
        if (null == itemIcons)
        {
            return;
        }

        foreach (GameObject go in itemIcons)
        {
            if (null == go)
            {
                continue;
            }
            CommonAction.SafeDestroy(go);
        }
        itemIcons = null;
    }

    public void Begin(MonoBehaviour script, string method, int [] items)
    {
        scriptWithMethodToInvoke = script;
        methodToInvoke = method;
        rewardItems = items;
		_descriptions[0].setText(StringTable.instance.GetItem(StringTable.StringId.Menu_PopUp_AchievementCompleteMSG));
		_descriptions[1].setText(StringTable.instance.GetItem(StringTable.StringId.UIText_Pop_Des_02));
		// The shiny objects are shown 0.05 seconds later rather than at once.
		Invoke("showShiny", 0.05f);
	    CreateItemIcons();
		GUIEventHandler.instance.BeginPopup(this);
    }

    public void Begin( int [] items)
    {
        scriptWithMethodToInvoke = null;
        rewardItems = items;
        CreateItemIcons();
        // Reads items[0], so this overload needs a non-empty array; the icons are built before
        // this lookup.
        ShopItemInfo itemInfo = ShopData.instance.GetItemInfo(items[0]);
        _descriptions[0].setText(string.Empty);
        _descriptions[1].setText(StringTable.instance.GetItem( itemInfo._displayNameID));
        GUIEventHandler.instance.BeginPopup(this);
        Invoke("hideShiny", 0.05f);
    }

	void showShiny()
	{
		foreach(GameObject s in _shiny)
		{
			CommonAction.Show(s,true);
		}
	}

	void hideShiny()
	{
		foreach(GameObject s in _shiny)
		{
			CommonAction.Show(s,false);
		}
	}	

    private void Close()
    {
        GUIEventHandler.instance.EndPopup();
        if (null != scriptWithMethodToInvoke
            && 0 < methodToInvoke.Length)
        {
            // The callback fields are not cleared here, so each Close after a callback Begin
            // invokes it.
            scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
        }
    }

    void OnDestroy()
    {
        // Clearing the static lets the getter build a new popup after this one is destroyed.
        _instance = null;
    }
}
