using System;
using UnityEngine;

/// <summary>
/// Button that reports its buttonHandlerID, so one listener can serve several buttons. NGUI
/// delivers OnClick on release, so both events are raised then.
/// </summary>
[RequireComponent(typeof(Collider))]
public class ButtonHandler : MonoBehaviour
{
	public int buttonHandlerID;

	public event Action<int> buttonClickEventCustom;
	public event Action<int> buttonReleaseEventCustom;

	private void OnClick()
	{
		if (buttonClickEventCustom != null)
		{
			buttonClickEventCustom(buttonHandlerID);
		}

		if (buttonReleaseEventCustom != null)
		{
			buttonReleaseEventCustom(buttonHandlerID);
		}
	}
}
