/*
 * Consent menu that records whether the player allows personalised ads and whether the request
 * comes from the EEA or an unknown region. Awake starts a loop that queries Google's ad service
 * every 30 seconds while the network is reachable, and stops once a reply parses without error.
 * Each button stores its choice in PlayerPrefs, passes it to AVAndroidInterface and pops the menu.
 */
using UnityEngine;
using System.Collections;
using System;
using SimpleJSON;
using System.Collections.Generic;

public class AVConsentForm : IMenu {
	private bool downloadedEEALocation;
	
	void Awake()
	{
		StartCoroutine(PeriodicallyTryGettingEEALocation());
	}
	void Start () {
		YesButton.onTouchUpInside +=new BtnEventHandle(YesOnClick);
		NoButton.onTouchUpInside +=new BtnEventHandle(NoOnClick);
	}

	/// <summary>
	/// Kept as 0 or 1 in PlayerPrefs so it lasts across sessions. A missing key reads as false.
	/// </summary>
	[HideInInspector]
	public bool hasPickedConsent{
		get {
			return PlayerPrefs.GetInt("hasPickedConsent",0)>0;
		}
		set {
			PlayerPrefs.SetInt ("hasPickedConsent", value? 1:0);
		}
	}

	[HideInInspector]
	public bool personalisedAdsAllowed{
		get {
			return PlayerPrefs.GetInt("personalisedAdsAllowed",0)>0;
		}
		set {
			PlayerPrefs.SetInt ("personalisedAdsAllowed", value? 1:0);
		}
	}
		
	private void YesOnClick(object sender, System.EventArgs e){
		SetPersonalisedAdsStatus(true);
		NMenuManager.Manager.PopMenu();
	}
	
	private void NoOnClick(object sender, System.EventArgs e){
		SetPersonalisedAdsStatus(false);
		NMenuManager.Manager.PopMenu();
	}
	
	public override void Show ()
	{
		// The coroutine deactivates the panel 0.1 seconds later, after base.Show has already run.
		StartCoroutine(DisableCoinsGemsPanel());
		base.Show ();
	}
	
	private IEnumerator DisableCoinsGemsPanel(){
		yield return new WaitForSeconds(0.1f);
		NGUITools.SetActive(coinsGemsPanel, false);
	}
		
	private IEnumerator PeriodicallyTryGettingEEALocation(){
		// Each pass starts a new request without waiting for the last one. The 30 seconds are
		// counted between starts, not after replies.
		while(!downloadedEEALocation){
			if(Application.internetReachability != NetworkReachability.NotReachable)
				StartCoroutine(CheckIsInEEAOrUnknown());
			
			yield return new WaitForSeconds(30);
		}
	}
	
	public IEnumerator CheckIsInEEAOrUnknown(){
		var www = new WWW("https://adservice.google.com/getconfig/pubvendors");
		while(!www.isDone){
			yield return null;
		}
		if(String.IsNullOrEmpty(www.error)){
			SimpleJSON.JSONNode jsonNode = SimpleJSON.JSON.Parse(www.text);
			bool jsonValue = jsonNode["is_request_in_eea_or_unknown"].AsBool;
			downloadedEEALocation = true;
			Debug.Log ("isInEEAOrUnknown downloadedString: "+www.text);
			Debug.Log ("isInEEAOrUnknown jsonValue: "+jsonValue);
			isInEEAOrUnknown = jsonValue;
		}
	}
	
	/// <summary>
	/// Stays true until a successful reply overwrites it.
	/// </summary>
	public bool isInEEAOrUnknown = true;
	public ButtonEventHandler YesButton;
	public ButtonEventHandler NoButton;
	public GameObject coinsGemsPanel;
	
	public void SetPersonalisedAdsStatus(bool areAllowed){
		hasPickedConsent = true;
		personalisedAdsAllowed = areAllowed;
        AVAndroidInterface.AdConsentForm.SetPersonalisedAdsStatus(areAllowed);
	}
		
}
