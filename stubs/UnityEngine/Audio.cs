// Stand-in for the Unity engine (UnityEngine): sound keeps state only (what plays, for how long); nothing is heard.
namespace UnityEngine
{
	/// <summary>A sound; its length in seconds is set by whoever makes it (the host).</summary>
	public class AudioClip : Object
	{
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		internal float length { get; private set; }
	}

	/// <summary>Play() plays clip for its length (in unscaled game time).</summary>
	public class AudioSource : Behaviour
	{
		float _endTime = -1f;

		public AudioSource() { volume = 1f; }

		public AudioClip clip { get; set; }
		public float volume { get; set; }

		public bool isPlaying
		{
			get { return _endTime >= 0 && Time.realtimeSinceStartup < _endTime; }
		}

		public void Play()
		{
			if (null == (object)clip)
				return;
			_endTime = Time.realtimeSinceStartup + clip.length;
		}

		public void PlayOneShot(AudioClip clip) { }
	}
}
