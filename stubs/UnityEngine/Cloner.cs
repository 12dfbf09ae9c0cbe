// Stand-in for the Unity engine: Instantiate, the deep copy of an object hierarchy with its components. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Lets a stand-in component fix up private state after its fields were copied.</summary>
	internal interface ICloneHook
	{
		void AfterClone();
	}

	internal static class Cloner
	{
		/// <summary>
		/// Clones a GameObject hierarchy (or the object of a component, returning the matching
		/// component) with every component; field values are copied, references into the cloned
		/// hierarchy point at the clones. Other objects are copied as they are.
		/// </summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			Component component = original as Component;
			GameObject source = (object)component != null ? component.m_GameObject : original as GameObject;
			if ((object)source == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneTree(source, null, map, pairs);
			clone.name = source.name + "(Clone)";
			clone.m_Transform.position = position ?? source.m_Transform.position;
			clone.m_Transform.rotation = rotation ?? source.m_Transform.rotation;
			foreach (KeyValuePair<Component, Component> pair in pairs)
				CopyFields(pair.Key, pair.Value, map);
			EngineCore.WakeTree(clone);
			if ((object)component != null)
				return map[component] as Component;
			return clone;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject clone = new GameObject(source.name, true);
			clone.m_Blank = source.m_Blank;
			clone.layer = source.layer;
			clone.tag = source.tag;
			clone.m_ActiveSelf = source.m_ActiveSelf;
			map[source] = clone;
			map[source.m_Transform] = clone.m_Transform;
			if ((object)parent != null)
				clone.m_Transform.SetParent(parent, false);
			clone.m_Transform.localPosition = source.m_Transform.localPosition;
			clone.m_Transform.localRotation = source.m_Transform.localRotation;
			clone.m_Transform.localScale = source.m_Transform.localScale;
			foreach (Component c in source.m_Components.ToArray())
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component copy = (Component)EngineCore.CreateInstance(c.GetType());
				copy.m_Filled = true;
				EngineCore.Attach(clone, copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in source.m_Transform.m_Children.ToArray())
			{
				if (!child.m_Destroyed)
					CloneTree(child.m_GameObject, clone.m_Transform, map, pairs);
			}
			return clone;
		}

		private static void CopyFields(Component source, Component clone, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool standIn = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsStatic || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					if (!standIn && !Placeholders.IsSerialized(f))
						continue;
					f.SetValue(clone, CloneValue(f.GetValue(source), map, 0));
				}
			}
			Behaviour b = source as Behaviour;
			if (b != null)
				((Behaviour)clone).m_Enabled = b.m_Enabled;
			ICloneHook hook = clone as ICloneHook;
			if (hook != null)
				hook.AfterClone();
		}

		private static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null)
				return null;
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = value.GetType();
			if (t.IsValueType || t == typeof(string) || depth > 8)
				return value;
			Array array = value as Array;
			if (array != null)
			{
				Type element = t.GetElementType();
				if (t.GetArrayRank() != 1 || element.IsPrimitive || element.IsEnum || element == typeof(string))
					return array.Clone();
				Array copy = Array.CreateInstance(element, array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CloneValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)value;
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in list)
					copy.Add(CloneValue(item, map, depth + 1));
				return copy;
			}
			if (Placeholders.IsSerializableClass(t))
			{
				object copy = EngineCore.CreateInstance(t);
				foreach (FieldInfo f in Placeholders.SerializedFields(t))
					f.SetValue(copy, CloneValue(f.GetValue(value), map, depth + 1));
				return copy;
			}
			return value;
		}
	}
}
