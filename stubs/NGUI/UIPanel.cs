// Stand-in for NGUI: UIPanel, which draws (and clips) the widgets under it.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public delegate void OnChangeDelegate();

	/// <summary>
	/// Called after the panel has moved or its clipping changed (NGUI: its geometry was rebuilt),
	/// and once when it is first drawn.
	/// </summary>
	public OnChangeDelegate onChange;

	private Vector4 m_ClipRange;
	private float m_Alpha = 1f;
	private bool m_Drawn;
	private Vector3 m_LastPosition;
	private Vector4 m_LastClipRange;

	/// <summary>
	/// Clipping rectangle: x, y are its centre and z, w its size, in the panel's local space.
	/// </summary>
	public Vector4 clipRange
	{
		get { return m_ClipRange; }
		set { m_ClipRange = value; }
	}

	public float alpha
	{
		get { return m_Alpha; }
		set { m_Alpha = Mathf.Clamp01(value); }
	}

	void LateUpdate()
	{
		Vector3 position = transform.position;
		bool changed = !m_Drawn
			|| position.x != m_LastPosition.x || position.y != m_LastPosition.y || position.z != m_LastPosition.z
			|| m_ClipRange.x != m_LastClipRange.x || m_ClipRange.y != m_LastClipRange.y
			|| m_ClipRange.z != m_LastClipRange.z || m_ClipRange.w != m_LastClipRange.w;
		m_Drawn = true;
		m_LastPosition = position;
		m_LastClipRange = m_ClipRange;
		if (changed && onChange != null)
		{
			onChange();
		}
	}
}
