// Stand-in for the Unity engine: the placeholders that stand for what a scene file would have held
// (see DESIGN.md "Placeholders"). Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Placeholders
	{
		/// <summary>New components are not made deeper than this chain of placeholders.</summary>
		private const int MaxDepth = 4;

		private static int s_Depth;

		/// <summary>Where a field's new blank objects go: made on first need.</summary>
		private sealed class Holder
		{
			private GameObject m_Object;
			private readonly Holder m_Outer;
			private readonly string m_Name;

			public Holder(GameObject go)
			{
				m_Object = go;
			}

			private Holder(Holder outer, string name)
			{
				m_Outer = outer;
				m_Name = name;
			}

			public GameObject Object
			{
				get
				{
					if ((object)m_Object == null)
						m_Object = ChildOrNew(m_Outer.Object, m_Name);
					return m_Object;
				}
			}

			public Holder Sub(string name)
			{
				return new Holder(this, name);
			}
		}

		#region Blank objects
		internal static GameObject NewBlankChild(GameObject parent, string name)
		{
			GameObject go = new GameObject(name, parent.m_InScene);
			go.m_Blank = true;
			go.layer = parent.layer;
			go.m_Transform.SetParent(parent.m_Transform, false);
			return go;
		}

		internal static GameObject NewBlankPrefab(string name)
		{
			GameObject go = new GameObject(name, false);
			go.m_Blank = true;
			return go;
		}

		private static GameObject ChildOrNew(GameObject parent, string name)
		{
			Transform child = DirectChild(parent, name);
			return (object)child != null ? child.m_GameObject : NewBlankChild(parent, name);
		}

		private static Transform DirectChild(GameObject parent, string name)
		{
			foreach (Transform child in parent.m_Transform.m_Children)
			{
				if (!child.m_Destroyed && child.m_GameObject.name == name)
					return child;
			}
			return null;
		}

		internal static Object NewBlankAsset(Type type, string name)
		{
			if (type.IsAbstract || type == typeof(Object) || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
				return null;
			Object asset = (Object)EngineCore.CreateInstance(type);
			asset.name = name;
			return asset;
		}
		#endregion

		#region Serialized fields
		private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
				return false;
			return !typeof(Delegate).IsAssignableFrom(f.FieldType);
		}

		/// <summary>The fields a scene file would hold, base classes first.</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] fields;
			if (s_Fields.TryGetValue(type, out fields))
				return fields;
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
				&& t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				chain.Insert(0, t);
			List<FieldInfo> list = new List<FieldInfo>();
			foreach (Type t in chain)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (IsSerialized(f))
						list.Add(f);
				}
			}
			fields = list.ToArray();
			s_Fields[type] = fields;
			return fields;
		}

		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && !IsSystemType(t);
		}

		private static bool IsSerializableStruct(Type t)
		{
			return t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.IsDefined(typeof(SerializableAttribute), false)
				&& !IsSystemType(t) && t.Assembly != typeof(Object).Assembly;
		}

		private static bool IsSystemType(Type t)
		{
			return t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System."));
		}

		private static bool IsObjectLike(Type t)
		{
			return typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t);
		}

		private static Type ListElement(Type t)
		{
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return t.GetGenericArguments()[0];
			return null;
		}
		#endregion

		#region Filling
		/// <summary>
		/// Gives every serialized field of the component still null its placeholder. New blank
		/// children go under the component's object, or under its Panel (or PanelParent) when it has one.
		/// </summary>
		internal static void FillComponent(Component c)
		{
			if (c.m_Filled || c.m_Destroyed)
				return;
			c.m_Filled = true;
			int saved = s_Depth;
			s_Depth = c.m_FillDepth;
			try
			{
				Holder holder = new Holder(c.m_GameObject);
				FieldInfo[] fields = SerializedFields(c.GetType());
				HashSet<object> path = new HashSet<object>(ReferenceEqualityComparer.Instance);
				// A menu's widgets live under its Panel; a dialog's under its PanelParent.
				FieldInfo panelField = Array.Find(fields, f => f.Name == "Panel" && f.FieldType == typeof(GameObject))
					?? Array.Find(fields, f => f.Name == "PanelParent" && f.FieldType == typeof(GameObject));
				if (panelField != null)
				{
					FillField(c, panelField, holder, path);
					GameObject panel = panelField.GetValue(c) as GameObject;
					if (!Object.IsNull(panel))
						holder = new Holder(panel);
				}
				foreach (FieldInfo f in fields)
				{
					if (c.m_LeftEmpty == null || !c.m_LeftEmpty.Contains(f.Name))
						FillField(c, f, holder, path);
				}
			}
			finally
			{
				s_Depth = saved;
			}
		}

		private static void FillField(object owner, FieldInfo f, Holder holder, HashSet<object> path)
		{
			object value = f.GetValue(owner);
			object filled = FillValue(value, f.FieldType, f.Name, holder, path);
			if (!ReferenceEquals(filled, value) || f.FieldType.IsValueType)
				f.SetValue(owner, filled);
		}

		private static object FillValue(object value, Type t, string name, Holder holder, HashSet<object> path)
		{
			if (t == typeof(string))
				return value ?? "";
			if (t == typeof(GameObject))
				return value ?? ChildOrNew(holder.Object, name);
			if (typeof(Component).IsAssignableFrom(t) || t.IsInterface)
				return value ?? ComponentFor(t, name, holder);
			if (typeof(Object).IsAssignableFrom(t))
				return value ?? NewBlankAsset(t, name);
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				Type element = t.GetElementType();
				Array array = (Array)value;
				if (array == null)
				{
					if (!IsObjectLike(element))
						return Array.CreateInstance(element, 0);
					array = Array.CreateInstance(element, 1);
				}
				if (IsObjectLike(element))
				{
					for (int i = 0; i < array.Length; i++)
						array.SetValue(FillValue(array.GetValue(i), element, name + i, holder, path), i);
				}
				return array;
			}
			Type listElement = ListElement(t);
			if (listElement != null)
			{
				IList list = (IList)value;
				if (list == null)
				{
					list = (IList)Activator.CreateInstance(t);
					if (IsObjectLike(listElement))
						list.Add(null);
				}
				if (IsObjectLike(listElement))
				{
					for (int i = 0; i < list.Count; i++)
						list[i] = FillValue(list[i], listElement, name + i, holder, path);
				}
				return list;
			}
			if (IsSerializableClass(t))
			{
				if (value == null)
				{
					foreach (object o in path)
					{
						if (o.GetType() == t)
							return null;
					}
					value = EngineCore.CreateInstance(t);
				}
				if (path.Add(value))
				{
					FillObject(value, holder.Sub(name), path);
					path.Remove(value);
				}
				return value;
			}
			if (IsSerializableStruct(t) && value != null)
			{
				FillObject(value, holder.Sub(name), path);
				return value;
			}
			return value;
		}

		private static void FillObject(object o, Holder holder, HashSet<object> path)
		{
			foreach (FieldInfo f in SerializedFields(o.GetType()))
				FillField(o, f, holder, path);
		}

		/// <summary>
		/// A component field: a same-named child's, else the scene's own top-level object of that type
		/// (not a placeholder; a widget inside another object belongs to that one), else a new blank
		/// child carrying it.
		/// </summary>
		private static Component ComponentFor(Type t, string name, Holder holder)
		{
			if (IsAssetComponent(t))
				return s_Depth >= MaxDepth ? null : NewBlankPrefab(name).GetComponent(t);
			GameObject parent = holder.Object;
			Transform child = DirectChild(parent, name);
			if ((object)child != null)
			{
				Component found = child.m_GameObject.FindComponent(t);
				if ((object)found != null)
					return found;
			}
			if (t == typeof(Transform))
				return (object)child != null ? child : NewBlankChild(parent, name).transform;
			if (parent.m_InScene)
			{
				foreach (Component c in EngineCore.s_Components)
				{
					if (!c.m_Destroyed && t.IsInstanceOfType(c) && !c.m_GameObject.m_Blank && (object)c.m_GameObject.m_Transform.m_Parent == null)
						return c;
				}
			}
			if (t.IsAbstract || t.IsInterface || s_Depth >= MaxDepth)
				return null;
			GameObject go = (object)child != null ? child.m_GameObject : NewBlankChild(parent, name);
			return AddPlaceholderComponent(go, t);
		}

		/// <summary>NGUI's art kept on prefabs (atlases, fonts): its blank stands outside the scene.</summary>
		private static bool IsAssetComponent(Type t)
		{
			return t.Name == "UIAtlas" || t.Name == "UIFont";
		}

		private static Component AddPlaceholderComponent(GameObject go, Type t)
		{
			int saved = s_Depth;
			int savedPending = s_PendingDepth;
			try
			{
				s_PendingDepth = s_Depth + 1;
				return EngineCore.AddComponent(go, t, true);
			}
			finally
			{
				s_PendingDepth = savedPending;
				s_Depth = saved;
			}
		}

		private static int s_PendingDepth;

		/// <summary>The placeholder depth a component made now gets (0 outside placeholder filling).</summary>
		internal static int DepthForNew()
		{
			return s_PendingDepth;
		}
		#endregion
	}
}
