// Stand-in for the Unity engine: the engine's inner workings (object registry, life cycle, messages,
// coroutines, Invoke, deferred destruction, frames and scene loading). Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class EngineCore
	{
		/// <summary>
		/// Each frame advances game time by exactly this step times the time scale, whereas Unity's
		/// deltaTime follows the real time a frame took.
		/// </summary>
		internal const float FrameSeconds = 1f / 60f;

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Component> s_Components = new List<Component>();
		/// <summary>True while a scene's builder and placeholders run: components are added but not woken.</summary>
		internal static bool s_Building;
		/// <summary>The components made since a scene load began (null outside a load).</summary>
		internal static List<Component> s_SceneNew;
		private static long s_Order;

		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		private static readonly List<KeyValuePair<string, AsyncOperation>> s_PendingLoads = new List<KeyValuePair<string, AsyncOperation>>();
		internal static string s_LoadedLevelName = "";
		internal static int s_FramesSinceLoad;

		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		private static readonly List<KeyValuePair<Object, double>> s_DestroyQueue = new List<KeyValuePair<Object, double>>();

		internal static int s_Frame;
		internal static double s_Time;
		internal static double s_RealTime;
		internal static float s_TimeScale = 1f;
		internal static float s_DeltaTime = FrameSeconds;
		internal static bool s_InFrame;
		internal static bool s_QuitRequested;

		private static TextWriter s_Out;
		private static bool s_InLogCallback;

		private sealed class InvokeEntry
		{
			public MonoBehaviour Owner;
			public string Method;
			public double Time;
			public float Repeat;
		}

		internal static TextWriter Out
		{
			get { return s_Out ?? Console.Out; }
			set { s_Out = value; }
		}

		#region Output
		internal static void WriteLine(string line)
		{
			Out.WriteLine(line);
		}

		internal static void Log(string message, LogType type)
		{
			switch (type)
			{
				case LogType.Warning:
					WriteLine("Warning: " + message);
					break;
				case LogType.Error:
				case LogType.Assert:
					WriteLine("Error: " + message);
					break;
				default:
					WriteLine(message);
					break;
			}
			// The log callback gets an empty stack trace here; under its default settings Unity
			// passes a stack trace with logged messages.
			CallLogCallback(message, "", type);
		}

		internal static void CallLogCallback(string condition, string stackTrace, LogType type)
		{
			Application.LogCallback callback = Application.s_LogCallback;
			if (callback == null || s_InLogCallback)
				return;
			s_InLogCallback = true;
			try
			{
				callback(condition, stackTrace, type);
			}
			catch (Exception e)
			{
				WriteLine(ExceptionLine(e));
			}
			finally
			{
				s_InLogCallback = false;
			}
		}

		/// <summary>Prints an exception thrown by game code as one line and goes on, as Unity logs it.</summary>
		internal static void ReportException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			string line = ExceptionLine(e);
			WriteLine(line);
			CallLogCallback(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);
		}

		/// <summary>
		/// An exception prints as a single line naming one stack frame, while Unity's console shows
		/// the type and message followed by the whole stack trace.
		/// </summary>
		private static string ExceptionLine(Exception e)
		{
			string frame = "";
			string trace = e.StackTrace;
			if (!string.IsNullOrEmpty(trace))
			{
				// The first frame in the game's own code, else the first frame.
				string[] lines = trace.Split('\n');
				string first = lines[0].Trim();
				foreach (string l in lines)
				{
					string candidate = l.Trim();
					if (candidate.StartsWith("at ") && !candidate.StartsWith("at System.") && !candidate.StartsWith("at Microsoft."))
					{
						first = candidate;
						break;
					}
				}
				if (first.StartsWith("at "))
					first = first.Substring(3);
				int inIndex = first.IndexOf(" in ", StringComparison.Ordinal);
				if (inIndex >= 0)
				{
					string file = first.Substring(inIndex + 4);
					int lineIndex = file.LastIndexOf(":line ", StringComparison.Ordinal);
					string lineNo = lineIndex >= 0 ? file.Substring(lineIndex + 6) : "";
					if (lineIndex >= 0)
						file = file.Substring(0, lineIndex);
					first = first.Substring(0, inIndex) + " (" + Path.GetFileName(file) + (lineNo.Length > 0 ? ":" + lineNo : "") + ")";
				}
				frame = " at " + first;
			}
			return "Exception: " + e.GetType().FullName + ": " + e.Message + frame;
		}
		#endregion

		#region Registry
		internal static void RegisterObject(GameObject go)
		{
			if (go.m_InScene)
				s_Objects.Add(go);
		}

		/// <summary>Scene objects in hierarchy order: roots in creation order, each followed by its children.</summary>
		internal static List<GameObject> HierarchyOrder()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in s_Objects)
			{
				if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null)
					AddTree(go, list);
			}
			return list;
		}

		private static void AddTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
			{
				if (!child.m_GameObject.m_Destroyed)
					AddTree(child.m_GameObject, list);
			}
		}

		internal static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.m_Transform.m_Parent; (object)t != null; t = t.m_Parent)
				path = t.m_GameObject.name + "/" + path;
			return path;
		}

		internal static Object FindObjectOfType(Type type)
		{
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in s_Objects)
				{
					if (!go.m_Destroyed && go.activeInHierarchy)
						return go;
				}
				return null;
			}
			foreach (Component c in s_Components)
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c) && c.m_GameObject.activeInHierarchy)
					return c;
			}
			return null;
		}

		internal static List<Object> FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in s_Objects)
				{
					if (!go.m_Destroyed && go.activeInHierarchy)
						list.Add(go);
				}
				return list;
			}
			foreach (Component c in s_Components)
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c) && c.m_GameObject.activeInHierarchy)
					list.Add(c);
			}
			return list;
		}

		internal static GameObject FindGameObject(string name)
		{
			if (name == null)
				return null;
			bool isPath = name.IndexOf('/') >= 0;
			string path = name.TrimStart('/');
			foreach (GameObject go in HierarchyOrder())
			{
				if (!go.activeInHierarchy)
					continue;
				if (!isPath)
				{
					if (go.name == name)
						return go;
				}
				else
				{
					string p = PathOf(go);
					if (p == path || (!name.StartsWith("/") && p.EndsWith("/" + path)))
						return go;
				}
			}
			return null;
		}
		#endregion

		#region Components and life cycle
		internal static object CreateInstance(Type type)
		{
			try
			{
				return Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				return RuntimeHelpers.GetUninitializedObject(type);
			}
			catch (TargetInvocationException e)
			{
				ReportException(e);
				return RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		internal static Component AddComponent(GameObject go, Type type, bool fillIfBlank)
		{
			if (Object.IsNull(go) || type == null)
				return null;
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
			{
				Debug.LogError("AddComponent asking for invalid type " + type.Name);
				return null;
			}
			if (type == typeof(Transform))
				return go.m_Transform;
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				Type needed = require.m_Type0;
				if (needed != null && !needed.IsAbstract && !needed.IsInterface && (object)go.FindComponent(needed) == null)
					AddComponent(go, needed, fillIfBlank);
			}
			Component c = (Component)CreateInstance(type);
			Attach(go, c);
			if (fillIfBlank && go.m_Blank && (!go.m_InScene || s_SceneNew == null))
				Placeholders.FillComponent(c);
			if (CanWake(go))
				Wake(c);
			return c;
		}

		/// <summary>Puts a new component on its object and in the registry, without waking it.</summary>
		internal static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			c.m_Order = s_Order++;
			c.m_FillDepth = Placeholders.DepthForNew();
			go.m_Components.Add(c);
			if (go.m_InScene)
			{
				s_Components.Add(c);
				if (s_SceneNew != null)
					s_SceneNew.Add(c);
			}
		}

		internal static bool CanWake(GameObject go)
		{
			return !s_Building && go.m_InScene && !go.m_Destroyed && go.activeInHierarchy;
		}

		/// <summary>Awake, then OnEnable if enabled, once per component.</summary>
		internal static void Wake(Component c)
		{
			if (c.m_Awoken || c.m_Destroyed)
				return;
			c.m_Awoken = true;
			if (c is MonoBehaviour)
				Call(c, "Awake");
			EnableIfNeeded(c);
		}

		private static void EnableIfNeeded(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || !b.m_Enabled || c.m_EnableCalled || c.m_Destroyed || !c.m_GameObject.activeInHierarchy)
				return;
			c.m_EnableCalled = true;
			if (c is MonoBehaviour)
				Call(c, "OnEnable");
		}

		private static void Disable(Component c)
		{
			if (!c.m_EnableCalled)
				return;
			c.m_EnableCalled = false;
			if (c is MonoBehaviour)
				Call(c, "OnDisable");
		}

		/// <summary>Wakes every component of a newly made or cloned hierarchy that is active.</summary>
		internal static void WakeTree(GameObject go)
		{
			if (!CanWake(go))
				return;
			foreach (Component c in go.m_Components.ToArray())
				Wake(c);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_ActiveSelf)
					WakeTree(child.m_GameObject);
			}
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (!go.m_InScene || go.m_Destroyed)
				return;
			bool now = go.activeInHierarchy;
			if (now == wasActive)
				return;
			if (now)
				ActivateTree(go);
			else
				DeactivateTree(go);
		}

		private static void ActivateTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!go.activeInHierarchy)
					return;
				if (!c.m_Awoken)
				{
					if (!s_Building)
						Wake(c);
				}
				else
				{
					EnableIfNeeded(c);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_ActiveSelf)
					ActivateTree(child.m_GameObject);
			}
		}

		private static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				Disable(c);
				if (c is MonoBehaviour)
					StopAllCoroutines((MonoBehaviour)c);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_ActiveSelf)
					DeactivateTree(child.m_GameObject);
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.m_Destroyed || (object)b.m_GameObject == null || !b.m_GameObject.activeInHierarchy)
				return;
			if (b.m_Enabled)
			{
				if (!b.m_Awoken)
				{
					if (!s_Building)
						Wake(b);
				}
				else
				{
					EnableIfNeeded(b);
				}
			}
			else
			{
				Disable(b);
			}
		}
		#endregion

		#region Messages
		private static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_MethodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		/// <summary>Methods of that name with at most one parameter, most derived class first, private ones included.</summary>
		internal static MethodInfo[] FindMethods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!s_MethodCache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo[]>();
				s_MethodCache[type] = byName;
			}
			MethodInfo[] methods;
			if (byName.TryGetValue(name, out methods))
				return methods;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
						list.Add(m);
				}
			}
			methods = list.ToArray();
			byName[name] = methods;
			return methods;
		}

		internal static bool HasMethod(Component c, string name)
		{
			return c is MonoBehaviour && FindMethods(c.GetType(), name).Length > 0;
		}

		/// <summary>Calls a parameterless message such as Awake or Update, catching what it throws.</summary>
		internal static void Call(Component c, string name)
		{
			foreach (MethodInfo m in FindMethods(c.GetType(), name))
			{
				// A message method that takes a parameter is passed over silently here, where
				// Unity reports a script error saying such a method can't take parameters.
				if (m.GetParameters().Length != 0)
					continue;
				try
				{
					m.Invoke(c, null);
				}
				catch (Exception e)
				{
					ReportException(e);
				}
				return;
			}
		}

		/// <summary>Calls a method by name with 0 or 1 argument, as SendMessage and Invoke do.</summary>
		internal static object InvokeByName(Component c, string name, object value, bool hasValue)
		{
			MethodInfo[] methods = FindMethods(c.GetType(), name);
			if (methods.Length == 0)
				return null;
			MethodInfo chosen = null;
			foreach (MethodInfo m in methods)
			{
				if ((m.GetParameters().Length == 1) == hasValue)
				{
					chosen = m;
					break;
				}
			}
			if (chosen == null)
				chosen = methods[0];
			ParameterInfo[] ps = chosen.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				// When no value is sent and no parameterless overload exists, the one-parameter
				// method gets null or its type's default here, where Unity logs that the function
				// requires a parameter.
				object arg = hasValue ? value : null;
				if (arg == null && pt.IsValueType)
					arg = Activator.CreateInstance(pt);
				else if (arg != null && !pt.IsInstanceOfType(arg))
				{
					try
					{
						arg = Convert.ChangeType(arg, pt);
					}
					catch (Exception)
					{
						Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + ": wrong argument type");
						return null;
					}
				}
				args = new object[] { arg };
			}
			try
			{
				return chosen.Invoke(c, args);
			}
			catch (Exception e)
			{
				ReportException(e);
				return null;
			}
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue)
		{
			if (Object.IsNull(go))
				return;
			// Components of an inactive object still get the message here, while Unity sends no
			// message to inactive objects.
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!c.m_Destroyed && c is MonoBehaviour)
					InvokeByName(c, name, value, hasValue);
			}
		}

		/// <summary>OnApplicationPause(paused) to every awake behaviour of an active object.</summary>
		internal static void SendApplicationPause(bool paused)
		{
			foreach (Component c in s_Components.ToArray())
			{
				if (!c.m_Destroyed && c.m_Awoken && c is MonoBehaviour && c.m_GameObject.activeInHierarchy && FindMethods(c.GetType(), "OnApplicationPause").Length > 0)
					InvokeByName(c, "OnApplicationPause", paused, true);
			}
		}
		#endregion

		#region Coroutines
		internal static Coroutine FinishedCoroutine(MonoBehaviour owner)
		{
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Done = true;
			return c;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (owner.m_Destroyed || (owner.m_GameObject.m_InScene && !owner.m_GameObject.activeInHierarchy))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return FinishedCoroutine(owner);
			}
			return Begin(owner, routine);
		}

		private static Coroutine Begin(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Routine = routine;
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		private static void Step(Coroutine c)
		{
			if (c.m_Done)
				return;
			bool more;
			try
			{
				more = c.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				ReportException(e);
				Finish(c);
				return;
			}
			if (c.m_Done)
				return;
			if (!more)
			{
				Finish(c);
				return;
			}
			SetWait(c, c.m_Routine.Current);
		}

		private static void SetWait(Coroutine c, object yielded)
		{
			c.m_YieldFrame = s_Frame;
			c.m_Child = null;
			c.m_ChildIsNested = false;
			c.m_Wait = yielded;
			if (yielded == null)
				c.m_Kind = Coroutine.WaitKind.NextFrame;
			else if (yielded is WaitForSeconds)
			{
				c.m_Kind = Coroutine.WaitKind.Seconds;
				c.m_ResumeTime = s_Time + ((WaitForSeconds)yielded).m_Seconds;
			}
			else if (yielded is WaitForEndOfFrame)
				c.m_Kind = Coroutine.WaitKind.EndOfFrame;
			else if (yielded is Coroutine)
			{
				c.m_Kind = Coroutine.WaitKind.Child;
				c.m_Child = (Coroutine)yielded;
			}
			else if (yielded is AsyncOperation)
				c.m_Kind = Coroutine.WaitKind.Async;
			else if (yielded is WWW)
				c.m_Kind = Coroutine.WaitKind.Www;
			else if (yielded is IEnumerator)
			{
				c.m_Kind = Coroutine.WaitKind.Child;
				c.m_ChildIsNested = true;
				c.m_Child = Begin(c.m_Owner, (IEnumerator)yielded);
			}
			else
				c.m_Kind = Coroutine.WaitKind.NextFrame;
		}

		private static bool Ready(Coroutine c)
		{
			switch (c.m_Kind)
			{
				case Coroutine.WaitKind.NextFrame:
					return s_Frame > c.m_YieldFrame;
				case Coroutine.WaitKind.Seconds:
					return s_Frame > c.m_YieldFrame && s_Time >= c.m_ResumeTime - 1e-6;
				case Coroutine.WaitKind.Child:
					return c.m_Child == null || c.m_Child.m_Done;
				case Coroutine.WaitKind.Async:
					return s_Frame > c.m_YieldFrame && ((AsyncOperation)c.m_Wait).isDone;
				case Coroutine.WaitKind.Www:
					return s_Frame > c.m_YieldFrame && ((WWW)c.m_Wait).isDone;
				default:
					return false;
			}
		}

		private static bool Alive(Coroutine c)
		{
			MonoBehaviour o = c.m_Owner;
			return !o.m_Destroyed && (!o.m_GameObject.m_InScene || o.m_GameObject.activeInHierarchy);
		}

		private static void Finish(Coroutine c)
		{
			if (c.m_Done)
				return;
			c.m_Done = true;
			s_Coroutines.Remove(c);
			if (c.m_ChildIsNested && c.m_Child != null)
				Finish(c.m_Child);
		}

		internal static void StopCoroutine(Coroutine handle)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (handle != null && c == handle)
					Finish(c);
			}
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Owner == (object)owner)
					Finish(c);
			}
		}

		private static void RunCoroutines()
		{
			HashSet<Coroutine> stepped = new HashSet<Coroutine>();
			bool progress = true;
			for (int pass = 0; progress && pass < 50; pass++)
			{
				progress = false;
				foreach (Coroutine c in s_Coroutines.ToArray())
				{
					if (c.m_Done || stepped.Contains(c) || c.m_Kind == Coroutine.WaitKind.EndOfFrame)
						continue;
					if (!Alive(c))
					{
						Finish(c);
						continue;
					}
					if (!Ready(c))
						continue;
					stepped.Add(c);
					int before = s_Coroutines.Count;
					Step(c);
					progress = true;
					// Coroutines begun by this step have already run to their first yield.
					for (int i = Math.Min(before, s_Coroutines.Count); i < s_Coroutines.Count; i++)
						stepped.Add(s_Coroutines[i]);
				}
			}
		}

		private static void RunEndOfFrameCoroutines()
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done || c.m_Kind != Coroutine.WaitKind.EndOfFrame)
					continue;
				if (!Alive(c))
				{
					Finish(c);
					continue;
				}
				Step(c);
			}
		}
		#endregion

		#region Invoke
		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			InvokeEntry e = new InvokeEntry();
			e.Owner = owner;
			e.Method = method;
			e.Time = s_Time + delay;
			e.Repeat = repeat;
			s_Invokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(e => e.Owner == (object)owner && (method == null || e.Method == method));
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(e))
					continue;
				if (e.Owner.m_Destroyed)
				{
					s_Invokes.Remove(e);
					continue;
				}
				if (e.Time > s_Time + 1e-6 || !e.Owner.m_GameObject.activeInHierarchy)
					continue;
				if (e.Repeat > 0f)
					e.Time += e.Repeat;
				else
					s_Invokes.Remove(e);
				InvokeByName(e.Owner, e.Method, null, false);
			}
		}
		#endregion

		#region Destruction
		internal static void QueueDestroy(Object obj, float delay)
		{
			s_DestroyQueue.Add(new KeyValuePair<Object, double>(obj, s_Time + Math.Max(0f, delay)));
		}

		private static void RunDestroyQueue()
		{
			foreach (KeyValuePair<Object, double> entry in s_DestroyQueue.ToArray())
			{
				if (entry.Value > s_Time + 1e-6)
					continue;
				s_DestroyQueue.Remove(entry);
				DestroyNow(entry.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			if (obj is GameObject)
				DestroyGameObject((GameObject)obj);
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component)
				DestroyComponent((Component)obj);
			else
				obj.m_Destroyed = true;
		}

		private static void DestroyComponent(Component c)
		{
			Disable(c);
			if (c is MonoBehaviour)
			{
				StopAllCoroutines((MonoBehaviour)c);
				CancelInvoke((MonoBehaviour)c, null);
				if (c.m_Awoken)
					Call(c, "OnDestroy");
			}
			c.m_Destroyed = true;
			c.m_GameObject.m_Components.Remove(c);
			s_Components.Remove(c);
		}

		private static void DestroyGameObject(GameObject root)
		{
			List<GameObject> tree = new List<GameObject>();
			AddTree(root, tree);
			foreach (GameObject go in tree)
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					Disable(c);
					if (c is MonoBehaviour)
					{
						StopAllCoroutines((MonoBehaviour)c);
						CancelInvoke((MonoBehaviour)c, null);
					}
				}
			}
			foreach (GameObject go in tree)
			{
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c.m_Awoken && !c.m_Destroyed && c is MonoBehaviour)
					{
						c.m_Awoken = false;
						Call(c, "OnDestroy");
					}
				}
			}
			HashSet<Component> gone = new HashSet<Component>();
			foreach (GameObject go in tree)
			{
				foreach (Component c in go.m_Components)
				{
					c.m_Destroyed = true;
					gone.Add(c);
				}
				go.m_Destroyed = true;
			}
			Transform parent = root.m_Transform.m_Parent;
			if ((object)parent != null)
				parent.m_Children.Remove(root.m_Transform);
			s_Components.RemoveAll(c => gone.Contains(c));
			s_Objects.RemoveAll(go => go.m_Destroyed);
		}
		#endregion

		#region Frames
		/// <summary>
		/// One frame of 1/60 s: Start for new behaviours, Update, animation and sound clocks, Invoke,
		/// coroutines, LateUpdate, end-of-frame coroutines, deferred destruction, then a scene load.
		/// </summary>
		internal static void RunFrame()
		{
			// This loop makes no FixedUpdate or OnGUI call and runs no physics, unlike Unity's
			// player loop.
			s_InFrame = true;
			try
			{
				s_Frame++;
				s_DeltaTime = FrameSeconds * s_TimeScale;
				s_Time += s_DeltaTime;
				// Real time moves by a fixed 1/60 s per frame here rather than following the wall
				// clock as it does in Unity.
				s_RealTime += FrameSeconds;

				Component[] snapshot = s_Components.ToArray();
				foreach (Component c in snapshot)
				{
					if (!c.m_Started && c is MonoBehaviour && Runnable(c))
					{
						c.m_Started = true;
						Call(c, "Start");
					}
				}
				foreach (Component c in snapshot)
				{
					if (c.m_Started && Runnable(c))
						Call(c, "Update");
				}
				foreach (Component c in snapshot)
				{
					if (c is Animation && Runnable(c))
						((Animation)c).Tick(s_DeltaTime);
					else if (c is AudioSource && Runnable(c))
						((AudioSource)c).Tick(FrameSeconds);
				}
				RunInvokes();
				RunCoroutines();
				foreach (Component c in snapshot)
				{
					if (c.m_Started && Runnable(c))
						Call(c, "LateUpdate");
				}
				RunEndOfFrameCoroutines();
				RunDestroyQueue();
				s_FramesSinceLoad++;
				RunPendingLoads();
			}
			finally
			{
				s_InFrame = false;
			}
		}

		private static bool Runnable(Component c)
		{
			Behaviour b = c as Behaviour;
			return b != null && !c.m_Destroyed && c.m_Awoken && b.m_Enabled && c.m_GameObject.activeInHierarchy;
		}
		#endregion

		#region Scenes
		internal static void RequestLoad(string name, AsyncOperation op)
		{
			if (name == null || !s_Scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				op.m_IsDone = true;
				op.m_Progress = 1f;
				return;
			}
			s_PendingLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
		}

		internal static bool LoadPending
		{
			get { return s_PendingLoads.Count > 0; }
		}

		private static void RunPendingLoads()
		{
			while (s_PendingLoads.Count > 0)
			{
				KeyValuePair<string, AsyncOperation> load = s_PendingLoads[0];
				s_PendingLoads.RemoveAt(0);
				LoadScene(load.Key);
				// Every pending load completes together at the end of a frame, with its progress
				// going straight to 1, while in Unity an asynchronous load's progress rises as
				// loading proceeds.
				load.Value.m_IsDone = true;
				load.Value.m_Progress = 1f;
			}
		}

		/// <summary>
		/// Destroys the objects not kept by DontDestroyOnLoad, builds the scene with waking held
		/// back, fills its placeholders, then wakes its components in creation order.
		/// </summary>
		internal static void LoadScene(string name)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad)
					DestroyNow(go);
			}
			List<Component> made = new List<Component>();
			s_SceneNew = made;
			s_Building = true;
			try
			{
				try
				{
					s_Scenes[name]();
				}
				catch (Exception e)
				{
					ReportException(e);
				}
				for (int i = 0; i < made.Count; i++)
				{
					try
					{
						Placeholders.FillComponent(made[i]);
					}
					catch (Exception e)
					{
						ReportException(e);
					}
				}
			}
			finally
			{
				s_SceneNew = null;
				s_Building = false;
			}
			s_LoadedLevelName = name;
			s_FramesSinceLoad = 0;
			foreach (Component c in made)
			{
				if (!c.m_Destroyed && !c.m_Awoken && c.m_GameObject.activeInHierarchy)
					Wake(c);
			}
		}
		#endregion

		#region Reset
		/// <summary>Destroys everything at once and sets the clock, input and flags back (for tests).</summary>
		internal static void Reset()
		{
			s_PendingLoads.Clear();
			s_DestroyQueue.Clear();
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null)
				{
					try
					{
						DestroyGameObject(go);
					}
					catch (Exception e)
					{
						ReportException(e);
					}
				}
			}
			s_Objects.Clear();
			s_Components.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_SceneNew = null;
			s_Building = false;
			s_Frame = 0;
			s_Time = 0;
			s_RealTime = 0;
			s_TimeScale = 1f;
			s_DeltaTime = FrameSeconds;
			s_InFrame = false;
			s_QuitRequested = false;
			s_LoadedLevelName = "";
			s_FramesSinceLoad = 0;
			Resources.ClearCache();
		}
		#endregion
	}
}
