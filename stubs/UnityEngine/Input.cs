// Stand-in for the Unity engine: Input (touches, keys, mouse, accelerometer) fed by the player loop's typed commands.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		private int m_FingerId;
		private Vector2 m_Position;
		private Vector2 m_DeltaPosition;
		private float m_DeltaTime;
		private int m_TapCount;
		private TouchPhase m_Phase;

		internal Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase, int tapCount)
		{
			m_FingerId = fingerId;
			m_Position = position;
			m_DeltaPosition = deltaPosition;
			m_DeltaTime = EngineCore.FrameSeconds;
			m_TapCount = tapCount;
			m_Phase = phase;
		}

		public int fingerId { get { return m_FingerId; } set { m_FingerId = value; } }
		public Vector2 position { get { return m_Position; } set { m_Position = value; } }
		public Vector2 rawPosition { get { return m_Position; } }
		public Vector2 deltaPosition { get { return m_DeltaPosition; } set { m_DeltaPosition = value; } }
		public float deltaTime { get { return m_DeltaTime; } set { m_DeltaTime = value; } }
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
		private static Vector3 s_MousePosition;
		private static Vector3 s_Acceleration = new Vector3(0f, 0f, -1f);

		public static bool multiTouchEnabled { get; set; } = true;
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static bool compensateSensors { get; set; } = true;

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
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

		public static bool GetKeyDown(string name) { KeyCode k; return TryKey(name, out k) && GetKeyDown(k); }
		public static bool GetKey(string name) { KeyCode k; return TryKey(name, out k) && GetKey(k); }
		public static bool GetKeyUp(string name) { KeyCode k; return TryKey(name, out k) && GetKeyUp(k); }

		private static bool TryKey(string name, out KeyCode key)
		{
			return Enum.TryParse(name, true, out key);
		}

		public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_MouseDown[button]; }
		public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_MouseHeld[button]; }
		public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && s_MouseUp[button]; }

		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static bool anyKey
		{
			get { return s_Held.Count > 0 || s_MouseHeld[0]; }
		}

		public static bool anyKeyDown
		{
			get { return s_Down.Count > 0 || s_MouseDown[0]; }
		}

		public static float GetAxis(string axisName)
		{
			return 0f;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return false;
		}
		#endregion

		public static Vector3 acceleration
		{
			get { return s_Acceleration; }
		}

		public static DeviceOrientation deviceOrientation
		{
			get { return DeviceOrientation.Portrait; }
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
				s_MousePosition = new Vector3(t.position.x, t.position.y, 0f);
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
			s_MousePosition = Vector3.zero;
			s_Acceleration = new Vector3(0f, 0f, -1f);
		}
		#endregion
	}
}
