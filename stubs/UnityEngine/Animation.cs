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
		Loop = 2,
	}

	/// <summary>A clip; its length in seconds is set by whoever makes it (the host).</summary>
	public class AnimationClip : Object
	{
		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		internal float length { get; private set; }

		/// <summary>Loop: plays until another clip is played; otherwise it stops at its end.</summary>
		public WrapMode wrapMode { get; set; }
	}

	/// <summary>One clip's playback: while playing, its time runs with (scaled) game time times speed; at the
	/// end of a clip that does not loop it stops and its time goes back to 0.</summary>
	public class AnimationState
	{
		float _time;
		float _since;
		float _speed = 1f;
		bool _playing;

		internal AnimationState(AnimationClip clip, string name)
		{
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
				_time += (Time.time - _since) * _speed;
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
		// the clips and their names are what Instantiate copies; the playback states are made from them
		List<AnimationClip> _clips = new List<AnimationClip>();
		List<string> _names = new List<string>();
		[NonSerialized]
		List<AnimationState> _states;

		/// <summary>The default clip (also reachable by its name).</summary>
		public AnimationClip clip { get; set; }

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
						_states.Add(new AnimationState(_clips[i], _names[i]));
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
