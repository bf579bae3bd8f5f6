/*
 * Skill unlock popup: Begin stores the skill and a callback, fills the labels and opens the popup,
 * and Close only invokes the callback by name.
 */
using UnityEngine;
 
public class UIPopupSkillUnlocked : UIPanel 
{
	public PackedSprite _icon;
	public SpriteText _name;
	public SpriteText _type;
	public SpriteText _desc;
    protected MonoBehaviour scriptWithMethodToInvoke;
    protected string methodToInvoke;
	protected SkillAttribute skill;
	
	public void Begin(SkillAttribute s)
	{
        // Without a caller, the callback is GUIEventHandler's EndPopup, so Close then ends the
        // popup.
        Begin(s, GUIEventHandler.instance, "EndPopup");
	}

    public void Begin(SkillAttribute s, MonoBehaviour script, string method)
    {
        skill = s;
        scriptWithMethodToInvoke = script;
        methodToInvoke = method;
        Refresh();
        GUIEventHandler.instance.BeginPopup(this);
    }
	
	public void Refresh()
	{
		if (null != _name)
		{
			_name.Text = skill.displayName;
		}
		
		if (null != _icon)
		{
			// The skill's name is used as the icon animation name.
			_icon.PlayAnim(skill.name);
		}
		
		if (null != _type)
		{
			_type.Text = string.Format("({0})" , skill.type.ToString());
		}
		
		if (null != _desc)
		{
			_desc.Text = GameEventHandler.GetSkillEffectString(skill);
		}
	}
	
	public void Close()
	{
        if (null != scriptWithMethodToInvoke
            && 0 < methodToInvoke.Length)
        {
            scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
        }
	}
}
