// Stand-in for NGUI: TweenAlpha, which tweens the alpha of a panel or of a widget.
using UnityEngine;

/// <summary>
/// Tweens the alpha of the UIPanel on its object, or else of the first widget on it or under it;
/// with neither there is nothing to change.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float alpha
	{
		get
		{
			UIPanel panel;
			UIWidget widget;
			Find(out panel, out widget);
			if (panel != null)
			{
				return panel.alpha;
			}
			return widget != null ? widget.alpha : 0f;
		}
		set
		{
			UIPanel panel;
			UIWidget widget;
			Find(out panel, out widget);
			if (panel != null)
			{
				panel.alpha = value;
			}
			else if (widget != null)
			{
				widget.alpha = value;
			}
		}
	}

	private void Find(out UIPanel panel, out UIWidget widget)
	{
		UIPanel[] panels = GetComponents<UIPanel>();
		panel = panels.Length > 0 ? panels[0] : null;
		widget = panel == null ? GetComponentInChildren<UIWidget>() : null;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	/// <summary>
	/// Tweens the alpha on go from what it is to alpha over duration seconds.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.alpha;
		tween.to = alpha;
		tween.FinishIfInstant();
		return tween;
	}
}
