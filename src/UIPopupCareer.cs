/*
 * Shows the league career popup: prize money, a message naming a league, and a centred row of
 * reward item icons. OnEnable sets the dirty flag, and the next Update calls Refresh. Refresh
 * picks the league from leagueID when it is set and known, and otherwise uses the league manager's
 * current league. It then fills the texts and builds the icons. OnDisable destroys those icons, so
 * each showing rebuilds them. OnYes, OnNo and OnClose all end the popup; only OnYes then switches
 * the game to league mode.
 */
using UnityEngine;

public class UIPopupCareer : UIPanel
{
	void OnEnable()
	{
		dirty = true;
	}

	void OnDisable()
	{
		RemoveItemIcons();
	}

	void Update()
	{
		if(dirty)
		{
			Refresh();
			dirty = false;
		}
	}

	private LeagueInfo GetLeagueInfo()
	{
		LeagueInfo	info	= null;
		// A null or empty id, or one that Constants does not know, falls back to the current
		// league.
		if (_LeagueID != null && 0 < _LeagueID.Length)
		{
			info	= Constants.instance.GetLeagueInfo(_LeagueID);
		}
		if(info == null)
		{
			info	= GameManager.leagueManager.leagueInfo;
		}
		return info;
	}

	public void Refresh()
	{
		LeagueInfo	info	= GetLeagueInfo();

		if (null != _LeagueMark)
		{
			// The league mark animation index is the league's id.
			_LeagueMark.PlayAnim(info.id);
		}

		string desc = string.Empty;

		desc = StringTable.instance.GetItem(StringTable.StringId.WorldSeries_PrizeDesc);
		SetPrizeDescText(string.Format(desc, GameManager.leagueManager.prizeMoney));

		desc = StringTable.instance.GetItem(StringTable.StringId.WorldSeries_Continue);
		SetDescText(string.Format(desc, info.displayName));

		CreateItemIcons(GameManager.leagueManager.rewardItems);
	}

	private	void	SetDescText(string str)
	{
		foreach (SpriteText text in _DescTextMsg)
		{
			text.Text = str;
		}
	}

	private	void	SetPrizeDescText(string str)
	{
		foreach (SpriteText text in _DescTextPrize)
		{
			text.Text = str;
		}
	}

	private	void	CreateItemIcons(int[] prizeItems)
	{
		// A slot stays null when its item has no icon prefab, so index i still matches
		// prizeItems[i], and the layout below still reserves its space.
		_ItemIcons = new GameObject[prizeItems.Length];
		for (int i = 0; i < prizeItems.Length; ++i)
		{
			ShopItemInfo	info	= ShopData.instance.GetItemInfo(prizeItems[i]);
			GameObject		prefab	= info.GetIconPrefab();
			if (null == prefab)
			{
				continue;
			}

			_ItemIcons[i]	= CommonAction.CreateGameObjectAndAttach(prefab, this.gameObject);

			UIListItem	item	= _ItemIcons[i].GetComponent<UIListItem>();
			if (null != item)
			{
				item.controlIsEnabled	= false;
				item.selected			= true;
			}
		}

		// Icon width is read from the first icon only. If that icon is missing or has no
		// UIListItem, width stays 0 and every icon lands on the same offset.
		float	width	= 0f;
		if (0 < _ItemIcons.Length && null != _ItemIcons[0])
		{
			UIListItem	item	= _ItemIcons[0].GetComponent<UIListItem>();
			if (null != item)
			{
				width	= item.width;
			}
		}
		Vector3	offset		= _IconOffset;
		float	iconCount	= _ItemIcons.Length;
		float	blank		= width * 0.1f;
		// Example: 3 icons of width 100 give a gap of 10 and a totalWidth of 320. The first icon
		// then sits at offset.x - 110 and each next one 110 further, giving -110, 0 and 110 around
		// the offset.
		float	totalWidth	= iconCount * width + (iconCount - 1) * blank;

		offset.x	+= (-totalWidth + width) * 0.5f;
		foreach (GameObject icon in _ItemIcons)
		{
			if (null != icon)
			{
				icon.transform.localPosition	= offset;
			}
			offset.x	+= width + blank;
		}
	}

	private	void	RemoveItemIcons()
	{
		if (null != _ItemIcons)
		{
			for (int i = 0; i < _ItemIcons.Length; ++i)
			{
				CommonAction.SafeDestroy(_ItemIcons[i]);
				// Each slot is cleared after destroying its object, so the array holds no
				// destroyed references.
				_ItemIcons[i]	= null;
			}
		}
	}

	private	void	OnYes()
	{
		GUIEventHandler.instance.EndPopup();
		GameManager.instance.ChangeToLeagueMode();
	}

	private	void	OnNo()
	{
		GUIEventHandler.instance.EndPopup();
	}

	private	void	OnClose()
	{
		GUIEventHandler.instance.EndPopup();
	}

	public PackedSprite		_LeagueMark;
	public SpriteText[]		_DescTextPrize;
	public SpriteText[]		_DescTextMsg;
	public Vector3			_IconOffset;
	/// <summary>
	/// Set through leagueID before Refresh runs to show a specific league.
	/// </summary>
	protected string		_LeagueID;

	protected GameObject[]	_ItemIcons	= null;

	protected bool			dirty		= false;

	public	string	leagueID
	{
		get
		{
			return(_LeagueID);
		}
		set
		{
			_LeagueID = value;
		}
	}
}
