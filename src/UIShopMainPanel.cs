/*
 * Places the player and the main camera at the Player_Menu and Camera_Menu markers under the shop
 * root each time the shop menu panel is enabled, looking each marker up once and caching it. In
 * Awake it collects the new-item badges. It refreshes them after a level-up purchase if the shop
 * data reports new items, and it forwards back to the event handler.
 */
using UnityEngine;

public class UIShopMainPanel : UIPanel
{
	public GameObject		_prefab;

	protected Transform _playerTM;
	protected Transform	playerTM
	{
		get
		{
			if ( null == _playerTM )
			{
				_playerTM = Constants.instance.ShopTM.FindChild( "Player_Menu" );
			}
			return _playerTM;
		}
	}

	protected Transform _cameraTM;
	protected Transform	cameraTM
	{
		get
		{
			if ( null == _cameraTM )
			{
				_cameraTM = Constants.instance.ShopTM.FindChild( "Camera_Menu" );
			}
			return _cameraTM;
		}
	}

	protected GameObject	_effect;
	
	//!< UIShopIcon중 성장(New)표시 나타내는 데이터를 가진 Icon들
	protected ShowHideNewIcon[] _iconNews;

	public void OnEnable()
	{
		Transform t = GameManager.instance.player.transform;
		t.position = playerTM.position;
		t.rotation = playerTM.rotation;

		t = Camera.mainCamera.transform;
		t.position = cameraTM.position;
		t.rotation = cameraTM.rotation;
	}

    /// <summary>
    /// Awake
    /// </summary>
	private void Awake()
	{
		_iconNews = GetComponentsInChildren<ShowHideNewIcon>();
	}
	
	//!< 레벨업(강화)이 성공했다!
	private void OnPurchaseLevelUpSuccess()
	{
		// With zero new items, the badges are left untouched.
		if ( 0 == ShopData.instance.numNewItems )
		{
			return;
		}

		foreach ( ShowHideNewIcon icon in _iconNews )
		{
			icon.Refresh();
		}
	}

    /// <summary>
    /// 뒤로가기 키를 눌렀다! 
    /// </summary>
	private void OnBack() { GUIEventHandler.instance.OnShopItemBack(); }
}
