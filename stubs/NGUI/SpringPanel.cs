// Stand-in for NGUI: SpringPanel, which springs a clipped panel to a position (a scroll).
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	private float m_Threshold;

	/// <summary>
	/// Starts (or redirects) the spring on go towards local position pos; strength is how fast.
	/// </summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel>();
		if (spring == null)
		{
			spring = go.AddComponent<SpringPanel>();
		}
		spring.target = pos;
		spring.strength = strength;
		if (!spring.enabled)
		{
			spring.m_Threshold = 0f;
			spring.enabled = true;
		}
		return spring;
	}

	/// <summary>
	/// Moves the panel part of the way to the target each frame (game time) and its clip range
	/// the other way, so the content scrolls; stops when within 0.5% of the starting distance.
	/// </summary>
	void Update()
	{
		Vector3 before = transform.localPosition;
		if (m_Threshold == 0f)
		{
			m_Threshold = (target - before).magnitude * 0.005f;
		}
		// NGUI's spring: per millisecond, a 0.001 * strength share of the remaining distance.
		int milliseconds = Mathf.RoundToInt(Mathf.Min(Time.deltaTime, 1f) * 1000f);
		float share = 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), milliseconds);
		Vector3 after = before + (target - before) * share;
		if ((after - target).magnitude <= m_Threshold)
		{
			after = target;
			enabled = false;
		}
		transform.localPosition = after;

		foreach (UIPanel panel in GetComponents<UIPanel>())
		{
			Vector4 clip = panel.clipRange;
			clip.x -= after.x - before.x;
			clip.y -= after.y - before.y;
			panel.clipRange = clip;
		}
	}
}
