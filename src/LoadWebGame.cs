/*
 * Web loading screen. It hides its label and spinners, stretches the background to cover the
 * screen, and tweens the loader from near-zero scale up to full size. A progress bar then fills
 * over a fixed six seconds, and only after that does loading of the Demo scene begin. The bar runs
 * on a timer, not on the real load progress. The Box10 button opens a link through
 * MenuWebBranding.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoadWebGame : MonoBehaviour
{
	public UISprite backgroundTexture;
	public GameObject LoaderParent;
	public UILabel loadingLabel;
	public UISprite loadingRotationSpriteOne;
	public UISprite loadingRotationSpriteTwo;
	public UIFilledSprite loadingBar;
	public ButtonEventHandler Box10Button;
	
	private const float RotationSpeed = 6;
	
	void Start ()
	{		
		NGUITools.SetActive(loadingLabel.gameObject, false);
		NGUITools.SetActive(loadingRotationSpriteOne.gameObject, false);
		NGUITools.SetActive(loadingRotationSpriteTwo.gameObject, false);

		Box10Button.onTouchUpInside += OnBox10Click;

		loadingBar.fillAmount = 0;
		
		DrawingSettings.DetectDimensions();
		
		float width, height, amount;

		width = backgroundTexture.transform.localScale.x;
		height = backgroundTexture.transform.localScale.y;
		
		// Scales uniformly to the screen width first. If the height still falls short, it scales
		// again by the height ratio so both axes cover the screen. Example: 1024x768 on a
		// 1280x1024 screen gives 1280x960, then 1024/960 gives about 1365x1024.
		amount = Screen.width / width;
		
		backgroundTexture.transform.localScale = new Vector3( width * amount, height * amount, 1);
		
		width = backgroundTexture.transform.localScale.x;
		height = backgroundTexture.transform.localScale.y;

		if (height < Screen.height)
		{
			amount = Screen.height / height;

			backgroundTexture.transform.localScale = new Vector3( width * amount, height * amount, 1);
		}

		Application.targetFrameRate = 60;

		// The loader starts almost invisible so the tween in Load can grow it to Vector3.one.
		LoaderParent.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
		
		StartCoroutine(Load ());
	}

	private void OnBox10Click(object sender, EventArgs e)
	{
		MenuWebBranding.OpenBox10Link();
	}


	IEnumerator FillLoadingBar (float barLoadingTime)
	{
		float barTimeCounter = 0;
		
		while (barTimeCounter < barLoadingTime)
		{
			barTimeCounter += Time.deltaTime;
			// The fill is elapsed time over total time, so 3 seconds into a 6-second fill gives
			// 0.5. The last frame can pass the end time, which is why the bar is set to exactly 1
			// after the loop.
			loadingBar.fillAmount = 1/barLoadingTime * barTimeCounter;
			
			yield return new WaitForEndOfFrame();
		}
		
		loadingBar.fillAmount = 1;
	}

	
	IEnumerator Load ()
	{
		yield return new WaitForSeconds(0.25f);

		AVUtility.TweenScaleEaseInOut(LoaderParent, 0.75f, Vector3.one);
		
		yield return new WaitForSeconds(0.75f);
		
		// Yielding on the nested coroutine holds the scene load until the full six-second fill has
		// finished.
		yield return StartCoroutine(FillLoadingBar(6));
		
		NGUITools.SetActive(loadingLabel.gameObject, true);
		NGUITools.SetActive(loadingRotationSpriteOne.gameObject, true);
		NGUITools.SetActive(loadingRotationSpriteTwo.gameObject, true);
		
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		AsyncOperation loading = Application.LoadLevelAsync("Demo");

		if (loading != null)
		{
			// Polls once per frame until the async load reports progress 1.
			while (loading.progress < 1)
			{
				yield return new WaitForEndOfFrame();
			}
		}
	}
	
	
	void Update()
	{
		loadingRotationSpriteOne.transform.Rotate(new Vector3(0, 0, 1), RotationSpeed * Time.deltaTime);
		loadingRotationSpriteTwo.transform.Rotate(new Vector3(0, 0, 1), (-RotationSpeed) * Time.deltaTime);
	}
}
