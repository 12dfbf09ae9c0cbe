using UnityEngine;

/// <summary>
/// Spins the object once all the way round its axis when StartRotation is called.
/// </summary>
public class FullRotate : MonoBehaviour
{
	public float Duration = 1.0f;
	public Vector3 Axis = new Vector3(0, 1, 0);

	private float m_AngleTurned;
	private bool m_IsRotating;

	public void StartRotation()
	{
		m_AngleTurned = 0.0f;
		m_IsRotating = true;
	}

	void Update()
	{
		if (!m_IsRotating)
		{
			return;
		}

		// The last step is cut short so the object ends exactly where it started.
		float step = 360.0f * Time.deltaTime / Duration;
		if (m_AngleTurned + step >= 360.0f)
		{
			step = 360.0f - m_AngleTurned;
			m_IsRotating = false;
		}

		m_AngleTurned += step;
		transform.Rotate(Axis, step);
	}
}
