// Stand-in for the Unity engine's player (not part of Unity's API): the scene list, the frame loop
// and the typed commands that stand in for the device's screen and sensors (DESIGN.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Runs the game headless: frames of 1/60 s of game time, driven by commands read one a line.
	/// No frames pass between commands; every command runs at least one frame.
	/// </summary>
	public static class Player
	{
		private const int TapFrames = 5;
		private const int SwipeSteps = 5;
		private const float SwipeStepPixels = 40f;
		private const float DoubleTapSeconds = 0.3f;
		private const int BootFrameLimit = 600;

		private static double s_LastTouchEnd = double.NegativeInfinity;
		private static int s_TapCount;

		/// <summary>Adds a scene to the engine's scene list: Application.LoadLevel(name) runs build.</summary>
		public static void RegisterScene(string name, Action build)
		{
			EngineCore.s_Scenes[name] = build;
		}

		/// <summary>For a scene's builder: the component's field stays empty, as a scene file may leave it.</summary>
		public static void LeaveEmpty(Component component, string field)
		{
			if (component.m_LeftEmpty == null)
				component.m_LeftEmpty = new List<string>();
			component.m_LeftEmpty.Add(field);
		}

		/// <summary>
		/// Reads commands until "quit", the end of input or Application.Quit, printing what the game
		/// logs. First runs the frames a pending scene load needs, and one frame after it so the
		/// scene's Start methods have run. PlayerPrefs are saved at the end.
		/// </summary>
		public static void Run(TextReader input, TextWriter output)
		{
			TextWriter saved = EngineCore.Out;
			EngineCore.Out = output;
			EngineCore.s_QuitRequested = false;
			try
			{
				Boot();
				while (!EngineCore.s_QuitRequested)
				{
					string line = input.ReadLine();
					if (line == null)
						break;
					line = line.Trim();
					if (line.Length == 0 || line.StartsWith("#"))
						continue;
					if (!Execute(line))
						break;
				}
				PlayerPrefs.Save();
			}
			finally
			{
				output.Flush();
				EngineCore.Out = saved;
			}
		}

		/// <summary>For tests: runs the same loop on these commands and returns everything printed.</summary>
		public static string Drive(params string[] commands)
		{
			StringWriter output = new StringWriter();
			output.NewLine = "\n";
			Run(new StringReader(string.Join("\n", commands)), output);
			return output.ToString();
		}

		/// <summary>Runs n frames (stops early when the game quits).</summary>
		public static void RunFrames(int n)
		{
			for (int i = 0; i < n && !EngineCore.s_QuitRequested; i++)
				EngineCore.RunFrame();
		}

		/// <summary>
		/// For tests: destroys every object at once and sets back the clock (time scale 1), input,
		/// message box, log callback and quit flag. The registered scenes stay.
		/// </summary>
		public static void Reset()
		{
			EngineCore.Reset();
			Input.Reset();
			NativeMessageBox.Reset();
			Application.s_LogCallback = null;
			s_LastTouchEnd = double.NegativeInfinity;
			s_TapCount = 0;
		}

		private static void Boot()
		{
			int frames = 0;
			while (EngineCore.LoadPending && frames < BootFrameLimit && !EngineCore.s_QuitRequested)
			{
				EngineCore.RunFrame();
				frames++;
			}
			if (EngineCore.s_FramesSinceLoad == 0 && !EngineCore.s_QuitRequested)
				EngineCore.RunFrame();
		}

		#region Commands
		/// <summary>Runs one command line; false when it was "quit".</summary>
		internal static bool Execute(string line)
		{
			string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			string command = parts[0].ToLowerInvariant();
			string rest = line.Substring(parts[0].Length).Trim();
			float number;
			switch (command)
			{
				case "quit":
					return false;
				case "wait":
					if (!TryNumber(rest, out number) || number < 0f)
						return Usage("wait S");
					RunFrames(Math.Max(1, (int)Math.Round(number * 60.0)));
					return true;
				case "tap":
					Tap(rest);
					return true;
				case "swipe":
					Swipe(rest.ToLowerInvariant());
					return true;
				case "touch":
					float x, y;
					if (parts.Length != 3 || !TryNumber(parts[1], out x) || !TryNumber(parts[2], out y))
						return Usage("touch X Y");
					TouchAt(x, y);
					return true;
				case "tilt":
					if (!TryNumber(rest, out number))
						return Usage("tilt X");
					Input.SetTilt(Mathf.Clamp(number, -1f, 1f));
					RunFrames(1);
					return true;
				case "key":
					Key(rest);
					return true;
				case "answer":
					string answer = rest.ToLowerInvariant();
					if (answer != "yes" && answer != "no")
						return Usage("answer yes|no");
					if (!NativeMessageBox.Answer(answer == "yes"))
						EngineCore.WriteLine("no message box");
					RunFrames(1);
					return true;
				case "background":
					if (!TryNumber(rest, out number) || number < 0f)
						return Usage("background S");
					Background(number);
					return true;
				case "screen":
					RunFrames(1);
					PrintScreen();
					return true;
				default:
					EngineCore.WriteLine("unknown command");
					return true;
			}
		}

		private static bool Usage(string usage)
		{
			EngineCore.WriteLine("usage: " + usage);
			RunFrames(1);
			return true;
		}

		private static bool TryNumber(string text, out float value)
		{
			return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		private static void Tap(string name)
		{
			GameObject button = FindButton(name);
			if ((object)button == null)
			{
				EngineCore.WriteLine("no button " + name);
				RunFrames(1);
				return;
			}
			EngineCore.SendMessage(button, "OnClick", null, false);
			RunFrames(TapFrames);
		}

		/// <summary>The first active object named so (or whose path ends so) that takes OnClick.</summary>
		private static GameObject FindButton(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			foreach (GameObject go in EngineCore.HierarchyOrder())
			{
				if (!go.activeInHierarchy || !IsButton(go))
					continue;
				if (go.name == name)
					return go;
				string path = EngineCore.PathOf(go);
				if (path == name || path.EndsWith("/" + name))
					return go;
			}
			return null;
		}

		private static bool IsButton(GameObject go)
		{
			foreach (Component c in go.m_Components)
			{
				if (!c.m_Destroyed && EngineCore.HasMethod(c, "OnClick"))
					return true;
			}
			return false;
		}

		private static void Swipe(string direction)
		{
			Vector2 step;
			switch (direction)
			{
				case "left": step = new Vector2(-SwipeStepPixels, 0f); break;
				case "right": step = new Vector2(SwipeStepPixels, 0f); break;
				case "up": step = new Vector2(0f, SwipeStepPixels); break;
				case "down": step = new Vector2(0f, -SwipeStepPixels); break;
				default:
					Usage("swipe left|right|up|down");
					return;
			}
			// Only touches are taps: a swipe leaves the tap count alone.
			Vector2 position = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Frame(new Touch(0, position, TouchPhase.Began, 1));
			for (int i = 0; i < SwipeSteps && !EngineCore.s_QuitRequested; i++)
			{
				position += step;
				Frame(new Touch(0, position, TouchPhase.Moved, 1));
			}
			Frame(new Touch(0, position, TouchPhase.Ended, 1));
			Input.SetTouches();
		}

		private static void TouchAt(float x, float y)
		{
			Vector2 position = new Vector2(x, y);
			int taps = NextTapCount();
			Frame(new Touch(0, position, TouchPhase.Began, taps));
			Frame(new Touch(0, position, TouchPhase.Ended, taps));
			EndTouch();
		}

		private static int NextTapCount()
		{
			s_TapCount = EngineCore.s_RealTime + EngineCore.FrameSeconds - s_LastTouchEnd <= DoubleTapSeconds + 1e-6 ? s_TapCount + 1 : 1;
			return s_TapCount;
		}

		private static void Frame(Touch touch)
		{
			if (EngineCore.s_QuitRequested)
				return;
			Input.SetTouches(touch);
			EngineCore.RunFrame();
		}

		private static void EndTouch()
		{
			s_LastTouchEnd = EngineCore.s_RealTime;
			Input.SetTouches();
		}

		private static void Key(string name)
		{
			KeyCode key;
			if (!Enum.TryParse(name, true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
			{
				EngineCore.WriteLine("unknown key " + name);
				RunFrames(1);
				return;
			}
			Input.PressKey(key);
			RunFrames(1);
			Input.ReleaseKeys();
			RunFrames(1);
			Input.ClearKeyUps();
		}

		/// <summary>
		/// OnApplicationPause(true), S seconds of real time away (game time does not move),
		/// OnApplicationPause(false), a frame.
		/// </summary>
		private static void Background(float seconds)
		{
			EngineCore.SendApplicationPause(true);
			// The device's clock goes on while the app is away: the game reads it with DateTime.
			System.Threading.Thread.Sleep(TimeSpan.FromSeconds(seconds));
			EngineCore.s_RealTime += seconds;
			EngineCore.SendApplicationPause(false);
			RunFrames(1);
		}

		/// <summary>
		/// Prints, in hierarchy order, each visible label as "label NAME: TEXT" (line breaks shown
		/// as \n), each visible sprite whose picture the game named as "sprite NAME: PICTURE" and
		/// each visible button as "button NAME".
		/// </summary>
		private static void PrintScreen()
		{
			foreach (GameObject go in EngineCore.HierarchyOrder())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_Components)
				{
					Behaviour b = c as Behaviour;
					if (c.m_Destroyed || (b != null && !b.m_Enabled))
						continue;
					if (IsA(c.GetType(), "UILabel"))
					{
						string text = Text(c, "text") ?? "";
						text = text.Replace("\r", "").Replace("\n", "\\n");
						EngineCore.WriteLine("label " + go.name + ": " + text);
					}
					else if (IsA(c.GetType(), "UISprite"))
					{
						string picture = Text(c, "spriteName");
						if (!string.IsNullOrEmpty(picture))
							EngineCore.WriteLine("sprite " + go.name + ": " + picture);
					}
				}
				if (IsButton(go))
					EngineCore.WriteLine("button " + go.name);
			}
		}

		private static bool IsA(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
			{
				if (t.Name == name)
					return true;
			}
			return false;
		}

		private static string Text(Component widget, string member)
		{
			Type t = widget.GetType();
			PropertyInfo p = t.GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
			if (p != null && p.GetIndexParameters().Length == 0)
			{
				try
				{
					return p.GetValue(widget) as string;
				}
				catch (Exception)
				{
					return null;
				}
			}
			FieldInfo f = t.GetField(member, BindingFlags.Instance | BindingFlags.Public);
			return f != null ? f.GetValue(widget) as string : null;
		}
		#endregion
	}
}
