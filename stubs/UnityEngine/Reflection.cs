// Stand-in for the Unity engine (UnityEngine): calls by method name (messages, Invoke, coroutines by name) and the
// copying behind Instantiate, both by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Finds and calls a behaviour's method by name, whatever its access, as Unity's messages do.</summary>
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static Dictionary<KeyValuePair<Type, string>, MethodInfo>[] _cache =
			{ new Dictionary<KeyValuePair<Type, string>, MethodInfo>(), new Dictionary<KeyValuePair<Type, string>, MethodInfo>() };

		/// <summary>The most derived method of that name taking argCount parameters (or, failing that, the
		/// other count of 0 or 1), searched from the behaviour's class up to MonoBehaviour.</summary>
		static MethodInfo Find(Type type, string name, int argCount)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo found;
			if (_cache[argCount].TryGetValue(key, out found))
				return found;
			found = Search(type, name, argCount);
			if (null == found)
				found = Search(type, name, 1 - argCount);
			_cache[argCount][key] = found;
			return found;
		}

		static MethodInfo Search(Type type, string name, int argCount)
		{
			for (Type t = type; null != t && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
						return m;
			return null;
		}

		static object Run(MonoBehaviour mb, MethodInfo m, object arg)
		{
			object[] args = 0 == m.GetParameters().Length ? null : new object[] { arg };
			try
			{
				return m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.LogError("Failed to call function " + m.Name + " of class " + mb.GetType().Name + ": " + e.Message);
			}
			return null;
		}

		/// <summary>Calls the method if the behaviour has it; returns what it returned (null otherwise).</summary>
		internal static object Call(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = Find(mb.GetType(), name, null == arg ? 0 : 1);
			return null == m ? null : Run(mb, m, arg);
		}

		/// <summary>Calls a parameterless method by name (Invoke); false if there is none.</summary>
		internal static bool Invoke(MonoBehaviour mb, string name)
		{
			MethodInfo m = Search(mb.GetType(), name, 0);
			if (null == m)
				return false;
			Run(mb, m, null);
			return true;
		}

		/// <summary>SendMessage on one object: every behaviour that has the method; false if none had it.</summary>
		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (null == (object)mb || mb._destroyed)
					continue;
				MethodInfo m = Find(mb.GetType(), name, null == arg ? 0 : 1);
				if (null == m)
					continue;
				received = true;
				Run(mb, m, arg);
			}
			return received;
		}
	}

	/// <summary>Instantiate: copies a GameObject hierarchy. Each component gets the fields Unity would serialize
	/// (public or [SerializeField], not [NonSerialized], of serializable types) copied deep; references to objects
	/// inside the copied hierarchy point at their copies, others stay as they were.</summary>
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (null != (object)comp)
				go = comp._gameObject;
			if (null == (object)go)
				return CloneAsset(original);

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Scene._loading++;
			try
			{
				copy = CopyTree(go, null, map);
				copy.name = go.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> p in map)
					if (p.Key is Component && !(p.Key is Transform))
						CopyFields(p.Key, p.Value, map);
			}
			finally
			{
				Scene._loading--;
			}
			if (0 == Scene._loading)
				WakeTree(copy);
			return null == (object)comp ? copy : map[comp];
		}

		/// <summary>Other objects: a Material is copied with its own colours, anything else member-wise.</summary>
		static Object CloneAsset(Object original)
		{
			if (original is Material)
			{
				Material m = new Material((Material)original);
				m.name = original.name + "(Clone)";
				return m;
			}
			Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name);
			dst._active = src._active;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			Transform st = src._transform, dt = dst._transform;
			map[st] = dt;
			dt._parent = parent;
			if (null != (object)parent)
				parent._children.Add(dt);
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			foreach (Component c in src._components)
			{
				if (c is Transform || c._destroyed)
					continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc._gameObject = dst;
				dst._components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in st._children)
				if (!child._destroyed)
					CopyTree(child._gameObject, dt, map);
			return dst;
		}

		static void WakeTree(GameObject go)
		{
			Scene.Activated(go);
			foreach (Transform child in go._transform._children.ToArray())
				WakeTree(child._gameObject);
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false) || f.DeclaringType.Assembly == typeof(Object).Assembly && f.DeclaringType.Namespace == "UnityEngine";
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); null != t && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (!Serialized(f) || IsEngineState(f))
						continue;
					object v = f.GetValue(src);
					bool ok;
					object nv = CopyValue(v, f.FieldType, map, 0, out ok);
					if (ok)
						f.SetValue(dst, nv);
				}
			}
		}

		/// <summary>The engine's own bookkeeping in Object/Component/MonoBehaviour is never copied.</summary>
		static bool IsEngineState(FieldInfo f)
		{
			Type d = f.DeclaringType;
			return d == typeof(Component) || d == typeof(MonoBehaviour) || d == typeof(Object);
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object))
				return false;
			if (t.IsValueType)
				return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType;
		}

		/// <summary>The copy of one field value; ok is false when Unity would not serialize it (left as is).</summary>
		static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth, out bool ok)
		{
			ok = Serializable(declared) && depth < 8;
			if (!ok || null == v)
				return v;
			Object o = v as Object;
			if (null != (object)o)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string)
				return v;
			bool ok2;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					na.SetValue(CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1, out ok2), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)v;
				IList nl = (IList)Activator.CreateInstance(t);
				Type et = t.GetGenericArguments()[0];
				foreach (object e in list)
					nl.Add(CopyValue(e, et, map, depth + 1, out ok2));
				return nl;
			}
			if (t.IsValueType && t.Namespace == "UnityEngine")
				return v;
			object n = t.IsValueType ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; null != bt && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
			{
				foreach (FieldInfo f in bt.GetFields(Flags))
				{
					if (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						continue;
					object fv = CopyValue(f.GetValue(v), f.FieldType, map, depth + 1, out ok2);
					if (ok2)
						f.SetValue(n, fv);
				}
			}
			return n;
		}
	}
}
