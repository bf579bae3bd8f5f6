// Stand-in for the Unity engine (UnityEngine): the driver the start (host) and the tests use to run frames,
// plus the scene bookkeeping behind it (object list, life-cycle messages, destroys, scene loads), Time and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Drives the stand-in: not Unity API. The host builds scenes in code and runs frames.</summary>
	public static class Engine
	{
		/// <summary>Folder: PlayerPrefs persist to dataPath/PlayerPrefs.txt; also Application.persistentDataPath.</summary>
		public static string dataPath = ".";

		/// <summary>Folder the Resources stand-in serves (Resources.Load("A/b") reads A/b.* there).</summary>
		public static string resourcesPath = "Resources";

		/// <summary>Builds the named scene in code; called at the frame after Application.LoadLevel(name).</summary>
		public static Action<string> sceneBuilder;

		/// <summary>Set by Application.Quit().</summary>
		public static bool quitRequested;

		/// <summary>A fresh start: drops every object (no messages), registered resource, invoke, coroutine,
		/// animation event, pending load and input, resets Time, and makes PlayerPrefs read their file again.</summary>
		public static void Reset()
		{
			Scene.Clear();
			Runner.Clear();
			Animation.Clear();
			Input.Clear();
			Time.Clear();
			Resources._registered.Clear();
			PlayerPrefs._prefs = null;
			quitRequested = false;
		}

		/// <summary>One frame in Unity's order: pending scene load, Start, FixedUpdate, Update, invokes and
		/// coroutines, animation events, LateUpdate, OnGUI, end-of-frame destroys; then Time advances and one-frame input clears.</summary>
		public static void Frame()
		{
			Scene._inFrame = true;
			WWW.FinishPending();
			Scene.LoadPending();
			Scene.Starts();
			Scene.FixedUpdates();
			Scene.Broadcast("Update", true);
			Runner.Step();
			Animation.Step();
			Scene.Broadcast("LateUpdate", true);
			Scene.Broadcast("OnGUI", true);
			Scene.EndOfFrameDestroys();
			Scene._inFrame = false;
			Time.Advance();
			Input.EndFrame();
		}

		/// <summary>Frame() until that much unscaled game time has passed.</summary>
		public static void Run(float seconds)
		{
			float end = Time._unscaled + seconds;
			while (Time._unscaled < end - 1e-4f)
				Frame();
		}

		/// <summary>Every live object of the scene (registered resources are not in the scene).</summary>
		public static IEnumerable<GameObject> AllObjects()
		{
			return Scene.Live();
		}

		/// <summary>Objects made inside build (as when a scene loads) get Awake/OnEnable only after build returns,
		/// so their fields can be set first. sceneBuilder runs inside such a scope.</summary>
		internal static void Load(Action build)
		{
			Scene._loading++;
			try
			{
				build();
			}
			finally
			{
				Scene._loading--;
			}
			if (0 == Scene._loading)
				Scene.WakeAll();
		}

		/// <summary>Serves obj (a prefab GameObject, Texture2D, TextAsset ...) at Resources.Load(path). A GameObject
		/// becomes an asset: out of the scene, never awoken or updated; Instantiate makes live copies of it.</summary>
		public static void RegisterResource(string path, Object obj)
		{
			GameObject go = obj as GameObject;
			if (null != (object)go)
				Scene.MarkAsset(go);
			if (null != (object)obj && obj.name.Length == 0)
				obj.name = path.Substring(path.LastIndexOf('/') + 1);
			Resources._registered[path] = obj;
		}
	}

	/// <summary>The objects of the running scene and their life cycle.</summary>
	internal static class Scene
	{
		static List<GameObject> _objects = new List<GameObject>();
		static List<Object> _destroyQueue = new List<Object>();
		internal static int _loading;
		internal static bool _inFrame;
		internal static string _pendingLoad;
		internal static AsyncOperation _pendingOp;
		static float _fixedTime;

		internal static void Register(GameObject go) { _objects.Add(go); }

		internal static void Clear()
		{
			foreach (GameObject go in _objects)
			{
				go._destroyed = true;
				foreach (Component c in go._components)
					c._destroyed = true;
			}
			_objects.Clear();
			_destroyQueue.Clear();
			_loading = 0;
			_inFrame = false;
			_pendingLoad = null;
			_pendingOp = null;
			_fixedTime = 0;
		}

		static bool Running(GameObject go) { return go._active && !go._asset && !go._destroyed && 0 == _loading; }

		internal static List<GameObject> Live()
		{
			List<GameObject> list = new List<GameObject>(_objects.Count);
			foreach (GameObject go in _objects)
				if (!go._destroyed && !go._asset)
					list.Add(go);
			return list;
		}

		internal static void MarkAsset(GameObject go)
		{
			go._asset = true;
			foreach (Transform child in go._transform._children)
				MarkAsset(child._gameObject);
		}

		/// <summary>Awake, then OnEnable if enabled.</summary>
		static void Wake(MonoBehaviour mb)
		{
			if (!mb._awoken)
			{
				mb._awoken = true;
				Messages.Call(mb, "Awake", null);
			}
			if (mb.enabled && !mb._onEnableCalled && !mb._destroyed && Running(mb._gameObject))
			{
				mb._onEnableCalled = true;
				Messages.Call(mb, "OnEnable", null);
			}
		}

		internal static void WakeAll()
		{
			foreach (GameObject go in Live())
				if (Running(go))
					Activated(go);
		}

		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (null != (object)mb && Running(c._gameObject))
				Wake(mb);
		}

		internal static void Activated(GameObject go)
		{
			if (!Running(go))
				return;
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (null != (object)mb && !mb._destroyed && go._active)
					Wake(mb);
				else if (c is Animation && !c._destroyed)
					((Animation)c).Activated();
			}
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (null == (object)mb)
					continue;
				Runner.StopCoroutines(mb);
				if (mb._onEnableCalled)
				{
					mb._onEnableCalled = false;
					Messages.Call(mb, "OnDisable", null);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (null == (object)mb || !mb._awoken || !Running(mb._gameObject))
				return;
			if (mb.enabled && !mb._onEnableCalled)
			{
				mb._onEnableCalled = true;
				Messages.Call(mb, "OnEnable", null);
			}
			else if (!mb.enabled && mb._onEnableCalled)
			{
				mb._onEnableCalled = false;
				Messages.Call(mb, "OnDisable", null);
			}
		}

		/// <summary>The MonoBehaviours of the live, active objects, in object order.</summary>
		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in _objects.ToArray())
			{
				if (!go._active || go._destroyed || go._asset)
					continue;
				foreach (Component c in go._components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (null != (object)mb && !mb._destroyed)
						list.Add(mb);
				}
			}
			return list;
		}

		static bool Ready(MonoBehaviour mb) { return !mb._destroyed && mb.enabled && mb._awoken && mb._gameObject._active && !mb._gameObject._destroyed; }

		internal static void Starts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (mb._started || !Ready(mb))
						continue;
					mb._started = true;
					again = true;
					System.Collections.IEnumerator routine = Messages.Call(mb, "Start", null) as System.Collections.IEnumerator;
					if (null != routine)
						Runner.StartCoroutine(mb, routine);
				}
			}
		}

		internal static void Broadcast(string message, bool startedOnly)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Ready(mb) && (mb._started || !startedOnly))
					Messages.Call(mb, message, null);
		}

		/// <summary>FixedUpdate once per fixed step of scaled time that this frame covers.</summary>
		internal static void FixedUpdates()
		{
			_fixedTime += Time.deltaTime;
			Time._inFixedStep = true;
			try
			{
				while (_fixedTime >= Time.fixedDeltaTime - 1e-5f && Time.fixedDeltaTime > 0)
				{
					_fixedTime -= Time.fixedDeltaTime;
					Broadcast("FixedUpdate", true);
				}
			}
			finally
			{
				Time._inFixedStep = false;
			}
		}

		// destroying

		internal static void ScheduleDestroy(Object obj)
		{
			_destroyQueue.Add(obj);
		}

		/// <summary>The objects Destroy was called on this frame (and those that their OnDestroy destroys).</summary>
		internal static void EndOfFrameDestroys()
		{
			while (_destroyQueue.Count > 0)
			{
				Object obj = _destroyQueue[0];
				_destroyQueue.RemoveAt(0);
				if (!obj._destroyed)
					DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (null != (object)go)
			{
				if (go._asset)
				{
					Debug.LogError("Destroying assets is not permitted to avoid data loss.");
					return;
				}
				DestroyTree(go);
				Transform t = go._transform;
				if (null != (object)t._parent)
					t._parent._children.Remove(t);
				return;
			}
			Component c = obj as Component;
			if (null != (object)c)
			{
				if (c is Transform)
				{
					Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
					return;
				}
				Retire(c);
				c._gameObject._components.Remove(c);
				return;
			}
			obj._destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (null != (object)mb && mb._onEnableCalled)
				{
					mb._onEnableCalled = false;
					Messages.Call(mb, "OnDisable", null);
				}
			}
			foreach (Transform child in go._transform._children.ToArray())
				DestroyTree(child._gameObject);
			foreach (Component c in go._components.ToArray())
				Retire(c);
			go._destroyed = true;
			_objects.Remove(go);
		}

		/// <summary>OnDisable/OnDestroy as due, then the component is dead.</summary>
		static void Retire(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (null != (object)mb)
			{
				Runner.Forget(mb);
				if (mb._onEnableCalled)
				{
					mb._onEnableCalled = false;
					Messages.Call(mb, "OnDisable", null);
				}
				if (mb._awoken)
					Messages.Call(mb, "OnDestroy", null);
			}
			c._destroyed = true;
		}

		// scene loading

		internal static void RequestLoad(string name, AsyncOperation op)
		{
			_pendingLoad = name;
			_pendingOp = op;
		}

		internal static void LoadPending()
		{
			if (null == _pendingLoad)
				return;
			string name = _pendingLoad;
			AsyncOperation op = _pendingOp;
			_pendingLoad = null;
			_pendingOp = null;
			foreach (GameObject go in Live())
				if (!go._destroyed && null == (object)go._transform._parent && !go._dontDestroyOnLoad)
					DestroyNow(go);
			if (null != Engine.sceneBuilder)
				Engine.Load(delegate { Engine.sceneBuilder(name); });
			else
				Debug.LogError("Level '" + name + "' couldn't be loaded: no scene builder.");
			if (null != op)
				op._isDone = true;
		}

		// arrays of a requested element type

		internal static Array ToArray(List<Component> list, Type elementType)
		{
			Array a = Array.CreateInstance(elementType, list.Count);
			for (int i = 0; i < list.Count; i++)
				a.SetValue(list[i], i);
			return a;
		}
	}

	/// <summary>Game time: a fixed step per frame, scaled by timeScale.</summary>
	public static class Time
	{
		internal const float Step = 1f / 30f;
		internal static float _time;
		internal static float _unscaled;
		internal static int _frameCount;
		internal static bool _inFixedStep;
		static float _timeScale = 1f;
		static float _fixedDeltaTime = 0.02f;

		internal static void Clear()
		{
			_time = 0;
			_unscaled = 0;
			_frameCount = 0;
			_timeScale = 1f;
			_fixedDeltaTime = 0.02f;
		}

		internal static void Advance()
		{
			_time += Step * _timeScale;
			_unscaled += Step;
			_frameCount++;
		}

		/// <summary>Scaled seconds since the start, constant during a frame.</summary>
		public static float time { get { return _time; } }

		/// <summary>Scaled length of this frame (the fixed step inside FixedUpdate).</summary>
		public static float deltaTime { get { return _inFixedStep ? _fixedDeltaTime : Step * _timeScale; } }

		public static float timeScale { get { return _timeScale; } set { _timeScale = value; } }
		public static float fixedDeltaTime { get { return _fixedDeltaTime; } set { _fixedDeltaTime = value; } }

		/// <summary>Unscaled game seconds since the start (frames times the step; not wall-clock).</summary>
		public static float realtimeSinceStartup { get { return _unscaled; } }

		public static int renderedFrameCount { get { return _frameCount; } }
	}

	/// <summary>The log: every message goes to standard output.</summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
	}
}
