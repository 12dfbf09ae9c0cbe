// Stand-in for the Unity engine: rendering types kept as plain data (renderers, meshes, materials,
// textures, fonts, text assets, cameras, colliders, particles, immediate-mode GUI and gizmos).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	#region Assets
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name ?? "";
			return s;
		}

		public bool isSupported
		{
			get { return true; }
		}
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7,
		DXT1 = 10,
		DXT5 = 12,
		RGBA4444 = 13,
		BGRA32 = 14,
		PVRTC_RGB2 = 30,
		PVRTC_RGBA2 = 31,
		PVRTC_RGB4 = 32,
		PVRTC_RGBA4 = 33,
		ETC_RGB4 = 34
	}

	public class Texture : Object
	{
		internal int m_Width = 1;
		internal int m_Height = 1;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; } = 1;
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
			this.format = format;
			m_Pixels = new Color[m_Width * m_Height];
		}

		public TextureFormat format { get; private set; }
		public int mipmapCount { get { return 1; } }

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
				return;
			m_Pixels[y * m_Width + x] = color;
		}

		public Color GetPixel(int x, int y)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height)
				return Color.clear;
			return m_Pixels[y * m_Width + x];
		}

		public void SetPixels(Color[] colors)
		{
			if (colors != null)
				Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
		}

		public Color[] GetPixels()
		{
			return (Color[])m_Pixels.Clone();
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps)
		{
		}

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
		}

		public bool Resize(int width, int height)
		{
			m_Width = Math.Max(1, width);
			m_Height = Math.Max(1, height);
			m_Pixels = new Color[m_Width * m_Height];
			return true;
		}

		public bool LoadImage(byte[] data)
		{
			return data != null && data.Length > 0;
		}

		public byte[] EncodeToPNG()
		{
			return new byte[0];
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

		public Material(Material source)
		{
			if ((object)source != null)
			{
				shader = source.shader;
				mainTexture = source.mainTexture;
				color = source.color;
				name = source.name;
			}
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; } = 2000;

		private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

		public void SetColor(string propertyName, Color color) { m_Properties[propertyName] = color; }
		public void SetFloat(string propertyName, float value) { m_Properties[propertyName] = value; }
		public void SetTexture(string propertyName, Texture texture) { m_Properties[propertyName] = texture; }

		public Color GetColor(string propertyName)
		{
			object v;
			return m_Properties.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.white;
		}

		public float GetFloat(string propertyName)
		{
			object v;
			return m_Properties.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f;
		}

		public Texture GetTexture(string propertyName)
		{
			object v;
			return m_Properties.TryGetValue(propertyName, out v) ? v as Texture : null;
		}

		public bool HasProperty(string propertyName)
		{
			return true;
		}
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public Color[] colors = new Color[0];
		public Bounds bounds;

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
			uv = new Vector2[0];
			normals = new Vector3[0];
			colors = new Color[0];
		}

		public void RecalculateBounds()
		{
		}

		public void RecalculateNormals()
		{
		}
	}

	public class Font : Object
	{
		public Material material;
	}

	/// <summary>A text file shipped with the game (Resources), or a blank one.</summary>
	public class TextAsset : Object
	{
		internal string m_Text = "";
		internal byte[] m_Bytes;

		public TextAsset()
		{
		}

		public string text
		{
			get { return m_Text ?? ""; }
		}

		public byte[] bytes
		{
			get { return m_Bytes ?? Encoding.UTF8.GetBytes(text); }
		}

		public override string ToString()
		{
			return text;
		}
	}

	public class Sprite : Object
	{
	}

	public class PhysicMaterial : Object
	{
	}
	#endregion

	#region Components
	public class Renderer : Component
	{
		private Material m_Material;
		private Material[] m_Materials;

		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
		public int sortingOrder { get; set; }
		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);

		public bool isVisible
		{
			get { return enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy; }
		}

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

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}

		public Material[] materials
		{
			get { return m_Materials ?? new Material[] { material }; }
			set
			{
				m_Materials = value;
				if (value != null && value.Length > 0)
					m_Material = value[0];
			}
		}

		public Material[] sharedMaterials
		{
			get { return materials; }
			set { materials = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public bool updateWhenOffscreen;
	}

	public class LineRenderer : Renderer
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

		public Mesh sharedMesh
		{
			get { return mesh; }
			set { mesh = value; }
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public PhysicMaterial material { get; set; }

		public Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.one); }
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
	}

	public enum TransparencySortMode
	{
		Default = 0,
		Perspective = 1,
		Orthographic = 2
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public TransparencySortMode transparencySortMode;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float aspect = (float)Screen.width / Screen.height;

		/// <summary>The first active camera tagged MainCamera, else the first active camera.</summary>
		public static Camera main
		{
			get
			{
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

		public static Camera current
		{
			get { return main; }
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in EngineCore.FindObjectsOfType(typeof(Camera)))
					list.Add((Camera)o);
				return list.ToArray();
			}
		}

		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			return new Vector3(Screen.width / 2f + local.x, Screen.height / 2f + local.y, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.TransformPoint(new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z));
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material;
		public Font font;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		private bool m_Playing;

		public bool enableEmission { get; set; } = true;
		public bool loop { get; set; } = true;
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float startLifetime { get; set; } = 5f;
		public float emissionRate { get; set; } = 10f;
		public float playbackSpeed { get; set; } = 1f;
		public float duration { get; set; } = 5f;

		/// <summary>Particles emitted so far (stand-in count, nothing is drawn).</summary>
		public int particleCount { get; private set; }

		public bool isPlaying { get { return m_Playing; } }
		public bool isStopped { get { return !m_Playing; } }
		public bool isPaused { get { return false; } }

		public void Emit(int count)
		{
			particleCount += Math.Max(0, count);
		}

		public void Play()
		{
			m_Playing = true;
		}

		public void Play(bool withChildren)
		{
			m_Playing = true;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public void Stop(bool withChildren)
		{
			m_Playing = false;
		}

		public void Pause()
		{
			m_Playing = false;
		}

		public void Clear()
		{
			particleCount = 0;
		}

		public void Simulate(float t)
		{
		}
	}
	#endregion

	#region Settings
	public static class RenderSettings
	{
		public static Material skybox { get; set; }
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static Color ambientLight { get; set; }
	}

	public static class QualitySettings
	{
		private static int s_Level = 2;

		public static string[] names
		{
			get { return new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; }
		}

		public static int GetQualityLevel()
		{
			return s_Level;
		}

		public static void SetQualityLevel(int index)
		{
			s_Level = index;
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			s_Level = index;
		}

		public static int vSyncCount { get; set; }
		public static int antiAliasing { get; set; }
	}
	#endregion

	#region Immediate-mode GUI and gizmos (drawing: no-ops)
	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	[Serializable]
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public string name = "";

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			if (other != null)
			{
				normal = other.normal;
				hover = other.hover;
				active = other.active;
				font = other.font;
				fontSize = other.fontSize;
				fontStyle = other.fontStyle;
				alignment = other.alignment;
				wordWrap = other.wordWrap;
				name = other.name;
			}
		}

		public static GUIStyle none
		{
			get { return new GUIStyle(); }
		}
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;

		public GUIContent()
		{
		}

		public GUIContent(string text)
		{
			this.text = text ?? "";
		}
	}

	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;

		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, Texture image) { }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
		public static bool Button(Rect position, Texture image) { return false; }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return false; }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return false; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}
	#endregion

	public enum PrimitiveType
	{
		Sphere = 0,
		Capsule = 1,
		Cylinder = 2,
		Cube = 3,
		Plane = 4,
		Quad = 5
	}
}
