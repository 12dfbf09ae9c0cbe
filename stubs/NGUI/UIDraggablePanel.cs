// Stand-in for NGUI: UIDraggablePanel, a clipped panel whose content the player scrolls.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	/// <summary>
	/// Scrolls the content to a fraction of its range: x from left (0) to right (1), y from top (0)
	/// to bottom (1). The clip range moves; with updateScrollbars false the panel's transform also
	/// moves the other way so the view stays put on screen, as in NGUI. Stops a spring in progress.
	/// Content no larger than zero in either direction leaves everything as it is.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		foreach (SpringPanel spring in GetComponents<SpringPanel>())
		{
			spring.enabled = false;
		}

		UIPanel[] panels = GetComponents<UIPanel>();
		UIPanel panel = panels.Length > 0 ? panels[0] : null;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		if (panel == null || b.size.x == 0f || b.size.y == 0f)
		{
			return;
		}
		Vector4 clip = panel.clipRange;
		Vector3 min = b.center - b.size * 0.5f;
		Vector3 max = b.center + b.size * 0.5f;
		float left = min.x + clip.z * 0.5f;
		float right = max.x - clip.z * 0.5f;
		float bottom = min.y + clip.w * 0.5f;
		float top = max.y - clip.w * 0.5f;
		float clipX = Mathf.Lerp(left, right, x);
		float clipY = Mathf.Lerp(top, bottom, y);

		if (!updateScrollbars)
		{
			Vector3 position = transform.localPosition;
			position.x += clip.x - clipX;
			position.y += clip.y - clipY;
			transform.localPosition = position;
		}
		clip.x = clipX;
		clip.y = clipY;
		panel.clipRange = clip;
	}
}
