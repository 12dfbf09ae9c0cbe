// Stand-in for the Unity engine: Input (touches, keys, mouse, accelerometer) fed by the player loop's typed commands.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unity also has Stationary = 2, which this stub lacks, so the numbering skips 2.
	/// </summary>
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		private int m_FingerId;
		private Vector2 m_Position;
		private int m_TapCount;
		private TouchPhase m_Phase;

		internal Touch(int fingerId, Vector2 position, TouchPhase phase, int tapCount)
		{
			m_FingerId = fingerId;
			m_Position = position;
			m_TapCount = tapCount;
			m_Phase = phase;
		}

		public int fingerId { get { return m_FingerId; } set { m_FingerId = value; } }
		public Vector2 position { get { return m_Position; } set { m_Position = value; } }
		public int tapCount { get { return m_TapCount; } set { m_TapCount = value; } }
		public TouchPhase phase { get { return m_Phase; } set { m_Phase = value; } }
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Home = 278,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	public static class Input
	{
		private static Touch[] s_Touches = new Touch[0];
		private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		private static readonly bool[] s_MouseDown = new bool[3];
		private static readonly bool[] s_MouseHeld = new bool[3];
		private static readonly bool[] s_MouseUp = new bool[3];
		private static Vector3 s_Acceleration = new Vector3(0f, 0f, -1f);

		#region Touches
		public static Touch[] touches
		{
			get { return (Touch[])s_Touches.Clone(); }
		}

		public static int touchCount
		{
			get { return s_Touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_Touches.Length)
				throw new ArgumentException("Index out of bounds.");
			return s_Touches[index];
		}
		#endregion

		#region Keys and mouse
		/// <summary>
		/// Only the down queries are public here. s_Held, s_Up, s_MouseHeld and s_MouseUp are kept
		/// but have no getter, while Unity also offers GetKey, GetKeyUp, GetMouseButton and
		/// GetMouseButtonUp.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }

		public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_MouseDown[button]; }
		#endregion

		public static Vector3 acceleration
		{
			get { return s_Acceleration; }
		}

		#region Feeding (player loop)
		/// <summary>Sets the touches of the next frame; mouse button 0 follows the first one.</summary>
		internal static void SetTouches(params Touch[] touches)
		{
			s_Touches = touches ?? new Touch[0];
			for (int i = 0; i < 3; i++)
			{
				s_MouseDown[i] = false;
				s_MouseUp[i] = false;
			}
			if (s_Touches.Length > 0)
			{
				Touch t = s_Touches[0];
				s_MouseDown[0] = t.phase == TouchPhase.Began;
				s_MouseUp[0] = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
				s_MouseHeld[0] = !s_MouseUp[0];
			}
			else
			{
				s_MouseHeld[0] = false;
			}
		}

		internal static void PressKey(KeyCode key)
		{
			s_Down.Add(key);
			s_Held.Add(key);
		}

		internal static void ReleaseKeys()
		{
			s_Down.Clear();
			foreach (KeyCode k in s_Held)
				s_Up.Add(k);
			s_Held.Clear();
		}

		internal static void ClearKeyUps()
		{
			s_Up.Clear();
		}

		internal static void SetTilt(float x)
		{
			s_Acceleration = new Vector3(x, s_Acceleration.y, s_Acceleration.z);
		}

		internal static void Reset()
		{
			s_Touches = new Touch[0];
			s_Down.Clear();
			s_Held.Clear();
			s_Up.Clear();
			for (int i = 0; i < 3; i++)
			{
				s_MouseDown[i] = false;
				s_MouseHeld[i] = false;
				s_MouseUp[i] = false;
			}
			s_Acceleration = new Vector3(0f, 0f, -1f);
		}
		#endregion
	}
}
