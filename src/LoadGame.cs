/*
 * Loading scene that scales its background, caps the frame rate at 60 and starts loading the Demo
 * scene asynchronously at low background priority. Meanwhile Update spins two sprites in opposite
 * directions at 6 degrees per second.
 */
using UnityEngine;
using System.Collections;

public class LoadGame : MonoBehaviour
{
	public UISpriteScaller backgroundTexture;
	public UISprite loadingRotationSpriteOne;
	public UISprite loadingRotationSpriteTwo;
	
	private const float RotationSpeed = 6;

	void Start ()
	{
		backgroundTexture.ScaleImage();

		Application.targetFrameRate = 60;

		StartCoroutine(Load ());
	}
	
	IEnumerator Load ()
	{
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		AsyncOperation loading = Application.LoadLevelAsync("Demo");

		yield return loading;
	}
	
	
	void Update()
	{
		loadingRotationSpriteOne.transform.Rotate(new Vector3(0, 0, 1), RotationSpeed * Time.deltaTime);
		loadingRotationSpriteTwo.transform.Rotate(new Vector3(0, 0, 1), (-RotationSpeed) * Time.deltaTime);
	}
}
