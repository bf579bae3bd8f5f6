/*
 * Popup announcing a daily event reward. Awake registers the latest instance as the static
 * Instance and looks up its text helpers and effect object by child path, so those children must
 * exist under those names. setRewardData fills the title, message and item info, shows or hides
 * the highlight effect, and replaces the icon under iconParent. Close runs the caller's callback
 * and stops the sound started for the highlight. Close does not end the popup itself;
 * BringInPrevPanel does that.
 */
using UnityEngine;

public class UIPopupDailyEventReward : UIPanel
{
	public delegate void CloseDelegate();

	public event CloseDelegate onClose = null;

	public static UIPopupDailyEventReward Instance
	{
		get
		{
			return _instance;
		}
	}

	private void Awake()
	{
		_instance = this;
		_rewardMessage = transform.FindChild("Reward_Text").GetComponent<SpriteTextHelper>();
		_rewardTitle = transform.FindChild("SP2_BG_Title/STH_Credit").GetComponent<SpriteTextHelper>();
		_blingEffect = transform.FindChild("ItemInformation/Icon_New").gameObject;
		_itemInfo = transform.FindChild("ItemInformation/info_text").GetComponent<SpriteTextHelper>();
	}

	public void setRewardData(CloseDelegate func, string rewardMessage, GameObject icon_prefab)
	{
		// The short overload uses the localized daily-event title, no item info, and the highlight
		// turned on.
		setRewardData(func, StringTable.instance.GetItem(StringTable.StringId.Menu_PopUp_DailyEvent_Reward_Title), string.Empty, rewardMessage, icon_prefab, true);
	}

	public void setRewardData(CloseDelegate func, string rewardTitle, string item_info, string rewardMessage, GameObject icon_prefab, bool bling_effect)
	{
		// The callback is replaced, not added to, so only the one from the latest call runs on
		// Close.
		onClose = func;
		_rewardTitle.setText(rewardTitle);
		_rewardMessage.setText(rewardMessage);
		_itemInfo.setText(item_info);

		if (bling_effect == false)
		{
			// The highlight is hidden by scaling it to zero rather than by deactivating it.
			_blingEffect.transform.localScale = Vector3.zero;
		}
		else
		{
			_blingEffect.transform.localScale = Vector3.one;
			SoundManager.instance.PlaySound("NewRecord");
		}


		// Any icon from an earlier call is destroyed first, so repeated calls leave a single icon.
		if (_itemIcon != null)
		{
			CommonAction.SafeDestroy(_itemIcon);
			_itemIcon = null;
		}

		_itemIcon = CommonAction.CreateGameObjectAndAttach(icon_prefab, iconParent);
		if (_itemIcon != null)
		{
			_itemIcon.transform.localPosition = new Vector3(0f, 0f, -5f);
		}
	}

	public void BringInPrevPanel()
	{
		GUIEventHandler.instance.EndPopup();
	}

	public void Close()
	{
		if (onClose != null)
		{
			onClose();
		}
		SoundManager.instance.StopSound("NewRecord");
	}

	protected UIPanelBase _prevPanel;
	protected static UIPopupDailyEventReward _instance;

	protected SpriteTextHelper _rewardMessage;
	protected SpriteTextHelper _rewardTitle;
	protected SpriteTextHelper _itemInfo;
	protected GameObject _blingEffect;
	protected GameObject _itemIcon;
	public Transform iconParent;
}
