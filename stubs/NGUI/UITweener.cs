// Stand-in for NGUI: UITweener, the base of the tweens, which move a value over time.
using UnityEngine;

/// <summary>
/// Moves a value from its start to its end over duration seconds of game time, eased by method
/// and shaped by animationCurve, then disables itself. Played backwards it runs from end to start.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public Method method = Method.Linear;

	/// <summary>Maps the eased factor (0 to 1) to the share of the way from start to end.</summary>
	public AnimationCurve animationCurve = LinearCurve();

	/// <summary>Seconds from start to end.</summary>
	public float duration = 1f;

	private float m_Factor;
	private bool m_Forward = true;

	/// <summary>
	/// Every frame (game time): advances the factor and applies it; at the end, applies the end
	/// value and disables itself.
	/// </summary>
	void Update()
	{
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		m_Factor += m_Forward ? step : -step;
		if (m_Factor >= 1f || m_Factor <= 0f)
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			Sample(m_Factor, true);
			enabled = false;
		}
		else
		{
			Sample(m_Factor, false);
		}
	}

	/// <summary>
	/// Back to the beginning of the current direction, applying that value at once.
	/// </summary>
	public void Reset()
	{
		m_Factor = m_Forward ? 0f : 1f;
		Sample(m_Factor, false);
	}

	/// <summary>
	/// Plays on from where it is, towards the end (forward) or back to the start.
	/// </summary>
	public void Play(bool forward)
	{
		m_Forward = forward;
		enabled = true;
	}

	/// <summary>
	/// Applies factor (0 = start, 1 = end) eased by method and shaped by the curve.
	/// </summary>
	public void Sample(float factor, bool isFinished)
	{
		float value = Mathf.Clamp01(factor);
		if (method == Method.EaseIn)
		{
			value = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - value));
		}
		else if (method == Method.EaseOut)
		{
			value = Mathf.Sin(0.5f * Mathf.PI * value);
		}
		else if (method == Method.EaseInOut)
		{
			const float TWO_PI = Mathf.PI * 2f;
			value = value - Mathf.Sin(value * TWO_PI) / TWO_PI;
		}
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(value) : value, isFinished);
	}

	/// <summary>Applies the share of the way from start (0) to end (1).</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// The tween of type T on go (added if missing), set to run forward from its start over
	/// duration seconds with the linear curve, and enabled. The caller sets the start and end.
	/// </summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>();
		if (tween == null)
		{
			tween = go.AddComponent<T>();
		}
		tween.duration = duration;
		tween.m_Factor = 0f;
		tween.m_Forward = true;
		tween.animationCurve = LinearCurve();
		tween.enabled = true;
		return tween;
	}

	/// <summary>
	/// After Begin: a tween of no duration applies its end value at once and stops.
	/// </summary>
	protected void FinishIfInstant()
	{
		if (duration <= 0f)
		{
			Sample(1f, true);
			enabled = false;
		}
	}

	/// <summary>NGUI's default curve: a straight line from (0, 0) to (1, 1).</summary>
	private static AnimationCurve LinearCurve()
	{
		return new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	}
}
