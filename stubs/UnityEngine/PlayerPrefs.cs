// Stand-in for the Unity engine: PlayerPrefs, kept in the file "prefs" in Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// One typed value (int, float or string) per key; read from the file at first use, written by
	/// Save() and when the player loop quits. Asking for another type than the stored one gives the
	/// default. The file holds one "type TAB key TAB value" line per key, with \t, \n and \\ escaped.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string FileName = "prefs";
		private static Dictionary<string, object> s_Values;

		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null)
					Load();
				return s_Values;
			}
		}

		internal static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, FileName); }
		}

		/// <summary>Stand-in addition for tests: forgets what is held and reads the file again (from the folder the setting names now).</summary>
		public static void Reload()
		{
			s_Values = null;
			Load();
		}

		private static void Load()
		{
			s_Values = new Dictionary<string, object>();
			string path = FilePath;
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				switch (parts[0])
				{
					case "i":
						int i;
						if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
							s_Values[key] = i;
						break;
					case "f":
						float f;
						if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
							s_Values[key] = f;
						break;
					case "s":
						s_Values[key] = value;
						break;
				}
			}
		}

		public static void Save()
		{
			if (s_Values == null)
				return;
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in s_Values)
			{
				string type;
				string value;
				if (pair.Value is int)
				{
					type = "i";
					value = ((int)pair.Value).ToString(CultureInfo.InvariantCulture);
				}
				else if (pair.Value is float)
				{
					type = "f";
					value = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture);
				}
				else
				{
					type = "s";
					value = (string)pair.Value;
				}
				sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			string temp = path + ".tmp";
			File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
			File.Move(temp, path, true);
		}

		private static string Escape(string s)
		{
			return (s ?? "").Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		public static void SetInt(string key, int value) { Values[key ?? ""] = value; }
		public static void SetFloat(string key, float value) { Values[key ?? ""] = value; }
		public static void SetString(string key, string value) { Values[key ?? ""] = value ?? ""; }

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key ?? "", out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key ?? "", out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key ?? "", out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key ?? "");
		}
	}
}
