// Stand-in for the Unity engine: Application, Time, Screen and SystemInfo for a headless 640x1136 Android phone.
using System;
using System.IO;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum ThreadPriority
	{
		Low = 0,
		BelowNormal = 1
	}

	public enum SystemLanguage
	{
		Arabic = 1,
		Chinese = 6,
		English = 10,
		Indonesian = 20,
		Russian = 30,
		Thai = 36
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
		/// <summary>The setting naming the folder of saved data (PlayerPrefs); default $HOME/.game-data.</summary>
		internal const string DataDirVariable = "GAME_DATA_DIR";
		/// <summary>The setting giving the base address (e.g. http://127.0.0.1:8080) all web requests go to.</summary>
		internal const string HttpBaseVariable = "GAME_HTTP_BASE";

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback s_LogCallback;

		public static void RegisterLogCallback(LogCallback handler)
		{
			s_LogCallback = handler;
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
		#endregion

		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
		public static int targetFrameRate { get; set; } = -1;

		/// <summary>
		/// Only prints a line; Unity opens the link on the device.
		/// </summary>
		public static void OpenURL(string url)
		{
			EngineCore.WriteLine("OpenURL: " + url);
		}

		/// <summary>Ends the player loop after the current command.</summary>
		public static void Quit()
		{
			EngineCore.s_QuitRequested = true;
		}

		/// <summary>
		/// Empty body: no file is written, unlike Unity.
		/// </summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
		}

		/// <summary>
		/// Reachable only when GAME_HTTP_BASE is set, not from the machine's network state as in
		/// Unity.
		/// </summary>
		public static NetworkReachability internetReachability
		{
			get
			{
				return string.IsNullOrEmpty(Environment.GetEnvironmentVariable(HttpBaseVariable))
					? NetworkReachability.NotReachable
					: NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}

		/// <summary>
		/// Always English, whatever the machine; Unity reports the device's language.
		/// </summary>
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
					dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
				return dir;
			}
		}
	}

	/// <summary>Game time: each frame is 1/60 s, scaled by timeScale.</summary>
	public static class Time
	{
		public static float deltaTime
		{
			get { return EngineCore.s_DeltaTime; }
		}

		public static float time
		{
			get { return (float)EngineCore.s_Time; }
		}

		public static float timeScale
		{
			get { return EngineCore.s_TimeScale; }
			set { EngineCore.s_TimeScale = Math.Max(0f, value); }
		}
	}

	public static class SleepTimeout
	{
		public const int SystemSetting = -2;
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
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in Phone"; } }
		public static string operatingSystem { get { return "Android OS 4.4.2 / API-19"; } }
		public static string graphicsDeviceName { get { return "Stand-in GPU"; } }
		public static string graphicsDeviceVendor { get { return "Stand-in"; } }
	}
}
