// Stand-in for the Unity engine (UnityEngine): animation keeps state only: an Animation knows its clips and their
// lengths, and a played clip is playing for its length in game time (nothing moves); a clip's events are sent to
// the animated object when the clip reaches them, and the default clip plays when the object becomes active.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
	}

	/// <summary>At time seconds into its clip, functionName is sent to the animated object (SendMessage).</summary>
	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
	}

	/// <summary>A clip; its length in seconds is set by whoever makes it (the host).</summary>
	public class AnimationClip : Object
	{
		internal List<AnimationEvent> _events = new List<AnimationEvent>();

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		internal float length { get; private set; }

		/// <summary>Loop: plays until another clip is played; otherwise it stops at its end.</summary>
		public WrapMode wrapMode { get; set; }

		public void AddEvent(AnimationEvent evt)
		{
			_events.Add(evt);
		}
	}

	/// <summary>One clip's playback: while playing, its time runs with (scaled) game time times speed; the events
	/// it passes are due; at the end of a clip that does not loop it stops and its time goes back to 0.</summary>
	public class AnimationState
	{
		Animation _owner;
		float _time;
		float _since;
		float _speed = 1f;
		bool _playing;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			_owner = owner;
			this.clip = clip;
			this.name = name;
		}

		internal AnimationClip clip { get; private set; }
		internal string name { get; private set; }
		public float length { get { return clip.length; } }

		public float speed
		{
			get { return _speed; }
			set
			{
				Update();
				_speed = value;
			}
		}

		internal bool playing
		{
			get
			{
				Update();
				return _playing;
			}
			set
			{
				Update();
				_playing = value;
			}
		}

		/// <summary>Time into the clip over its length.</summary>
		public float normalizedTime
		{
			get
			{
				Update();
				return length > 0 ? _time / length : 0f;
			}
			set
			{
				Update();
				_time = value * length;
			}
		}

		void Update()
		{
			if (_playing)
			{
				float from = _time;
				_time += (Time.time - _since) * _speed;
				foreach (AnimationEvent e in clip._events)
					if (from < e.time && e.time <= _time)
						Animation._due.Add(new KeyValuePair<Animation, string>(_owner, e.functionName));
				if (WrapMode.Loop != clip.wrapMode && (_speed >= 0 ? _time >= length : _time <= 0))
				{
					_playing = false;
					_time = 0;
				}
			}
			_since = Time.time;
		}

		internal void Play()
		{
			Update();
			_playing = true;
			_time = _speed >= 0 ? 0 : length;
		}
	}

	public class Animation : Behaviour
	{
		// the animations played since the last frame, and the events their clips passed
		static List<Animation> _running = new List<Animation>();
		internal static List<KeyValuePair<Animation, string>> _due = new List<KeyValuePair<Animation, string>>();

		// the clips and their names are what Instantiate copies; the playback states are made from them
		List<AnimationClip> _clips = new List<AnimationClip>();
		List<string> _names = new List<string>();
		[NonSerialized]
		List<AnimationState> _states;

		/// <summary>The default clip (also reachable by its name).</summary>
		public AnimationClip clip { get; set; }

		/// <summary>Plays the default clip when the object becomes active.</summary>
		public bool playAutomatically { get; set; } = true;

		internal static void Clear()
		{
			_running.Clear();
			_due.Clear();
		}

		/// <summary>Once a frame, after Update: the playing clips come to the present, and the events they passed are
		/// sent to their objects (those still active, with the animation enabled).</summary>
		internal static void Step()
		{
			foreach (Animation a in _running.ToArray())
				if (a._destroyed || !a.isPlaying)
					_running.Remove(a);
			while (_due.Count > 0)
			{
				KeyValuePair<Animation, string> e = _due[0];
				_due.RemoveAt(0);
				if (!e.Key._destroyed && e.Key.enabled && e.Key._gameObject._active)
					e.Key._gameObject.SendMessage(e.Value);
			}
		}

		internal void Activated()
		{
			if (enabled && playAutomatically)
				Play();
		}

		/// <summary>Host: gives the animation a clip under that name.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			int i = _names.IndexOf(newName);
			if (i >= 0)
			{
				_names.RemoveAt(i);
				_clips.RemoveAt(i);
			}
			_names.Add(newName);
			_clips.Add(clip);
			_states = null;
		}

		/// <summary>A state per clip (the default clip included).</summary>
		List<AnimationState> States
		{
			get
			{
				if (null != (object)clip && !_clips.Contains(clip))
					AddClip(clip, clip.name);
				if (null == _states)
				{
					_states = new List<AnimationState>();
					for (int i = 0; i < _clips.Count; i++)
						_states.Add(new AnimationState(this, _clips[i], _names[i]));
				}
				return _states;
			}
		}

		/// <summary>The state of the named clip, or null.</summary>
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in States)
					if (s.name == name)
						return s;
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States)
					if (s.playing)
						return true;
				return false;
			}
		}

		/// <summary>Plays the default clip.</summary>
		public bool Play()
		{
			return null != (object)clip && Play(clip.name);
		}

		/// <summary>Plays the named clip from its start, stopping the others.</summary>
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (null == target)
				return false;
			foreach (AnimationState s in States)
				if (s != target)
					s.playing = false;
			target.Play();
			if (!_running.Contains(this))
				_running.Add(this);
			return true;
		}

		/// <summary>No blending is kept: as Play.</summary>
		public void CrossFade(string animation) { Play(animation); }
	}

	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = 0;
			outTangent = 0;
		}
	}

	/// <summary>Hermite curve through its keys, clamped outside them.</summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		/// <summary>A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).</summary>
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			Keyframe a = new Keyframe(timeStart, valueStart), b = new Keyframe(timeEnd, valueEnd);
			a.outTangent = b.inTangent = timeEnd == timeStart ? 0 : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(a, b);
		}

		public float Evaluate(float time)
		{
			if (null == keys || 0 == keys.Length)
				return 0;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time > b.time)
					continue;
				float dt = b.time - a.time;
				if (dt <= 0)
					return b.value;
				float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
				return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent
					+ (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
			}
			return keys[keys.Length - 1].value;
		}
	}
}
