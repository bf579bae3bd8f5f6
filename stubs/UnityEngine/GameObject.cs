// Stand-in for the Unity engine (UnityEngine): GameObject with its components, active state (Unity 3: each object
// has its own active flag; SetActiveRecursively sets it on the whole hierarchy), tags, layers and name lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal Transform _transform;
		internal bool _active = true;
		internal bool _dontDestroyOnLoad;
		internal bool _asset;
		string _tag = "Untagged";
		int _layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			Scene.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// This stub accepts any string as a tag. Unity throws when the tag set is not defined in
		/// its tag manager.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }
		public int layer { get { return _layer; } set { _layer = value; } }

		/// <summary>Unity 3 meaning: this object's own active flag.</summary>
		public bool active
		{
			get { return _active; }
			set { SetActive(value); }
		}

		/// <summary>Active and every parent active.</summary>
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = _transform; null != (object)t; t = t._parent)
					if (!t._gameObject._active)
						return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (_active == value)
				return;
			_active = value;
			if (value)
				Scene.Activated(this);
			else
				Scene.Deactivated(this);
		}

		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (Transform child in _transform._children.ToArray())
				child._gameObject.SetActiveRecursively(state);
		}

		// components

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c._gameObject = this;
			_components.Add(c);
			Scene.Added(c);
			return c;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in _components)
				if (type.IsInstanceOfType(c) && !c._destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in _components)
				if (c is T && !c._destroyed)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type) { return FindComponent(type); }

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in _components)
				if (c is T && !c._destroyed)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		public Component[] GetComponents(Type type)
		{
			return (Component[])Scene.ToArray(Collect(type, false, true), type);
		}

		/// <summary>Components of type on this object and its children, depth first (active objects unless includeInactive).</summary>
		internal List<Component> Collect(Type type, bool includeInactive, bool selfOnly)
		{
			List<Component> list = new List<Component>();
			CollectInto(list, type, includeInactive, selfOnly);
			return list;
		}

		void CollectInto(List<Component> list, Type type, bool includeInactive, bool selfOnly)
		{
			if (_destroyed)
				return;
			if (selfOnly || includeInactive || _active)
			{
				foreach (Component c in _components)
					if (type.IsInstanceOfType(c) && !c._destroyed)
						list.Add(c);
			}
			if (selfOnly)
				return;
			foreach (Transform child in _transform._children)
				child._gameObject.CollectInto(list, type, includeInactive, false);
		}

		public T GetComponentInChildren<T>()
		{
			List<Component> list = Collect(typeof(T), false, false);
			return list.Count > 0 ? (T)(object)list[0] : default(T);
		}

		public Component GetComponentInChildren(Type t)
		{
			List<Component> list = Collect(t, false, false);
			return list.Count > 0 ? list[0] : null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> list = Collect(typeof(T), includeInactive, false);
			T[] result = new T[list.Count];
			for (int i = 0; i < list.Count; i++)
				result[i] = (T)(object)list[i];
			return result;
		}

		public Component[] GetComponentsInChildren(Type t)
		{
			return (Component[])Scene.ToArray(Collect(t, false, false), t);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform p = _transform; null != (object)p; p = p._parent)
			{
				if (!p._gameObject._active)
					continue;
				T c = p._gameObject.GetComponent<T>();
				if (null != (object)c)
					return c;
			}
			return default(T);
		}

		// messages

		public void SendMessage(string methodName)
		{
			Send(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Send(methodName, null, options);
		}

		/// <summary>Calls the method on every behaviour of this object that has it.</summary>
		void Send(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		/// <summary>Calls the method on every component of this object and its active children.</summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Broadcast(string methodName, object parameter)
		{
			if (!_active || _destroyed)
				return false;
			bool received = Messages.Send(this, methodName, parameter);
			foreach (Transform child in _transform._children.ToArray())
				received |= child._gameObject.Broadcast(methodName, parameter);
			return received;
		}

		// finds

		/// <summary>An active object by name, or by path ("A/B", "/Root/A/B").</summary>
		public static GameObject Find(string name)
		{
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in Scene.Live())
					if (go._active && go.name == name)
						return go;
				return null;
			}
			bool fromRoot = name.StartsWith("/");
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			foreach (GameObject go in Scene.Live())
			{
				if (go.name != first || (fromRoot && null != (object)go._transform._parent))
					continue;
				Transform t = null == rest ? go._transform : go._transform.Find(rest);
				if (null != (object)t && t._gameObject._active)
					return t._gameObject;
			}
			return null;
		}

		/// <summary>Every active object with that tag.</summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Scene.Live())
				if (go._active && go._tag == tag)
					list.Add(go);
			return list.ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public static class LayerMask
	{
		static Dictionary<string, int> _layers;

		/// <summary>Unity's built-in layers; any other name gets the next user layer (8 up) the first time it is asked for.</summary>
		public static int NameToLayer(string layerName)
		{
			if (null == _layers)
				_layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
			int layer;
			if (!_layers.TryGetValue(layerName, out layer))
			{
				// An unknown name gets the next user layer here: the first gets 8 + 5 - 5 = 8 and
				// the next 9. Unity instead returns -1 for a layer name that is not defined; this
				// stub returns -1 only past 31.
				layer = 8 + _layers.Count - 5;
				if (layer > 31)
					return -1;
				_layers[layerName] = layer;
			}
			return layer;
		}
	}
}
