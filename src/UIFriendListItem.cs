/*
 * Base for friend list rows. It looks up the icon, name and background under Layout each time it
 * is enabled, and lets subclasses set a profile and a background prefab. Lookup errors are
 * swallowed, leaving the fields unset.
 */
using System;
using UnityEngine;

public class UIFriendListItem : UIListItem
{
	protected PHUserData _userProfile;
	protected Material _icon;
	protected SpriteTextHelper  _name;
	protected GameObject _background;
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		
		try{
			_icon = transform.FindChild("Layout/Icon").renderer.material;
			_name = transform.FindChild("Layout/Name").GetComponent<SpriteTextHelper>();
			_background = transform.FindChild("Layout/Background").gameObject;
		} catch(Exception){}
	}
	
	protected virtual void setBackground(GameObject texture)
	{
		// A background is attached only when none exists, so repeated calls keep the first one.
		if(_background.transform.GetChildCount() < 1)
		{
			CommonAction.CreateGameObjectAndAttach(texture, _background);
		}
	}
	
	protected virtual void setProfile(PHUserData _profile)
	{
		_userProfile = _profile;
		_icon.mainTexture = _userProfile.thumbnail;
		_name.setText(_userProfile._displayName);
	}
	
	/// <summary>
	/// Empty hook for subclasses to handle a press.
	/// </summary>
	protected virtual void OnButtonDown(){}
	
}
