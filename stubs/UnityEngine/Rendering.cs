// Stand-in for the Unity engine: rendering types kept as plain data (renderers, meshes, materials,
// textures, fonts, text assets, cameras, colliders, particles, immediate-mode GUI and gizmos).
using System;

namespace UnityEngine
{
	#region Assets
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			// In Unity, Shader.Find returns null for a name it cannot find. This stub always
			// returns a new Shader carrying the name asked for, or an empty name for null.
			Shader s = new Shader();
			s.name = name ?? "";
			return s;
		}
	}

	public enum TextureFormat
	{
		RGBA32 = 4
	}

	public class Texture : Object
	{
		internal int m_Width = 1;
		internal int m_Height = 1;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture
	{
		private Color[] m_Pixels;

		internal Texture2D() : this(1, 1)
		{
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Width = Math.Max(1, width);
			m_Height = Math.Max(1, height);
			m_Pixels = new Color[m_Width * m_Height];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
				return;
			m_Pixels[y * m_Width + x] = color;
		}

		/// <summary>
		/// This does nothing in the stub. In Unity, Apply uploads the pixels set by SetPixel to the
		/// GPU.
		/// </summary>
		public void Apply()
		{
		}
	}

	public class Material : Object
	{
		internal Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
	}

	public class Mesh : Object
	{
	}

	public class Font : Object
	{
	}

	/// <summary>A text file shipped with the game (Resources), or a blank one.</summary>
	public class TextAsset : Object
	{
		internal string m_Text = "";

		public TextAsset()
		{
		}

		public string text
		{
			get { return m_Text ?? ""; }
		}

		public override string ToString()
		{
			return text;
		}
	}
	#endregion

	#region Components
	public class Renderer : Component
	{
		private Material m_Material;

		public bool enabled { get; set; } = true;
		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);

		public Material material
		{
			get
			{
				if ((object)m_Material == null)
				{
					m_Material = new Material((Shader)null);
					m_Material.name = name + " (Instance)";
				}
				return m_Material;
			}
			set { m_Material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		private Mesh m_Mesh;

		public Mesh mesh
		{
			get
			{
				if ((object)m_Mesh == null)
					m_Mesh = new Mesh();
				return m_Mesh;
			}
			set { m_Mesh = value; }
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
	}

	public class SphereCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
	}

	public enum TransparencySortMode
	{
		Orthographic = 2
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public TransparencySortMode transparencySortMode;

		/// <summary>The first active camera tagged MainCamera, else the first active camera.</summary>
		public static Camera main
		{
			get
			{
				// In Unity, Camera.main is null when no camera is tagged MainCamera. This stub
				// falls back to the first enabled camera it finds.
				Camera first = null;
				foreach (Object o in EngineCore.FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (!c.enabled)
						continue;
					if (c.CompareTag("MainCamera"))
						return c;
					if ((object)first == null)
						first = c;
				}
				return first;
			}
		}
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUITexture : GUIElement
	{
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Emit and Play do nothing in this stub, so no particles are ever made, unlike Unity.
		/// </summary>
		public void Emit(int count)
		{
		}

		public void Play()
		{
		}
	}
	#endregion

	#region Settings
	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	public static class QualitySettings
	{
		private static int s_Level = 2;

		public static int GetQualityLevel()
		{
			return s_Level;
		}

		public static void SetQualityLevel(int index)
		{
			s_Level = index;
		}
	}
	#endregion

	#region Immediate-mode GUI and gizmos (drawing: no-ops)
	[Serializable]
	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;

		public GUIStyle()
		{
		}

		public static GUIStyle none
		{
			get { return new GUIStyle(); }
		}
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
	#endregion

	public enum PrimitiveType
	{
		Sphere = 0,
		Capsule = 1,
		Plane = 4,
		Quad = 5
	}
}
