using System;
using UnityEngine;

/// <summary>
/// Base for per-platform full-screen advert managers. The defaults answer as a device with no
/// interstitial: nothing shows and nothing is ever ready.
/// </summary>
public abstract class AVInterstitialManager : MonoBehaviour
{
	private static AVInterstitialManager m_Instance;

	public event Action InterstitialPresentedAction;
	public event Action InterstitialDismissedAction;

	/// <summary>
	/// The first read uses a manager in the scene, or else creates the Android one.
	/// </summary>
	public static AVInterstitialManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType<AVInterstitialManager>();
			}

			if (m_Instance == null)
			{
				GameObject obj = new GameObject("AVInterstitialManager");
				m_Instance = obj.AddComponent<AVAndroidInterstitialManager>();
			}

			return m_Instance;
		}
	}

	void Awake()
	{
		if (m_Instance == null)
		{
			m_Instance = this;
		}

		OnInit();
	}

	public virtual void OnInit()
	{
	}

	public virtual void ShowInterstitial(bool isEndScreen)
	{
	}

	public virtual void LoadInterstitialIfNotAlready(bool isEndScreen)
	{
	}

	public virtual bool IsInterstitialReady(bool isEndScreen)
	{
		return false;
	}

	public virtual void CancelAutoShowInterstitial(bool isEndScreen)
	{
	}

	#region Native callbacks

	protected void InterstitialWillPresentScreen(string message)
	{
		if (InterstitialPresentedAction != null)
		{
			InterstitialPresentedAction();
		}
	}

	protected void InterstitialWillDismiss(string message)
	{
		if (InterstitialDismissedAction != null)
		{
			InterstitialDismissedAction();
		}
	}

	#endregion

	/// <summary>
	/// The Android build has no interstitial network of its own, so it keeps the base answers.
	/// </summary>
	private sealed class AVAndroidInterstitialManager : AVInterstitialManager
	{
	}
}
