using System;
using UnityEngine;

public enum AVMsgBoxType
{
	OK,
	YES_NO
}

public enum AVMsgBoxResponse
{
	YES,
	NO
}

/// <summary>
/// Message boxes shown through the device's native dialog. One box is open at a time until the
/// player answers it.
/// </summary>
public static class AVMsgBox
{
	/// <summary>
	/// Shows a box with a single OK button and no callback.
	/// </summary>
	public static void Show(string title, string message)
	{
		Show(title, message, AVMsgBoxType.OK, null);
	}

	/// <summary>
	/// The callback gets YES for the OK or Yes button and NO for the No button. It may be null.
	/// </summary>
	public static void Show(string title, string message, AVMsgBoxType type, Action<AVMsgBoxResponse> response)
	{
		NativeMessageBox.Show(title, message, type == AVMsgBoxType.YES_NO, delegate(bool answeredYes)
		{
			if (response != null)
			{
				response(answeredYes ? AVMsgBoxResponse.YES : AVMsgBoxResponse.NO);
			}
		});
	}

	/// <summary>
	/// True from Show until the player answers.
	/// </summary>
	public static bool IsShowingDialog()
	{
		return NativeMessageBox.IsShowing;
	}
}
