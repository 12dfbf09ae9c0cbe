// Stand-in for the Unity engine: GameObject, a named node of the scene holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		/// <summary>False for prefabs returned by Resources.Load: they never wake, update or get found.</summary>
		internal bool m_InScene = true;
		/// <summary>Made by the placeholder mechanism: answers Find and GetComponent of what it lacks.</summary>
		internal bool m_Blank;
		internal bool m_DontDestroyOnLoad;
		private string m_Tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			m_Name = name ?? "";
			m_InScene = inScene;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			EngineCore.RegisterObject(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted here, and null becomes "Untagged". Unity throws when the tag
			// is not defined in its tag list.
			set { m_Tag = value ?? "Untagged"; }
		}

		public bool CompareTag(string tag)
		{
			return m_Tag == tag;
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_InScene && ChainActive; }
		}

		internal bool ChainActive
		{
			get
			{
				if (!m_ActiveSelf)
					return false;
				Transform p = m_Transform.m_Parent;
				return (object)p == null || p.m_GameObject.ChainActive;
			}
		}

		public void SetActive(bool value)
		{
			if (m_Destroyed || m_ActiveSelf == value)
				return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			EngineCore.ActiveChanged(this, was);
		}

		#region Components
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>As in Unity, a component the code adds starts with its fields' defaults.</summary>
		public Component AddComponent(Type componentType)
		{
			return EngineCore.AddComponent(this, componentType, false);
		}

		/// <summary>The first component of the type, without the blank object's adding.</summary>
		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		internal bool CanAddOnDemand(Type type)
		{
			return m_Blank && !m_Destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
				&& !type.IsInterface && type != typeof(Transform) && !type.ContainsGenericParameters;
		}

		public Component GetComponent(Type type)
		{
			// Unity's GetComponent never adds anything. Here a blank object makes the missing
			// component through EngineCore.AddComponent. GetComponentInChildren and
			// GetComponentsInChildren do the same when their search finds nothing.
			Component c = FindComponent(type);
			if ((object)c == null && CanAddOnDemand(type))
				c = EngineCore.AddComponent(this, type, true);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in m_Components)
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
					list.Add(c);
			}
			return list.ToArray();
		}

		public T[] GetComponents<T>()
		{
			return Cast<T>(GetComponents(typeof(T)));
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component c = FindInChildren(this, type, includeInactive);
			if ((object)c == null && CanAddOnDemand(type))
				c = EngineCore.AddComponent(this, type, true);
			return c;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T), false);
		}

		private static Component FindInChildren(GameObject go, Type type, bool includeInactive)
		{
			if (!includeInactive && !go.m_ActiveSelf && go.m_InScene)
				return null;
			Component c = go.FindComponent(type);
			if ((object)c != null)
				return c;
			foreach (Transform child in go.m_Transform.m_Children)
			{
				c = FindInChildren(child.m_GameObject, type, includeInactive);
				if ((object)c != null)
					return c;
			}
			return null;
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(this, type, includeInactive, list);
			if (list.Count == 0 && CanAddOnDemand(type))
				list.Add(EngineCore.AddComponent(this, type, true));
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return Cast<T>(GetComponentsInChildren(typeof(T), false));
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
		}

		private static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.m_ActiveSelf && go.m_InScene)
				return;
			foreach (Component c in go.m_Components)
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
					list.Add(c);
			}
			foreach (Transform child in go.m_Transform.m_Children)
				CollectInChildren(child.m_GameObject, type, includeInactive, list);
		}

		internal static T[] Cast<T>(Component[] components)
		{
			T[] result = new T[components.Length];
			for (int i = 0; i < components.Length; i++)
				result[i] = (T)(object)components[i];
			return result;
		}
		#endregion

		#region Legacy shortcuts
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		#endregion

		#region Messages
		public void SendMessage(string methodName, object value)
		{
			EngineCore.SendMessage(this, methodName, value, true);
		}
		#endregion

		#region Static API
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			// Unity gives a Cylinder a CapsuleCollider. Here every type other than Sphere,
			// Capsule, Plane and Quad gets a BoxCollider.
			if (type == PrimitiveType.Sphere)
				go.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Capsule)
				go.AddComponent<CapsuleCollider>();
			else if (type == PrimitiveType.Plane || type == PrimitiveType.Quad)
				go.AddComponent<MeshCollider>();
			else
				go.AddComponent<BoxCollider>();
			return go;
		}

		public static GameObject Find(string name)
		{
			return EngineCore.FindGameObject(name);
		}
		#endregion
	}
}
