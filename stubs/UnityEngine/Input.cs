// Stand-in for the Unity engine (UnityEngine): Input, fed by the start (host) through PressButton/PressKey/Click.
// A desktop: no touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		/// <summary>A press fed by the host: down in frame downFrame, held until released in frame upFrame (by default
		/// the frame after).</summary>
		class Press
		{
			public int downFrame;
			public int upFrame;
			public float axis;
		}

		static Dictionary<string, Press> _buttons = new Dictionary<string, Press>();
		static Dictionary<KeyCode, Press> _keys = new Dictionary<KeyCode, Press>();
		static Press _mouse;
		static readonly Touch[] _noTouches = new Touch[0];

		/// <summary>Host: the button goes down (GetButtonDown; GetAxis = axis while it is held) during the next frame,
		/// is held for that many seconds of game time, and goes up (GetButtonUp; GetAxis still axis) during the frame
		/// after them (the frame after the next for 0 seconds).</summary>
		public static void PressButton(string name, float axis, float seconds)
		{
			Press p = NewPress(seconds);
			p.axis = axis;
			_buttons[name] = p;
		}

		/// <summary>Host: the key goes down during the next frame and up during the frame after.</summary>
		public static void PressKey(KeyCode key)
		{
			_keys[key] = NewPress(0f);
		}

		/// <summary>Host: mouse button 0 goes down (at screenPos: no caller reads the position) during the next
		/// frame and up the frame after.</summary>
		public static void Click(Vector3 screenPos)
		{
			_mouse = NewPress(0f);
		}

		static Press NewPress(float seconds)
		{
			Press p = new Press();
			p.downFrame = Time._frameCount;
			p.upFrame = p.downFrame + Mathf.Max(1, Mathf.RoundToInt(seconds / Time.Step));
			return p;
		}

		internal static void Clear()
		{
			_buttons.Clear();
			_keys.Clear();
			_mouse = null;
		}

		/// <summary>Drops the presses whose release frame is over.</summary>
		internal static void EndFrame()
		{
			int next = Time._frameCount;
			foreach (string k in new List<string>(_buttons.Keys))
				if (_buttons[k].upFrame < next)
					_buttons.Remove(k);
			foreach (KeyCode k in new List<KeyCode>(_keys.Keys))
				if (_keys[k].upFrame < next)
					_keys.Remove(k);
			if (null != _mouse && _mouse.upFrame < next)
				_mouse = null;
		}

		static bool Down(Press p) { return null != p && p.downFrame == Time._frameCount; }
		static bool Up(Press p) { return null != p && p.upFrame == Time._frameCount; }

		static Press Button(string name)
		{
			Press p;
			_buttons.TryGetValue(name, out p);
			return p;
		}

		static Press Key(KeyCode key)
		{
			Press p;
			_keys.TryGetValue(key, out p);
			return p;
		}

		public static bool GetButtonDown(string buttonName) { return Down(Button(buttonName)); }
		public static bool GetButtonUp(string buttonName) { return Up(Button(buttonName)); }

		public static float GetAxis(string axisName)
		{
			Press p = Button(axisName);
			return null != p ? p.axis : 0f;
		}

		public static bool GetKeyDown(KeyCode key) { return Down(Key(key)); }

		public static bool GetMouseButtonDown(int button) { return 0 == button && Down(_mouse); }

		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return _noTouches; } }
		public static bool multiTouchEnabled { get; set; }

		/// <summary>Forgets every press (buttons, keys, mouse).</summary>
		public static void ResetInputAxes()
		{
			_buttons.Clear();
			_keys.Clear();
			_mouse = null;
		}
	}

	public struct Touch
	{
		public int fingerId { get; private set; }
		public Vector2 position { get; private set; }
		public TouchPhase phase { get; private set; }
	}

	public enum TouchPhase
	{
		Began = 0,
		Ended = 3,
	}

	public enum KeyCode
	{
		Escape = 27,
		Menu = 319,
	}
}
