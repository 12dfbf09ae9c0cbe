using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UIRoot))]
public class NGUIResolutionManager : MonoBehaviour {
	public enum RatioType {
		r4x3 = 0,
		r3x2 = 1,
		r16x9 = 2
	}

	public static RatioType CurrentRatioType;

	private bool m_TakingScreenshot;

	private void Awake() {
		UIRoot root = GetComponent<UIRoot>();
		root.gameObject.SetActive(true);

		CurrentRatioType = GetRatioType();

		// The manual height follows the screen shape.
		switch (CurrentRatioType) {
			case RatioType.r3x2:
				root.manualHeight = 960;
				break;
			case RatioType.r4x3:
				root.manualHeight = 1024;
				break;
			case RatioType.r16x9:
				root.manualHeight = 1136;
				break;
		}
	}

	public RatioType GetRatioType() {
		return RatioType.r16x9;
	}

	void Update() {
		
	}

	public void TakeScreenshot() {
		StartCoroutine(Async_TakeScreenshot());
	}

	IEnumerator Async_TakeScreenshot() {
		m_TakingScreenshot = true;

		Camera cam = GetComponentInChildren<Camera>();
		// Disabling the camera's object removes the UI from the frame that is captured after the
		// wait.
		cam.gameObject.SetActive(false);

		// Wait for a frame to elapse so the screen can update
		yield return new WaitForEndOfFrame();

		// Take the screenshot
		SaveScreenshot();

		// Wait for a frame before applying the UI again
		yield return new WaitForEndOfFrame();

		// Activate the UI
		cam.gameObject.SetActive(true);

		m_TakingScreenshot = false;
	}

	// Save the screenshot in a specific folder
	public static void SaveScreenshot() {
		string path = "Screenshots/Game/" + AGTheme.GetStandardVersion();
		// CreateDirectory also makes any missing parent folders, and does nothing if the folder
		// already exists.
		System.IO.Directory.CreateDirectory(path);
		// CaptureScreenshot's second argument is a size multiplier, so the saved PNG is twice the
		// screen size. The timestamp goes into the file name, so shots taken in the same second
		// overwrite each other.
		Application.CaptureScreenshot(path + "/AngryGranRun" + System.DateTime.Now.ToString("-yyy-MMM-d-HH-mm-ss") + ".png", 2);
	}
}
