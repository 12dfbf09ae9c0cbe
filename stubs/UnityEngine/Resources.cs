// Stand-in for the Unity engine: Resources, loading the game's shipped text assets or blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// A path names a file under Resources/ beside the program (any of .txt, .csv, .bytes, .xml,
	/// .json or no extension): it loads as a TextAsset. Anything else (art) loads as a blank: a
	/// prefab GameObject when no type or GameObject is asked, else a blank asset of the type asked.
	/// A blank prefab answers Find and GetComponent of what it lacks. The same path and type give
	/// the same object each time.
	/// </summary>
	public static class Resources
	{
		private static readonly string[] s_Extensions = { "", ".txt", ".csv", ".bytes", ".xml", ".json" };
		private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string key = (path ?? "") + "|" + type.FullName;
			Object cached;
			if (s_Cache.TryGetValue(key, out cached) && !Object.IsNull(cached))
				return cached;
			Object asset = Make(path ?? "", type);
			if ((object)asset != null)
				s_Cache[key] = asset;
			return asset;
		}

		private static Object Make(string path, Type type)
		{
			string name = path;
			int slash = name.LastIndexOf('/');
			if (slash >= 0)
				name = name.Substring(slash + 1);
			string file = FindFile(path);
			if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
			{
				TextAsset text = new TextAsset();
				text.name = name;
				text.m_Text = Encoding.UTF8.GetString(File.ReadAllBytes(file));
				if (text.m_Text.Length > 0 && text.m_Text[0] == '\uFEFF')
					text.m_Text = text.m_Text.Substring(1);
				return text;
			}
			if (type == typeof(Object) || type == typeof(GameObject))
				return Placeholders.NewBlankPrefab(name);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type.IsInterface)
					return null;
				return Placeholders.NewBlankPrefab(name).GetComponent(type);
			}
			if (typeof(Object).IsAssignableFrom(type))
				return Placeholders.NewBlankAsset(type, name);
			return null;
		}

		private static string FindFile(string path)
		{
			if (path.Length == 0 || path.Contains(".."))
				return null;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string ext in s_Extensions)
			{
				string candidate = Path.Combine(dir, path + ext);
				if (File.Exists(candidate))
					return candidate;
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.m_IsDone = true;
			op.m_Progress = 1f;
			return op;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}

		internal static void ClearCache()
		{
			s_Cache.Clear();
		}
	}
}
