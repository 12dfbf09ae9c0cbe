/*
 * Static logging helpers. The Trace overloads join tag and message, reject text over 65536
 * characters, and route by LogType to Unity's Log, LogWarning or LogError. Most methods carry
 * [Conditional], so a call is compiled only where its symbol is defined at the call site. The
 * #define here covers calls inside this file only. SetupUnityLogRouting sends Unity's errors,
 * asserts and exceptions to Flurry.TrackEvent.
 */
#define DEBUG_TRACE

using System;
using System.Diagnostics;
using System.Text;
using UnityEngine;

namespace TorriRo
{
	public class Debug
	{
		private const int MaxLogCharacters = 65536;

		public Debug()
		{
		}

		public static void SetupUnityLogRouting()
		{
			Application.RegisterLogCallback(new Application.LogCallback(OnUnityLogReceived));
		}

		public static void ReportError(string errorMsg)
		{
			UnityEngine.Debug.LogError(errorMsg);
		}

		/// <summary>
		/// Log and Warning entries are dropped, and so is any text containing "[EGL]". The rest
		/// become an event such as "Unity Log: Error".
		/// </summary>
		private static void OnUnityLogReceived(string condition, string stacktrace, LogType type)
		{
			if (type == LogType.Log || type == LogType.Warning)
				return;

			if (condition.Contains("[EGL]"))
				return;

			Flurry.TrackEvent("Unity Log: " + FormattedLogType(type), condition, stacktrace);
		}

		private static string FormattedLogType(LogType type)
		{
			switch (type)
			{
				case LogType.Log:       return "Normal";
				case LogType.Warning:   return "Warning";
				case LogType.Assert:    return "Assert";
				case LogType.Error:     return "Error";
				case LogType.Exception: return "Exception";
				default:                return "Unknown";
			}
		}

		/// <summary>
		/// Writes the outer exception and at most one inner level; deeper InnerExceptions are not
		/// written.
		/// </summary>
		[Conditional("DEBUG_TRACE")]
		public static void DumpException(Exception ex)
		{
			Trace("Exception", "--------- Outer Exception Data ---------", LogType.Warning);
			WriteExceptionInfo(ex);

			ex = ex.InnerException;
			if (ex != null)
			{
				Trace("Exception", "--------- Inner Exception Data ---------", LogType.Warning);
				WriteExceptionInfo(ex);
				ex = ex.InnerException;
			}
		}

		[Conditional("DEBUG_TRACE")]
		public static void WriteExceptionInfo(Exception ex)
		{
			StringBuilder info = new StringBuilder();
			info.Append("Message: ").Append(ex.Message).AppendLine();
			info.Append("Message: ").Append(ex.Message).AppendLine();
			info.Append("Exception Type: ").Append(ex.GetType().FullName).AppendLine();
			info.Append("Source: ").Append(ex.Source).AppendLine();
			info.Append("StrackTrace: ").Append(ex.StackTrace).AppendLine();
			info.Append("TargetSite: ").Append(GetExceptionTargetSite(ex));
			Trace("Exception", info.ToString(), LogType.Exception);
		}

		public static string GetExceptionTargetSite(Exception ex)
		{
			return ex.TargetSite.ToString();
		}

		/// <summary>
		/// If Find returns null, the resulting exception is caught and traced as an error. Where
		/// DEBUG_TRACE is undefined at the call site, nothing is sent at all.
		/// </summary>
		[Conditional("DEBUG_TRACE")]
		public static void UnitySendMessage(string gameObject, string function, string message)
		{
			try
			{
				GameObject.Find(gameObject).SendMessage(function, message);
				Trace("UnitySendMessage", gameObject + " / " + function + " / " + message);
			}
			catch (Exception e)
			{
				Trace("UnitySendMessage", "Failed: " + e.Message, LogType.Error);
			}
		}

		[Conditional("DEBUG_TRACE")]
		public static void Assert(bool condition, string output)
		{
			if (!condition)
			{
				// Logged as an error through Trace, then Debug.Break pauses the editor.
				Trace("Assertion failed", output, LogType.Assert);
				UnityEngine.Debug.Break();
			}
		}

		[Conditional("DEBUG_TRACE")]
		public static void Assert(int condition, string output)
		{
			// Non-zero counts as true, so 0 fails and -3 passes.
			Assert(condition != 0, output);
		}

		[Conditional("DEBUG_TRACE_NETWORKING")]
		public static void LogNetworkAction(string msg)
		{
		}

		[Conditional("DEBUG_TRACE_NETWORKING")]
		public static void LogNetworkAction(string msg, bool error)
		{
			Trace("Network", msg, error ? LogType.Error : LogType.Log);
		}

		[Conditional("DEBUG_TRACE")]
		public static void Trace(string msg)
		{
			Trace(msg, LogType.Log);
		}

		[Conditional("DEBUG_TRACE")]
		public static void Trace(object obj, string msg)
		{
			// The tag is the runtime type name followed by the hash code in brackets, so obj must
			// not be null.
			Trace(obj.GetType().ToString() + "[" + obj.GetHashCode() + "]", msg);
		}

		[Conditional("DEBUG_TRACE")]
		public static void Trace(string tag, string msg)
		{
			Trace(tag, msg, LogType.Log);
		}

		[Conditional("DEBUG_TRACE")]
		public static void Trace(string tag, string msg, LogType type)
		{
			// Tag and message are checked separately here, and the joined text is checked again in
			// the next overload. A 40000-character tag with a 40000-character msg passes here, but
			// the joined 80001 characters are rejected.
			if (tag.Length > MaxLogCharacters)
			{
				UnityEngine.Debug.LogError("Message tag was too long for UnityEngine.Debug.Log to handle! (" + tag.Length + " chars)");
				return;
			}

			if (msg.Length > MaxLogCharacters)
			{
				UnityEngine.Debug.LogError("Message with tag[" + tag + "] was too long for UnityEngine.Debug.Log to handle! (" + msg.Length + " chars)");
				return;
			}

			Trace(tag + ":" + msg, type);
		}

		[Conditional("DEBUG_TRACE")]
		public static void Trace(string msg, LogType type)
		{
			if (msg.Length > MaxLogCharacters)
			{
				UnityEngine.Debug.LogError("Message was too long for UnityEngine.Debug.Log to handle! (" + msg.Length + " chars)");
				return;
			}

			// Assert and Exception share LogError. Any other LogType writes nothing.
			switch (type)
			{
				case LogType.Log:
					UnityEngine.Debug.Log(msg);
					break;
				case LogType.Warning:
					UnityEngine.Debug.LogWarning(msg);
					break;
				case LogType.Error:
				case LogType.Assert:
				case LogType.Exception:
					UnityEngine.Debug.LogError(msg);
					break;
			}
		}
	}
}
