/*
 * Lazily creates one Twitter object, an AVTwitterUnityAndroid component on a GameObject named
 * "AVTwitterObject", behind abstract login, post and follow calls. Subclasses store completion
 * actions in the protected fields. The two private string-taking methods run the stored action and
 * then clear it, so each completion fires at most once.
 */
using System;
using UnityEngine;


abstract public class AVTwitterUnity : MonoBehaviour
{
	#region Events
	protected System.Action<string> TwitterFollowCompletion;
	protected System.Action TwitterTweetCompletion;
	#endregion
	static private AVTwitterUnity m_Instance;
	static public AVTwitterUnity Instance
	{
		get
		{
			if (m_Instance == null)
			{
				GameObject go = new GameObject();
				m_Instance = go.AddComponent<AVTwitterUnityAndroid>();

				go.name = "AVTwitterObject";
			}

			return AVTwitterUnity.m_Instance;
		}
	}

	abstract public void Login();
	abstract public bool IsLoggedIn();

	abstract public bool PostMessage(string msg, string url, string[] hashtags, System.Action completionHandler);
	public virtual bool PostMessage(string msg, string url, string[] hashtags)
	{
		return this.PostMessage(msg, url, hashtags, null);
	}

	abstract public bool FollowUser(string user, System.Action<string> completionHandler);

	void UserHasBeenFollowed(string username)
	{
		if (TwitterFollowCompletion != null)
		{
			TwitterFollowCompletion(username);
			TwitterFollowCompletion = null;
		}
	}

	void UserSentTweet(string unused)
	{
		if (TwitterTweetCompletion != null)
		{
			TwitterTweetCompletion();
			TwitterTweetCompletion = null;
		}
	}
}

namespace SeldeTec
{
	class IPhoneInterface
	{
		public class Notifications
		{
			/// <summary>
			/// An empty placeholder; calling it has no effect.
			/// </summary>
			public static void ClearBadgeNumber() {}
		}
	}
}
