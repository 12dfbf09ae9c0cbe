// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object, with Unity's "fake null".
using System;

namespace UnityEngine
{
	/// <summary>
	/// A destroyed object compares equal to null and converts to false, as in Unity.
	/// </summary>
	public class Object
	{
		private static int s_NextId = 1;

		internal string m_Name = "";
		internal bool m_Destroyed;
		private int m_InstanceId = s_NextId++;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value ?? ""; }
		}

		/// <summary>A copy of an asset (Instantiate of a non-GameObject): same field values, new identity.</summary>
		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_InstanceId = s_NextId++;
			return copy;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			if (other == null)
				return IsNull(this);
			Object o = other as Object;
			if ((object)o == null)
				return false;
			return this == o;
		}

		public override int GetHashCode()
		{
			return m_InstanceId;
		}

		internal static bool IsNull(Object o)
		{
			return (object)o == null || o.m_Destroyed;
		}

		/// <summary>Two live references compare by identity; null equals null and every destroyed object.</summary>
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null)
				return (object)b == null || b.m_Destroyed;
			if ((object)b == null)
				return a.m_Destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		#region Static API
		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Instantiate(original, null, null);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			EngineCore.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			DestroyImmediate(obj, false);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj))
				return;
			EngineCore.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).m_GameObject;
			if ((object)go == null)
				return;
			go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return EngineCore.FindObjectOfType(type);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)EngineCore.FindObjectOfType(typeof(T));
		}
		#endregion
	}
}
