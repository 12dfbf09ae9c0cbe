// Stand-in for the Unity engine (the device side, not part of Unity): the native message box, shown as printed lines and answered by the typed command "answer yes|no".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The device's native dialog. Showing prints "[MessageBox] title: message (yes/no)" or "(ok)";
	/// the box counts as showing until answered. A box shown while another is open waits behind it.
	/// </summary>
	public static class NativeMessageBox
	{
		private sealed class Box
		{
			public string Title;
			public string Message;
			public bool YesNo;
			public Action<bool> Answered;
			public bool Printed;
		}

		private static readonly List<Box> s_Boxes = new List<Box>();

		public static void Show(string title, string message, bool yesNo, Action<bool> answered)
		{
			Box box = new Box();
			box.Title = title ?? "";
			box.Message = message ?? "";
			box.YesNo = yesNo;
			box.Answered = answered;
			s_Boxes.Add(box);
			if (s_Boxes.Count == 1)
				Print(box);
		}

		public static bool IsShowing
		{
			get { return s_Boxes.Count > 0; }
		}

		/// <summary>Presses a button of the open box (yes or ok: true). False when none is open.</summary>
		internal static bool Answer(bool yes)
		{
			if (s_Boxes.Count == 0)
				return false;
			Box box = s_Boxes[0];
			s_Boxes.RemoveAt(0);
			if (box.Answered != null)
			{
				try
				{
					box.Answered(yes);
				}
				catch (Exception e)
				{
					EngineCore.ReportException(e);
				}
			}
			if (s_Boxes.Count > 0)
				Print(s_Boxes[0]);
			return true;
		}

		private static void Print(Box box)
		{
			if (box.Printed)
				return;
			box.Printed = true;
			EngineCore.WriteLine("[MessageBox] " + box.Title + ": " + box.Message + (box.YesNo ? " (yes/no)" : " (ok)"));
		}

		internal static void Reset()
		{
			s_Boxes.Clear();
		}
	}
}
