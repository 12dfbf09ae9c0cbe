// Stand-in for the TorriRo Windows plugin (TorriRo.WindowsPlugin): its log and analytics calls do nothing.
namespace TorriRo.WindowsPlugin
{
	public static class Utility
	{
		public static void DebugLog(string tag, string message)
		{
		}
	}

	public static class AVGoogleAnalytics
	{
		public static void LogEvent(string category, string action, string label, int value)
		{
		}

		public static void LogPageView(string page)
		{
		}
	}
}
