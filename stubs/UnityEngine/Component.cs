// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (scripts, coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_EnableCalled;
		internal long m_Order;
		internal bool m_Filled;
		internal int m_FillDepth;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return (object)m_GameObject == null ? null : m_GameObject.m_Transform; }
		}

		public override string name
		{
			get { return (object)m_GameObject == null ? m_Name : m_GameObject.name; }
			set
			{
				if ((object)m_GameObject == null)
					m_Name = value ?? "";
				else
					m_GameObject.name = value;
			}
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return m_GameObject.CompareTag(tag);
		}

		#region GetComponent family
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }
		public Component GetComponentInChildren(Type type, bool includeInactive) { return m_GameObject.GetComponentInChildren(type, includeInactive); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent(Type type) { return m_GameObject.GetComponentInParent(type); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
		#endregion

		#region Legacy shortcuts
		public Animation animation { get { return m_GameObject.animation; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public ParticleSystem particleSystem { get { return m_GameObject.particleSystem; } }
		#endregion

		#region Messages
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }
		public void SendMessageUpwards(string methodName, object value = null) { m_GameObject.SendMessageUpwards(methodName, value); }
		#endregion
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				EngineCore.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_Enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		#region Coroutines
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineCore.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = EngineCore.InvokeByName(this, methodName, value, value != null) as IEnumerator;
			if (routine == null)
				return EngineCore.FinishedCoroutine(this);
			Coroutine c = StartCoroutine(routine);
			c.m_MethodName = methodName;
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			EngineCore.StopCoroutine(this, routine, null, null);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			EngineCore.StopCoroutine(this, null, routine, null);
		}

		public void StopCoroutine(string methodName)
		{
			EngineCore.StopCoroutine(this, null, null, methodName);
		}

		public void StopAllCoroutines()
		{
			EngineCore.StopAllCoroutines(this);
		}
		#endregion

		#region Invoke
		public void Invoke(string methodName, float time)
		{
			EngineCore.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineCore.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			EngineCore.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			EngineCore.CancelInvoke(this, methodName);
		}

		public bool IsInvoking(string methodName)
		{
			return EngineCore.IsInvoking(this, methodName);
		}

		public bool IsInvoking()
		{
			return EngineCore.IsInvoking(this, null);
		}
		#endregion
	}
}
