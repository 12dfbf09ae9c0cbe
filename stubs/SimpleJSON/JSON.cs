// Stand-in for the SimpleJSON library: JSON.Parse reads text with System.Text.Json into JSONNode trees; a missing key gives an empty node that compares equal to null, as SimpleJSON's lazy node does.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	/// <summary>
	/// Parses JSON text.
	/// </summary>
	public static class JSON
	{
		/// <summary>
		/// Returns the tree of aJSON, or null when the text is empty or not JSON (SimpleJSON
		/// returns null for text holding no object or array).
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON))
			{
				return null;
			}
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(aJSON, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
				{
					return JSONNode.FromElement(doc.RootElement);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}

	/// <summary>
	/// One value of a JSON tree: an object, an array, or a plain value (kept as its text, as
	/// SimpleJSON does).
	/// </summary>
	public class JSONNode
	{
		private enum Kind
		{
			Missing,
			Object,
			Array,
			String,
			Literal
		}

		private Kind m_Kind;
		private string m_Data = "";
		private List<KeyValuePair<string, JSONNode>> m_Members;
		private List<JSONNode> m_Items;

		private JSONNode(Kind kind)
		{
			m_Kind = kind;
			if (kind == Kind.Object)
			{
				m_Members = new List<KeyValuePair<string, JSONNode>>();
			}
			else if (kind == Kind.Array)
			{
				m_Items = new List<JSONNode>();
			}
		}

		internal static JSONNode FromElement(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
				{
					JSONNode node = new JSONNode(Kind.Object);
					foreach (JsonProperty property in element.EnumerateObject())
					{
						node.m_Members.Add(new KeyValuePair<string, JSONNode>(property.Name, FromElement(property.Value)));
					}
					return node;
				}
				case JsonValueKind.Array:
				{
					JSONNode node = new JSONNode(Kind.Array);
					foreach (JsonElement item in element.EnumerateArray())
					{
						node.m_Items.Add(FromElement(item));
					}
					return node;
				}
				case JsonValueKind.String:
				{
					JSONNode node = new JSONNode(Kind.String);
					node.m_Data = element.GetString();
					return node;
				}
				default:
				{
					// Numbers, true, false and null keep their text.
					JSONNode node = new JSONNode(Kind.Literal);
					node.m_Data = element.GetRawText();
					return node;
				}
			}
		}

		/// <summary>
		/// The member named aKey of an object; an empty node (== null) when there is none.
		/// </summary>
		public JSONNode this[string aKey]
		{
			get
			{
				if (m_Kind == Kind.Object)
				{
					// The last of repeated keys wins, as when SimpleJSON reads them into its dictionary.
					for (int i = m_Members.Count - 1; i >= 0; i--)
					{
						if (m_Members[i].Key == aKey)
						{
							return m_Members[i].Value;
						}
					}
				}
				return new JSONNode(Kind.Missing);
			}
		}

		/// <summary>
		/// The text of a plain value ("" for an object, an array or a missing node).
		/// </summary>
		public string Value
		{
			get { return m_Data; }
		}

		/// <summary>
		/// "true"/"false" as written; otherwise true for any non-empty value, as in SimpleJSON.
		/// </summary>
		public bool AsBool
		{
			get
			{
				bool v;
				if (bool.TryParse(Value, out v))
				{
					return v;
				}
				return !string.IsNullOrEmpty(Value);
			}
		}

		/// <summary>
		/// The elements of an array or the member values of an object; nothing otherwise.
		/// </summary>
		public IEnumerable<JSONNode> Childs
		{
			get
			{
				if (m_Kind == Kind.Array)
				{
					foreach (JSONNode item in m_Items)
					{
						yield return item;
					}
				}
				else if (m_Kind == Kind.Object)
				{
					foreach (KeyValuePair<string, JSONNode> member in m_Members)
					{
						yield return member.Value;
					}
				}
			}
		}

		/// <summary>
		/// The node's value; null for a missing node.
		/// </summary>
		public static implicit operator string(JSONNode d)
		{
			return (d == null) ? null : d.Value;
		}

		/// <summary>
		/// A missing node equals null, so `node["key"] == null` tests for the key.
		/// </summary>
		public static bool operator ==(JSONNode a, object b)
		{
			if (b == null && !ReferenceEquals(a, null) && a.m_Kind == Kind.Missing)
			{
				return true;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// The node as JSON text ("" for a missing node).
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		private void Write(StringBuilder sb)
		{
			switch (m_Kind)
			{
				case Kind.Object:
					sb.Append('{');
					for (int i = 0; i < m_Members.Count; i++)
					{
						if (i > 0)
						{
							sb.Append(',');
						}
						WriteString(sb, m_Members[i].Key);
						sb.Append(':');
						m_Members[i].Value.Write(sb);
					}
					sb.Append('}');
					break;
				case Kind.Array:
					sb.Append('[');
					for (int i = 0; i < m_Items.Count; i++)
					{
						if (i > 0)
						{
							sb.Append(',');
						}
						m_Items[i].Write(sb);
					}
					sb.Append(']');
					break;
				case Kind.String:
					WriteString(sb, m_Data);
					break;
				case Kind.Literal:
					sb.Append(m_Data);
					break;
			}
		}

		private static readonly JsonSerializerOptions s_WriteOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		private static void WriteString(StringBuilder sb, string s)
		{
			sb.Append(JsonSerializer.Serialize(s, s_WriteOptions));
		}
	}
}
