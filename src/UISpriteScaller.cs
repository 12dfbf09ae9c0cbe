using UnityEngine;

/// <summary>
/// Stretches a sprite, keeping its shape, until it covers the whole screen.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class UISpriteScaller : MonoBehaviour
{
	public void ScaleImage()
	{
		UISprite sprite = GetComponent<UISprite>();
		sprite.MakePixelPerfect();

		// The UI is laid out at the root's fixed height, so the screen's width is scaled to it.
		float screenHeight = Screen.height;
		UIRoot root = FindObjectOfType(typeof(UIRoot)) as UIRoot;
		if (root != null && root.manualHeight > 0)
		{
			screenHeight = root.manualHeight;
		}
		float screenWidth = screenHeight * Screen.width / Screen.height;

		Vector3 size = sprite.transform.localScale;
		if (size.x <= 0.0f || size.y <= 0.0f)
		{
			return;
		}

		float scale = Mathf.Max(screenWidth / size.x, screenHeight / size.y);
		sprite.transform.localScale = new Vector3(size.x * scale, size.y * scale, size.z);
	}
}
