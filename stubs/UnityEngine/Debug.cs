// Stand-in for the Unity engine: UnityEngine.Debug, printing one line a message to the player's output.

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

		private static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		public static void Log(object message)
		{
			EngineCore.Log(Text(message), LogType.Log);
		}

		public static void LogWarning(object message)
		{
			EngineCore.Log(Text(message), LogType.Warning);
		}

		public static void LogError(object message)
		{
			EngineCore.Log(Text(message), LogType.Error);
		}

		/// <summary>Pauses the editor in Unity; here it prints a line and the game goes on.</summary>
		public static void Break()
		{
			EngineCore.WriteLine("Debug.Break");
		}
	}
}
