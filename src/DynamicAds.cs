/*
 * Shows a downloaded house advert on this object's mesh, scaled to the image. Start builds a slot
 * name from adSlotPrefix, the system language and, with autoIncrementAd, a counter kept in
 * PlayerPrefs, then subscribes to the manager's download event and tries the slot at once.
 * AdvertIsAvailable applies the image and URL the first time the slot has an ad, and displays it
 * if showAd is set. Hide advances the counter, wraps it to 1 when the next slot is empty, reloads
 * and saves the counter.
 */
using System;
using UnityEngine;

public class DynamicAds : MonoBehaviour
{
    private MeshRenderer meshRender;
    private BoxCollider boxCollider;
    public Camera hudCamera;

    public string adSlotPrefix;

	/// <summary>
	/// PlayerPrefs key prefix; the full key adds uniqueDynamicAdId so each ad object keeps its own
	/// counter.
	/// </summary>
	protected static string AdPrefsPrefix = "avasp";

	public int nextHouseAdIncrement = 1;

    public int uniqueDynamicAdId;

    public bool loadedAd;

    public bool autoIncrementAd;

    public GameObject closeButton;

    public float scaleAd = 1.5f;

    public bool autoShowAd = true;

    public bool canUseFallback = true;

    public bool isFullScreen;

    /// <summary>
    /// Request to display once the ad loads; cleared as soon as the ad is displayed.
    /// </summary>
    private bool showAd;

    private Vector3 normalScale;

    private Vector3 largeScale;

    public string appIOSName = string.Empty;
    public string appPromoPackage = string.Empty;

    public string url = String.Empty;

    private string slotIdReference;

    private bool hasStarted;

    // Use this for initialization
    public void Start()
    {
        // The guard lets other code call Start before Unity does without subscribing twice.
        if (!hasStarted)
        {
            hasStarted = true;

            loadedAd = false;
            showAd = autoShowAd;

            meshRender = this.GetComponent<MeshRenderer>();
            boxCollider = this.GetComponent<BoxCollider>();

            meshRender.enabled = false;
            boxCollider.enabled = false;

            if (Application.systemLanguage == SystemLanguage.Arabic
               || Application.systemLanguage == SystemLanguage.Russian
               || Application.systemLanguage == SystemLanguage.Chinese
               || Application.systemLanguage == SystemLanguage.Thai
               || Application.systemLanguage == SystemLanguage.Indonesian)
            {
                // Example: prefix MenuAd on a Russian system becomes MenuAdRussian; with stored
                // counter 3 the slot is MenuAdRussian3.
                adSlotPrefix += Application.systemLanguage.ToString();
            }
            else
            {
                adSlotPrefix += "English";
            }

            TorriRo.Debug.Trace("Sam: Advert Promo Prefix: " + adSlotPrefix); 
            
            if (autoIncrementAd)
            {
                nextHouseAdIncrement = PlayerPrefs.GetInt(AdPrefsPrefix + uniqueDynamicAdId, nextHouseAdIncrement);
                slotIdReference = adSlotPrefix + nextHouseAdIncrement;
            }
            else
            {
                slotIdReference = adSlotPrefix;
            }

        // Subscribed before the first lookup so a download finishing later still triggers
        // AdvertIsAvailable; OnDestroy unsubscribes only when Start ran.
        AVHouseAdManager.Manager.advertImageDownloaded += AdvertImageDownloaded;

        AdvertIsAvailable();
        }
    }

    void OnDestroy()
    {
        if (hasStarted)
        {
            AVHouseAdManager.Manager.advertImageDownloaded -= AdvertImageDownloaded;
        }
    }

    private void AdvertImageDownloaded(string slotName)
    {
        if (slotName == slotIdReference)
        {
            AdvertIsAvailable();
        }
    }

    private void AdvertIsAvailable()
    {
        // Only the first available ad is applied; ReloadAdWithSlotId clears loadedAd to allow
        // another.
        if (!loadedAd)
        {
            AVHouseAd ad = AVHouseAdManager.Manager.GetAdvertAtSlot(slotIdReference);

            if (ad != null)
            {
                this.transform.localScale = new Vector3(1, 1, 1);

                meshRender.material.mainTexture = ad.image;

                Vector2 imageRes = new Vector2(ad.image.width, ad.image.height);
                // Scale is pixel size times scaleAd: a 200 by 100 image at 1.5 gives 300 by 150.
                Vector3 imageScale = new Vector3(imageRes.x * scaleAd, imageRes.y * scaleAd, 1);

                gameObject.transform.localScale = imageScale;

                // Split on '?' to get url and "is special"
                string[] adURL = ad.adURL.Split('?');

                //Angry Granny Run Special Promo
                if (adURL.Length > 3)
                {
                    // With four or more parts the first is a flag=id pair and the rest are URL,
                    // package and iOS name, as in true=7?url?pkg?name; with fewer, the whole adURL
                    // is the link.
                    string[] isSpecialSplit = adURL[0].Split('=');
                    url = adURL[1];
                    appPromoPackage = adURL[2];
                    appIOSName = adURL[3];

                    if (isSpecialSplit.Length > 1)
                    {

                        if (isSpecialSplit[0].Equals("true"))
                        {
                            NMenuManager.Manager.GetPromoMenu().isSpecialEnabled = true;
                        }
                        else
                        {
                            NMenuManager.Manager.GetPromoMenu().isSpecialEnabled = false;
                        }

                        // int.Parse throws if the text after '=' is not a number. A costume ID
                        // different from the last stored one resets SpecialShown to 0.
                        NMenuManager.Manager.GetPromoMenu().costumeID = int.Parse(isSpecialSplit[1]);
                        if(NMenuManager.Manager.GetPromoMenu().costumeID != PlayerPrefs.GetInt("LastSpecialID", 0)){
                            PlayerPrefs.SetInt("SpecialShown", 0);
                        }
                        PlayerPrefs.SetInt("LastSpecialID",NMenuManager.Manager.GetPromoMenu().costumeID);
                        PlayerPrefs.Save();
                    }
                }
                else
                {
                    url = ad.adURL;
                }

                loadedAd = true;

                if (showAd)
                {

                    meshRender.enabled = true;
                    boxCollider.enabled = true;

                    // Cleared so a later reload does not display on its own.
                    showAd = false;

                    if (closeButton != null)
                    {
                        AddCloseButton();
                    }
                }
            }
            else
            {
                TorriRo.Debug.Trace("Sam: Dynamic advert is null!");
            }
        }
    }

    void OnMouseUp()
    {
	}

    public void Show()
    {
        showAd = true;
        ShowIfLoaded();
    }

    public void ShowIfLoaded()
    {
        if (loadedAd)
        {
            meshRender.enabled = true;
            boxCollider.enabled = true;

            showAd = false;

            if (closeButton != null)
            {
                AddCloseButton();
            }
        }
    }

    public void Hide()
    {
        meshRender.enabled = false;
        boxCollider.enabled = false;

        showAd = false;

        if (closeButton != null)
        {
            closeButton.SetActive(false);
        }

        if (autoIncrementAd)
        {
            nextHouseAdIncrement++;

            // Example: counter 3 with no ad at slot 4 wraps to 1.
            string slot = adSlotPrefix + nextHouseAdIncrement;

            if (AVHouseAdManager.Manager.GetAdvertAtSlot(slot) == null)
            {
                nextHouseAdIncrement = 1;

                slot = adSlotPrefix + nextHouseAdIncrement;
            }

            ReloadAdWithSlotId(adSlotPrefix + nextHouseAdIncrement);

            // Saved so the next session starts from the ad after the one just hidden.
            PlayerPrefs.SetInt(AdPrefsPrefix + uniqueDynamicAdId, nextHouseAdIncrement);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Switches to prefix plus Fallback when the slot is missing or its URL equals the fixed
    /// string, provided canUseFallback; otherwise the missing slot is kept and only logged.
    /// </summary>
    public void ReloadAdWithSlotId(string slot)
    {

        loadedAd = false;

        AVHouseAd adCheck = AVHouseAdManager.Manager.GetAdvertAtSlot(slot);

        bool success = (adCheck != null);

        if (!success)
        {
            TorriRo.Debug.Trace("DynamicAds", "Ad slot '" + slot + "' was not found!");
        }

        if (success && ("com/torriro/angrygranrun/" == adCheck.adURL))
        {
            success = false;
            TorriRo.Debug.Trace("Dynamics Ads", "Ad slot '" + slot + "' is using a URL matching this game!");
        }

        if (!success && canUseFallback)
        {
            TorriRo.Debug.Trace("DynamicAds", "Unable to use desired ad slot. Using fallback slot.");
            slot = adSlotPrefix + "Fallback";
		}

		// Stored even when the slot has no ad, so a later download for it triggers
		// AdvertIsAvailable.
		slotIdReference = slot;

		AdvertIsAvailable();
	}

    void AddCloseButton()
    {
        closeButton.SetActive(true);
        // Places the button half the rendered width and height from the object's position, at the
        // upper right, while keeping the button's own depth.
        Vector3 imageSize = meshRender.bounds.size;
        Vector3 offset = new Vector3(imageSize.x / 2, meshRender.bounds.size.y / 2, 0);

        closeButton.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, closeButton.transform.position.z) + offset;
    }
}
