// Stand-in for the Unity engine (UnityEngine): the base Object with Unity's "destroyed equals null" comparison,
// Instantiate (clones a hierarchy), Destroy (at the end of the frame) and the scene-wide finds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		string _name = "";

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return _name; }
		internal virtual void SetName(string value) { _name = value; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsDead(Object o) { return ReferenceEquals(o, null) || o._destroyed; }

		public static implicit operator bool(Object exists) { return !IsDead(exists); }

		public static bool operator ==(Object x, Object y)
		{
			if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
				return IsDead(x) && IsDead(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (null == o && _destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Clones a GameObject (or the GameObject of a Component) with its whole hierarchy; see Cloner.</summary>
		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original);
		}

		/// <summary>Destroys the object at the end of the frame (a GameObject with its children).</summary>
		public static void Destroy(Object obj)
		{
			if (!IsDead(obj))
				Scene.ScheduleDestroy(obj);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		/// <summary>The object (a GameObject or the GameObject of a Component) survives scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (null == (object)go && target is Component)
				go = ((Component)target).gameObject;
			if (null != (object)go)
				go.transform.root.gameObject._dontDestroyOnLoad = true;
		}

		/// <summary>The first component of that type on an active object of the scene, or null.</summary>
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>Every component of that type on the active objects of the scene; the array's type is type[].</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Scene.Live())
			{
				if (type == typeof(GameObject) || type == typeof(Object))
				{
					if (go.active)
						found.Add(go);
					continue;
				}
				if (!go.active)
					continue;
				foreach (Component c in go._components)
					if (type.IsInstanceOfType(c) && !c._destroyed)
						found.Add(c);
			}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
				result[i] = found[i];
			return result;
		}
	}
}
