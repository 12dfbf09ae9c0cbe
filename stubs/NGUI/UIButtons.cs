// Stand-in for NGUI: UIImageButton and UIButtonScale, the looks of a button when hovered or pressed.
using UnityEngine;

/// <summary>
/// A button showing one of three sprites on target. Only the settings: a tap (OnClick) does not
/// change the look, and no hover or press reaches it here.
/// </summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}

/// <summary>
/// A button that scales itself when hovered or pressed. Only the settings: no hover or press
/// reaches it here.
/// </summary>
public class UIButtonScale : MonoBehaviour
{
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;
}
