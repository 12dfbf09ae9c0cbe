// Stand-in for the Unity engine: UnityEngine.Debug, printing one line a message to the player's output.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Log prints the message; LogWarning prints "Warning: message"; LogError prints "Error: message".
	/// Each also reaches the log callback registered with Application.
	/// </summary>
	public static class Debug
	{
		public static bool isDebugBuild
		{
			get { return false; }
		}

		public static bool developerConsoleVisible { get; set; }

		private static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		public static void Log(object message)
		{
			EngineCore.Log(Text(message), LogType.Log);
		}

		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogWarning(object message)
		{
			EngineCore.Log(Text(message), LogType.Warning);
		}

		public static void LogWarning(object message, Object context)
		{
			LogWarning(message);
		}

		public static void LogError(object message)
		{
			EngineCore.Log(Text(message), LogType.Error);
		}

		public static void LogError(object message, Object context)
		{
			LogError(message);
		}

		public static void LogException(Exception exception)
		{
			EngineCore.ReportException(exception);
		}

		public static void LogException(Exception exception, Object context)
		{
			EngineCore.ReportException(exception);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				EngineCore.Log("Assertion failed", LogType.Assert);
		}

		public static void Assert(bool condition, string message)
		{
			if (!condition)
				EngineCore.Log(message, LogType.Assert);
		}

		/// <summary>Pauses the editor in Unity; here it prints a line and the game goes on.</summary>
		public static void Break()
		{
			EngineCore.WriteLine("Debug.Break");
		}

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}
}
