// Stand-in for the Unity engine: GameObject, a named node of the scene holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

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

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components)
				AddComponent(t);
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

		/// <summary>Old name of activeSelf/SetActive.</summary>
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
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

		public bool isStatic { get; set; }

		public void SetActive(bool value)
		{
			if (m_Destroyed || m_ActiveSelf == value)
				return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			EngineCore.ActiveChanged(this, was);
		}

		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (Transform child in m_Transform.m_Children.ToArray())
				child.m_GameObject.SetActiveRecursively(state);
		}

		#region Components
		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>A new component keeps its code's field values, as in Unity, even on a blank object.</summary>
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
			Component c = FindComponent(type);
			if ((object)c == null && CanAddOnDemand(type))
				c = EngineCore.AddComponent(this, type, true);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
			{
				if (!c.m_Destroyed && c.GetType().Name == type)
					return c;
			}
			return null;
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

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentInChildren(type, false);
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

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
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

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
			{
				Component c = t.m_GameObject.FindComponent(type);
				if ((object)c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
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
		public Collider collider { get { return (Collider)FindComponent(typeof(Collider)); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		#endregion

		#region Messages
		public void SendMessage(string methodName)
		{
			EngineCore.SendMessage(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			EngineCore.SendMessage(this, methodName, value, true);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			EngineCore.SendMessage(this, methodName, value, true);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			EngineCore.SendMessage(this, methodName, null, false);
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.DontRequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!activeInHierarchy && m_InScene)
				return;
			EngineCore.SendMessage(this, methodName, parameter, parameter != null);
			foreach (Transform child in m_Transform.m_Children.ToArray())
				child.m_GameObject.BroadcastMessage(methodName, parameter, options);
		}

		public void SendMessageUpwards(string methodName, object value = null)
		{
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
				EngineCore.SendMessage(t.m_GameObject, methodName, value, value != null);
		}
		#endregion

		#region Static API
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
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

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in EngineCore.SceneObjects())
			{
				if (go.activeInHierarchy && go.tag == tag)
					return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in EngineCore.SceneObjects())
			{
				if (go.activeInHierarchy && go.tag == tag)
					list.Add(go);
			}
			return list.ToArray();
		}
		#endregion
	}
}
