// Stand-in for NGUI: UISlider, a bar the player drags to set a value from 0 to 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	/// <summary>Object told of every change of the value.</summary>
	public GameObject eventReceiver;

	/// <summary>Method called on eventReceiver with the new value (as an object); empty for none.</summary>
	public string functionName = "OnSliderChange";

	private float m_Value = 1f;

	/// <summary>
	/// The value, clamped to 0..1. Setting a different value sends functionName to eventReceiver.
	/// </summary>
	public float sliderValue
	{
		get { return m_Value; }
		set
		{
			float newValue = Mathf.Clamp01(value);
			if (newValue == m_Value)
			{
				return;
			}
			m_Value = newValue;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, (object)m_Value);
			}
		}
	}
}
