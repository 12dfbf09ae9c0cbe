/*
 * Runs the options menu: Start and Show fill the sensitivity, sound and music sliders from
 * PlayerData, and leaving the menu writes back any changed values and sends an analytics event for
 * each one. The music slider calls back into this object, so music volume changes while the player
 * drags it. The other two sliders are only read when the menu closes. Show and hide slide the
 * slider panels and the button row in a staggered sequence, and the m_Animating flag stops a back
 * press from starting a second hide while one is running.
 */
using System;
using System.Collections;
using UnityEngine;

public class MenuOptions : IMenu
{
	public ButtonEventHandler BackButton;
	public ButtonEventHandler PrivacyPolicyButton;
	public ButtonEventHandler SendFeedbackButton;
	public ButtonEventHandler ConsentFormButton;

	public UISlider SensitivitySlider;
	public UISlider SoundSlider;
	public UISlider MusicSlider;

	public GameObject SensParent, SoundParent, MusicParent, ButtonParentObject;

	public UILabel versionText;

	private bool m_UsingBasicShaders;

	// Animation values
	float TabXOffscreenOffset = 768f;

	// Use this for initialization
	void Start ()
	{
		// Cleared first so the label stays empty if the version text asset cannot be loaded.
		versionText.text = "";
		var text = Resources.Load<TextAsset>("version");
		if (text != null)
		{
			versionText.text = text.text;
		}

		BackButton.onTouchUpInside += BackButtonOnClick;
		PrivacyPolicyButton.onTouchUpInside += PrivacyPolicyButton_onTouchUpInside;
		SendFeedbackButton.onTouchUpInside += FeedbackButtonOnClick;
		ConsentFormButton.onTouchUpInside += ConsentFormOnClick;

		SensitivitySlider.sliderValue = PlayerData.Sensitivity;
		// No event receiver, so dragging this slider does nothing until BackButtonOnClick reads
		// its value.
		SensitivitySlider.eventReceiver = null;
		SensitivitySlider.functionName = string.Empty;

		SoundSlider.sliderValue = PlayerData.Sound;
		SoundSlider.eventReceiver = null;
		SoundSlider.functionName = string.Empty;

		MusicSlider.sliderValue = PlayerData.Music;
		// NGUI sends OnMusicSliderChanged to this GameObject, so music volume follows the slider
		// live.
		MusicSlider.eventReceiver = gameObject;
		MusicSlider.functionName = "OnMusicSliderChanged";
		// Applies the stored music volume to the camera's audio right away, before any drag.
		CameraManager.Instance.MainCamera.audio.volume = MusicSlider.sliderValue;

		TabXOffscreenOffset = Mathf.Max(TabXOffscreenOffset, Screen.width);
	}

	void PrivacyPolicyButton_onTouchUpInside(object sender, EventArgs e)
	{
		Application.OpenURL("https://studio.example/privacy-policy");
	}

	public override void Show()
	{
		// show consent form or not
		NGUITools.SetActive(ConsentFormButton.gameObject, NMenuManager.Manager.GetConsentForm().isInEEAOrUnknown);

		// Resyncs the sliders to stored values on every open, not just in Start.
		SensitivitySlider.sliderValue = PlayerData.Sensitivity;
		SoundSlider.sliderValue = PlayerData.Sound;
		MusicSlider.sliderValue = PlayerData.Music;
		base.Show();
		StartCoroutine(AnimatedShow());
	}

	IEnumerator AnimatedShow()
	{
		m_Animating = true;
		// Start positions: panels sit offscreen to the right at their final Y, buttons sit 280
		// below. The tweens then bring them into place.
		ButtonParentObject.transform.localPosition = new Vector3(0, -280, 0);
		SensParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, -300, 0);
		SoundParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, -500, 0);
		MusicParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, -700, 0);

		AVUtility.TweenPositionEaseInOut(SensParent, 0.4f,new Vector3(0, -300,0));
		// A 0.04 s stagger between panels, so the full sequence takes about 0.48 s before
		// m_Animating clears.
		yield return new WaitForSeconds(0.04f);
		AVUtility.TweenPositionEaseInOut(SoundParent,0.4f, new Vector3(0, -500,0));
		yield return new WaitForSeconds(0.04f);
		AVUtility.TweenPositionEaseInOut(MusicParent, 0.4f, new Vector3(0, -700,0));
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, new Vector3(0, 0, 0));
		yield return new WaitForSeconds(0.4f);
		m_Animating = false;
	}

	IEnumerator AnimatedHide(Action finishAction)
	{
		m_Animating = true;
		AVUtility.TweenPositionEaseInOut(SensParent, 0.4f, new Vector3(NMenuManager.TabXOffscreenOffset, -300, 0));
		yield return new WaitForSeconds(0.04f);
		AVUtility.TweenPositionEaseInOut(SoundParent, 0.4f, new Vector3(NMenuManager.TabXOffscreenOffset, -500, 0));
		yield return new WaitForSeconds(0.04f);
		AVUtility.TweenPositionEaseInOut(MusicParent, 0.4f, new Vector3(NMenuManager.TabXOffscreenOffset, -700, 0));
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, 0.4f, new Vector3(0, -280, 0)); 
		yield return new WaitForSeconds(0.4f);
		// The callback (a menu pop from BackButtonOnClick) runs after the tweens have had their
		// 0.4 s, and before m_Animating is cleared.
		finishAction();
		m_Animating = false;
	}

	private void BackButtonOnClick(object sender, EventArgs e)
	{
		// Only changed values are saved and tracked. The event label is rounded to one decimal,
		// e.g. 0.4567 becomes "0.5".
		if (PlayerData.Sensitivity != SensitivitySlider.sliderValue)
		{
			PlayerData.Sensitivity = SensitivitySlider.sliderValue;
			Flurry.TrackEvent("LeanChanged", Math.Round(SensitivitySlider.sliderValue, 1).ToString(), "Lean");
		}
		if (PlayerData.Sound != SoundSlider.sliderValue)
		{
			PlayerData.Sound = SoundSlider.sliderValue;
			GameData.OptionSoundVolume = SoundSlider.sliderValue;
			Flurry.TrackEvent("SoundChanged", Math.Round(SoundSlider.sliderValue, 1).ToString(), "Sound");
		}
		if (PlayerData.Music != MusicSlider.sliderValue)
		{
			PlayerData.Music = MusicSlider.sliderValue;
			GameData.OptionMusicVolume = MusicSlider.sliderValue;
			Flurry.TrackEvent("MusicChanged", Math.Round(MusicSlider.sliderValue, 1).ToString(), "Music");		
		}
		// Settings are saved even mid-animation. Only the sound, hide and pop are skipped while a
		// show or hide is running.
		if(!m_Animating)
		{
			AudioManager.PlayMenuBack();
			StartCoroutine(AnimatedHide(() =>
			{
				NMenuManager.Manager.PopMenu();
			}));
		}
	}

	private void FeedbackButtonOnClick(object sender, EventArgs e)
	{
		SendEmail();
	}

	private void ConsentFormOnClick(object sender, EventArgs e)
	{
		NMenuManager.Manager.DisplayConsentForm();
	}

	private void SendEmail()
	{
		string email = "";
		string subject = MyEscapeURL("Angry Gran Run: Feedback (" + AGTheme.GetStandardVersion() + ")");
		// Spaces are stripped instead of escaped, and the device fields are joined with '='.
		string body = (SystemInfo.operatingSystem + "=" + SystemInfo.deviceModel + "=" + SystemInfo.graphicsDeviceVendor + "=" + SystemInfo.graphicsDeviceName).Replace(" ", string.Empty);
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	public override void OnBackButtonPressed()
	{
		// The hardware back button takes the same save-then-hide path as the on-screen button.
		BackButtonOnClick(null, null);
	}

	public void OnMusicSliderChanged(object val)
	{
		// NGUI passes the slider value boxed as object; it is unboxed to float here.
		CameraManager.Instance.MainCamera.audio.volume = (float) val;
	}

	public override string ToString ()
	{
		return string.Format ("Options");
	}
}
