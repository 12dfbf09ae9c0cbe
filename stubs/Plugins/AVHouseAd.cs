// Stand-in for the house-advert service (AVHouseAd, AVHouseAdInterface, AVHouseAdManager): no advert server is at hand, so it holds no adverts and downloads nothing.
using System;
using UnityEngine;

/// <summary>
/// One house advert: its image, the link it opens and the slot it fills.
/// </summary>
public class AVHouseAd
{
	public string adURL;
	public Texture2D image;
	public string slotId;

	/// <summary>
	/// Opens the advert's link.
	/// </summary>
	public void AdvertPressed()
	{
		AVHouseAdInterface.OpenHouseAdUrl(adURL, slotId);
	}
}

/// <summary>
/// The device side of house adverts.
/// </summary>
public static class AVHouseAdInterface
{
	public static void OpenHouseAdUrl(string url, string slotId)
	{
	}
}

/// <summary>
/// Fetches the advert list and images. Here there is no server: no slot holds an advert and
/// advertImageDownloaded is never raised.
/// </summary>
public class AVHouseAdManager : MonoBehaviour
{
	private static AVHouseAdManager s_Manager;

	/// <summary>
	/// The manager; one is made on a new object when none exists yet.
	/// </summary>
	public static AVHouseAdManager Manager
	{
		get
		{
			if (s_Manager == null)
			{
				s_Manager = FindObjectOfType<AVHouseAdManager>();
				if (s_Manager == null)
				{
					s_Manager = new GameObject("AVHouseAdManager").AddComponent<AVHouseAdManager>();
				}
			}
			return s_Manager;
		}
	}

	/// <summary>
	/// Raised with a slot's id when its image has downloaded.
	/// </summary>
	public event Action<string> advertImageDownloaded;

	private void Awake()
	{
		if (s_Manager == null)
		{
			s_Manager = this;
		}
	}

	public void GetXMLFromServer(bool forceRefresh)
	{
	}

	public AVHouseAd GetAdvertAtSlot(string slotId)
	{
		return null;
	}
}
