// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (scripts, coroutines, Invoke).
using System.Collections;
using System.Collections.Generic;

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
		/// <summary>Serialized fields the scene leaves empty (none: null): they get no placeholder.</summary>
		internal List<string> m_LeftEmpty;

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

		public bool CompareTag(string tag)
		{
			return m_GameObject.CompareTag(tag);
		}

		#region GetComponent family
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		#endregion

		#region Legacy shortcuts
		public Animation animation { get { return m_GameObject.animation; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Camera camera { get { return m_GameObject.camera; } }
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
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}

		#region Coroutines
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineCore.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			EngineCore.StopCoroutine(routine);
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
		#endregion
	}
}
