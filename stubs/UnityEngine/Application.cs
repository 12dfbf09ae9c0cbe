// Stand-in for the Unity engine: Application, Time, Screen and SystemInfo for a headless 640x1136 Android phone.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		WebGLPlayer = 17
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum ThreadPriority
	{
		Low = 0,
		BelowNormal = 1,
		Normal = 2,
		High = 4
	}

	public enum SystemLanguage
	{
		Afrikaans = 0,
		Arabic = 1,
		Basque = 2,
		Belarusian = 3,
		Bulgarian = 4,
		Catalan = 5,
		Chinese = 6,
		Czech = 7,
		Danish = 8,
		Dutch = 9,
		English = 10,
		Estonian = 11,
		Faroese = 12,
		Finnish = 13,
		French = 14,
		German = 15,
		Greek = 16,
		Hebrew = 17,
		Hungarian = 18,
		Icelandic = 19,
		Indonesian = 20,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Latvian = 24,
		Lithuanian = 25,
		Norwegian = 26,
		Polish = 27,
		Portuguese = 28,
		Romanian = 29,
		Russian = 30,
		SerboCroatian = 31,
		Slovak = 32,
		Slovenian = 33,
		Spanish = 34,
		Swedish = 35,
		Thai = 36,
		Turkish = 37,
		Ukrainian = 38,
		Vietnamese = 39,
		Unknown = 40
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Application
	{
		/// <summary>The setting naming the folder of saved data (PlayerPrefs); default $HOME/.granrun.</summary>
		internal const string DataDirVariable = "GAME_DATA_DIR";
		/// <summary>The setting giving the base address (e.g. http://127.0.0.1:8080) all web requests go to.</summary>
		internal const string HttpBaseVariable = "GAME_HTTP_BASE";

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback s_LogCallback;

		public static void RegisterLogCallback(LogCallback handler)
		{
			s_LogCallback = handler;
		}

		public static void RegisterLogCallbackThreaded(LogCallback handler)
		{
			s_LogCallback = handler;
		}

		public static event LogCallback logMessageReceived
		{
			add { s_LogCallback += value; }
			remove { s_LogCallback -= value; }
		}

		#region Levels
		public static void LoadLevel(string name)
		{
			EngineCore.RequestLoad(name, new AsyncOperation());
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineCore.RequestLoad(name, op);
			return op;
		}

		public static string loadedLevelName
		{
			get { return EngineCore.s_LoadedLevelName; }
		}

		public static int loadedLevel
		{
			get { return EngineCore.s_LoadedLevel; }
		}

		public static int levelCount
		{
			get { return EngineCore.s_Scenes.Count; }
		}

		public static bool isLoadingLevel
		{
			get { return EngineCore.LoadPending; }
		}
		#endregion

		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		public static void OpenURL(string url)
		{
			EngineCore.WriteLine("OpenURL: " + url);
		}

		/// <summary>Ends the player loop after the current command.</summary>
		public static void Quit()
		{
			EngineCore.s_QuitRequested = true;
		}

		public static void CaptureScreenshot(string filename)
		{
		}

		public static void CaptureScreenshot(string filename, int superSize)
		{
		}

		public static NetworkReachability internetReachability
		{
			get
			{
				return string.IsNullOrEmpty(Environment.GetEnvironmentVariable(HttpBaseVariable))
					? NetworkReachability.NotReachable
					: NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get { return SystemLanguage.English; }
		}

		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable(DataDirVariable);
				if (string.IsNullOrEmpty(dir))
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".granrun");
				return dir;
			}
		}

		public static string temporaryCachePath
		{
			get { return Path.Combine(persistentDataPath, "cache"); }
		}

		public static string dataPath
		{
			get { return AppContext.BaseDirectory; }
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static bool isMobilePlatform
		{
			get { return true; }
		}

		public static bool isWebPlayer
		{
			get { return false; }
		}

		public static string unityVersion
		{
			get { return "4.6.0f3"; }
		}

		public static string version
		{
			get { return "1.0"; }
		}

		public static string bundleIdentifier
		{
			get { return "com.granrun.game"; }
		}
	}

	/// <summary>Game time: each frame is 1/60 s, scaled by timeScale.</summary>
	public static class Time
	{
		public static float deltaTime
		{
			get { return EngineCore.s_DeltaTime; }
		}

		public static float smoothDeltaTime
		{
			get { return EngineCore.s_DeltaTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return EngineCore.FrameSeconds; }
		}

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float maximumDeltaTime { get; set; } = 0.333f;

		public static float time
		{
			get { return (float)EngineCore.s_Time; }
		}

		public static float timeSinceLevelLoad
		{
			get { return EngineCore.s_FramesSinceLoad * EngineCore.FrameSeconds; }
		}

		public static float fixedTime
		{
			get { return (float)EngineCore.s_Time; }
		}

		public static float unscaledTime
		{
			get { return (float)EngineCore.s_RealTime; }
		}

		/// <summary>Unscaled seconds of frames run, plus the time spent in the background.</summary>
		public static float realtimeSinceStartup
		{
			get { return (float)EngineCore.s_RealTime; }
		}

		public static int frameCount
		{
			get { return EngineCore.s_Frame; }
		}

		public static float timeScale
		{
			get { return EngineCore.s_TimeScale; }
			set { EngineCore.s_TimeScale = Math.Max(0f, value); }
		}

		public static int captureFramerate { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5,
		Landscape = 3
	}

	public enum DeviceOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		FaceUp = 5,
		FaceDown = 6
	}

	/// <summary>A 640x1136 portrait phone at 326 dpi.</summary>
	public static class Screen
	{
		public static int width
		{
			get { return 640; }
		}

		public static int height
		{
			get { return 1136; }
		}

		public static float dpi
		{
			get { return 326f; }
		}

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static bool fullScreen { get; set; } = true;
		public static bool showCursor { get; set; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in Phone"; } }
		public static string deviceName { get { return "stand-in"; } }
		public static string deviceUniqueIdentifier { get { return "0000000000000000"; } }
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
		public static string graphicsDeviceName { get { return "Stand-in GPU"; } }
		public static string graphicsDeviceVendor { get { return "Stand-in"; } }
		public static string graphicsDeviceVersion { get { return "OpenGL ES 2.0"; } }
		public static int graphicsMemorySize { get { return 512; } }
		public static int systemMemorySize { get { return 1024; } }
		public static int processorCount { get { return 4; } }
		public static bool supportsAccelerometer { get { return true; } }
		public static bool supportsVibration { get { return true; } }
	}
}
