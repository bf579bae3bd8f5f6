// Stand-in for the Unity engine (UnityEngine): Application (a desktop player; LoadLevel hands the scene name to the
// start), AsyncOperation, Screen, SystemInfo and the platform enums.
namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Loads the level at the next frame: Engine.sceneBuilder(name) builds it.</summary>
		public static void LoadLevel(string name) { Scene.RequestLoad(name, null); }

		/// <summary>As LoadLevel; the operation is done once the level is built.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			Scene.RequestLoad(levelName, op);
			return op;
		}

		/// <summary>Sets Engine.quitRequested and sends OnApplicationQuit to the active behaviours.</summary>
		public static void Quit()
		{
			if (Engine.quitRequested)
				return;
			Engine.quitRequested = true;
			Scene.Broadcast("OnApplicationQuit", false);
		}

		/// <summary>Nothing is opened: the URL is logged.</summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static ThreadPriority backgroundLoadingPriority { get; set; }

		/// <summary>The folder that holds the Resources folder (the parent of Engine.resourcesPath).</summary>
		public static string dataPath
		{
			get { return System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Engine.resourcesPath).TrimEnd('/', '\\')); }
		}

		public static string persistentDataPath { get { return Engine.dataPath; } }
	}

	/// <summary>A level load in progress (done after the level is built) or an unload.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool _isDone;

		public bool isDone { get { return _isDone; } }
	}

	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum ThreadPriority
	{
		Normal = 2,
		High = 4,
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown,
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	/// <summary>A fixed 960x640 screen.</summary>
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }

		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = width;
				r.height = height;
				return r;
			}
		}

		public static int sleepTimeout { get; set; }
	}

	/// <summary>A desktop has no vibrator: Vibrate does nothing.</summary>
	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "PC"; } }
	}

	public enum iPhoneGeneration
	{
		Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4,
		iPodTouch4Gen, iPad2Gen,
	}

	/// <summary>Not an iOS device: the generation is Unknown.</summary>
	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } }
	}
}
