// Stand-in for the Unity engine (UnityEngine): animation keeps state only: an Animation knows its clips and their
// lengths, and a played clip is playing for its length in game time (nothing moves).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8,
	}

	/// <summary>A clip; its length in seconds is set by whoever makes it (the host).</summary>
	public class AnimationClip : Object
	{
		public AnimationClip() { }

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	/// <summary>One clip's playback: time runs with (scaled) game time times speed while enabled.</summary>
	public class AnimationState
	{
		internal Animation _owner;
		float _time;
		float _since;
		bool _enabled;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			_owner = owner;
			this.clip = clip;
			this.name = name;
			speed = 1f;
			wrapMode = clip.wrapMode;
		}

		public AnimationClip clip { get; private set; }
		public string name { get; private set; }
		public float speed { get { return _speed; } set { time = time; _speed = value; } }
		float _speed;
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip.length; } }

		WrapMode Mode { get { return WrapMode.Default == wrapMode ? _owner.wrapMode : wrapMode; } }

		/// <summary>Playing: a Once/Default clip stops (time back to 0) when it reaches its end.</summary>
		public bool enabled
		{
			get { Update(); return _enabled; }
			set { time = time; _enabled = value; }
		}

		/// <summary>Seconds into the clip.</summary>
		public float time
		{
			get { Update(); return _time; }
			set { Update(); _time = value; _since = Time.time; }
		}

		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0f; }
			set { time = value * length; }
		}

		void Update()
		{
			if (!_enabled)
				return;
			_time += (Time.time - _since) * _speed;
			_since = Time.time;
			WrapMode mode = Mode;
			if ((WrapMode.Default == mode || WrapMode.Once == mode) && (_speed >= 0 ? _time >= length : _time <= 0))
			{
				_enabled = false;
				_time = 0;
			}
		}

		internal void Play()
		{
			_enabled = true;
			_time = _speed >= 0 ? 0 : length;
			_since = Time.time;
		}
	}

	public class Animation : Behaviour
	{
		// the clips and their names are what Instantiate copies; the playback states are made from them
		List<AnimationClip> _clips = new List<AnimationClip>();
		List<string> _names = new List<string>();
		[NonSerialized]
		List<AnimationState> _states;

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }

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
					if (s.enabled)
						return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return null != s && s.enabled;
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
					s.enabled = false;
			target.Play();
			return true;
		}

		/// <summary>No blending is kept: as Play.</summary>
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop()
		{
			foreach (AnimationState s in States)
			{
				s.enabled = false;
				s.time = 0;
			}
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) : this(time, value, 0, 0) { }

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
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
			float t = timeEnd == timeStart ? 0 : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, t), new Keyframe(timeEnd, valueEnd, t, 0));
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
