// Stand-in for the Facebook SDK (FB, FBResult, FbDebug, Facebook.HttpMethod): the player is never logged in; Init answers at once, login, API calls and feed posts answer through their callback with an error; nothing throws.
using System;
using System.Collections.Generic;

namespace Facebook
{
	public enum HttpMethod
	{
		GET,
		POST
	}
}

/// <summary>
/// The answer handed to a Facebook callback. Error is null on success.
/// </summary>
public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Error { get; private set; }

	public string Text { get; private set; }
}

/// <summary>
/// The SDK's entry point. Here no one ever logs in: every request is answered at once with an error.
/// </summary>
public static class FB
{
	private const string NOT_LOGGED_IN = "not logged in";

	public static bool IsLoggedIn
	{
		get { return false; }
	}

	public static string UserId
	{
		get { return ""; }
	}

	public static void Init(Action onInitComplete, Action<bool> onHideUnity)
	{
		if (onInitComplete != null)
		{
			onInitComplete();
		}
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		Answer(callback);
	}

	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback, Dictionary<string, string> formData)
	{
		Answer(callback);
	}

	public static void Feed(
		string toId = "",
		string link = "",
		string linkName = "",
		string linkCaption = "",
		string linkDescription = "",
		string picture = "",
		string mediaSource = "",
		string actionName = "",
		string actionLink = "",
		string reference = "",
		Dictionary<string, string[]> properties = null,
		Action<FBResult> callback = null)
	{
		Answer(callback);
	}

	private static void Answer(Action<FBResult> callback)
	{
		if (callback != null)
		{
			callback(new FBResult("", NOT_LOGGED_IN));
		}
	}
}

/// <summary>
/// The SDK's log helper.
/// </summary>
public static class FbDebug
{
	public static void Info(string msg)
	{
		UnityEngine.Debug.Log(msg);
	}
}
