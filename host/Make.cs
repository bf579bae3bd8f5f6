// The start: helpers the scene builders use to make in code what the editor's scenes and prefabs held.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Makes objects, components and EZGUI controls, and sets inspector values (public or not) by name.
/// </summary>
public static class Make
{
	/// <summary>A new object under parent (null: at the root).</summary>
	public static GameObject Obj(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (null != parent)
			go.transform.parent = parent;
		return go;
	}

	/// <summary>A new object under parent carrying a T.</summary>
	public static T Comp<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>Sets an inspector value by field name, walking up the base classes (private fields too).</summary>
	public static void Set(object target, string field, object value)
	{
		FieldInfo fi = Field(target.GetType(), field);
		if (null == fi)
			throw new MissingFieldException(target.GetType().Name, field);
		fi.SetValue(target, value);
	}

	public static object Get(object target, string field)
	{
		FieldInfo fi = Field(target.GetType(), field);
		if (null == fi)
			throw new MissingFieldException(target.GetType().Name, field);
		return fi.GetValue(target);
	}

	static FieldInfo Field(Type t, string field)
	{
		for (; null != t; t = t.BaseType)
		{
			FieldInfo fi = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (null != fi)
				return fi;
		}
		return null;
	}

	/// <summary>A text label showing text.</summary>
	public static SpriteText Text(Transform parent, string name, string text)
	{
		SpriteText st = Comp<SpriteText>(name, parent);
		st.Text = text;
		return st;
	}

	/// <summary>A button (or a src subclass of one) whose tap invokes method on target.</summary>
	public static T Button<T>(Transform parent, string name, MonoBehaviour target, string method) where T : UIButton
	{
		T b = Comp<T>(name, parent);
		b.scriptWithMethodToInvoke = target;
		b.methodToInvoke = null == method ? "" : method;
		return b;
	}

	public static UIButton Button(Transform parent, string name, MonoBehaviour target, string method)
	{
		return Button<UIButton>(parent, name, target, method);
	}

	/// <summary>A panel of type T under the panel manager, inactive until brought in.</summary>
	public static T Panel<T>(Transform manager, string name) where T : UIPanelBase
	{
		T p = Comp<T>(name, manager);
		p.gameObject.SetActive(false);
		return p;
	}

	/// <summary>Gives go's Animation (made if it has none) a clip of that name and length; endEvent, unless null,
	/// is the method the clip calls on the object at its end.</summary>
	public static AnimationClip Clip(GameObject go, string name, float length, string endEvent)
	{
		Animation anim = go.GetComponent<Animation>();
		if (null == anim)
			anim = go.AddComponent<Animation>();
		AnimationClip clip = new AnimationClip(name, length);
		if (null != endEvent)
		{
			AnimationEvent e = new AnimationEvent();
			e.functionName = endEvent;
			e.time = length;
			clip.AddEvent(e);
		}
		anim.AddClip(clip, name);
		return clip;
	}

	/// <summary>Makes go an asset (a prefab: out of the scene) served at Resources.Load(path).</summary>
	public static GameObject Prefab(string path, GameObject go)
	{
		Engine.RegisterResource(path, go);
		return go;
	}
}
