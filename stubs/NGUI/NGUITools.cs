// Stand-in for NGUI: NGUITools and NGUIMath, NGUI's static helpers.
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Activates or deactivates the object; a null (or destroyed) object is left alone.
	/// </summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null)
		{
			return;
		}
		go.SetActive(state);
	}
}

public static class NGUIMath
{
	/// <summary>
	/// Bounds of every widget under child (child included), in root's local space. Each widget
	/// covers its relativeSize around its position, scaled by its transform.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0)
		{
			return new Bounds(Vector3.zero, Vector3.zero);
		}
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget widget in widgets)
		{
			Vector2 half = widget.relativeSize * 0.5f;
			for (int corner = 0; corner < 4; corner++)
			{
				Vector3 local = new Vector3(corner < 2 ? -half.x : half.x, corner % 2 == 0 ? -half.y : half.y, 0f);
				Vector3 p = root.InverseTransformPoint(widget.transform.TransformPoint(local));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}

	/// <summary>
	/// Bounds of every widget under trans, in its own local space.
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		return CalculateRelativeWidgetBounds(trans, trans);
	}
}
