// Stand-in for NGUI: TweenColor, which tweens the colour of a widget.
using UnityEngine;

/// <summary>
/// Tweens the colour of the first widget on its object or under it; with none there is nothing
/// to change.
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color color
	{
		get
		{
			UIWidget widget = GetComponentInChildren<UIWidget>();
			return widget != null ? widget.color : Color.black;
		}
		set
		{
			UIWidget widget = GetComponentInChildren<UIWidget>();
			if (widget != null)
			{
				widget.color = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		color = Color.Lerp(from, to, factor);
	}

	/// <summary>
	/// Tweens the colour on go from what it is to color over duration seconds.
	/// </summary>
	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tween = Begin<TweenColor>(go, duration);
		tween.from = tween.color;
		tween.to = color;
		tween.FinishIfInstant();
		return tween;
	}
}
