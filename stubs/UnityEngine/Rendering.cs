// Stand-in for UnityEngine rendering types: Shader, Material, Texture, renderers, TextMesh, lights, lightmaps,
// RenderSettings, particles and Terrain. They hold their values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		/// <summary>
		/// An unknown name gives a new shader here, cached under that name, unlike Unity, which
		/// returns null when no shader of that name is found.
		/// </summary>
		public static Shader Find(string name)
		{
			lock (s_shaders)
			{
				if (!s_shaders.TryGetValue(name, out Shader s))
					s_shaders[name] = s = new Shader { name = name };
				return s;
			}
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		internal Renderer m_owner;

		public Material() { name = ""; }
		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			foreach (KeyValuePair<string, object> kv in source.m_props) m_props[kv.Key] = kv.Value;
		}

		public Shader shader { get; set; }
		public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return Get("_MainTex_ST", Vector2.one); } set { SetTextureScale("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return Get("_MainTex_OF", Vector2.zero); } set { SetTextureOffset("_MainTex", value); } }

		T Get<T>(string key, T def) => m_props.TryGetValue(key, out object v) ? (T)v : def;
		public void SetColor(string propertyName, Color color) { m_props[propertyName] = color; }
		public Color GetColor(string propertyName) => Get(propertyName, Color.white);
		public void SetTexture(string propertyName, Texture texture) { m_props[propertyName] = texture; }
		public void SetTextureScale(string propertyName, Vector2 scale) { m_props[propertyName + "_ST"] = scale; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_props[propertyName + "_OF"] = offset; }
	}

	public class Renderer : Component
	{
		Material m_instance;

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
		// The first read gives this renderer its own copy of the shared material, as Unity does.
		public Material material
		{
			get
			{
				if (m_instance == null || sharedMaterial != m_instance || m_instance.m_owner != this)
				{
					m_instance = sharedMaterial != null ? new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" } : new Material();
					m_instance.m_owner = this;
					sharedMaterial = m_instance;
				}
				return m_instance;
			}
			set { sharedMaterial = m_instance = value; if (value != null) value.m_owner = this; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		readonly List<Vector3> m_points = new List<Vector3>();
		float m_startWidth = 1f, m_endWidth = 1f;

		/// <summary>
		/// An index past the end grows the list with zero points in this stub, unlike Unity, which
		/// reports an error when the index is not below positionCount.
		/// </summary>
		public void SetPosition(int index, Vector3 position)
		{
			while (m_points.Count <= index) m_points.Add(Vector3.zero);
			m_points[index] = position;
		}
		public void SetWidth(float start, float end) { m_startWidth = start; m_endWidth = end; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
		public Color color { get; set; } = Color.white;
		public float offsetZ { get; set; }
	}

	public class Light : Behaviour
	{
	}

	public class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float time { get; private set; }

		public void Play() { isPlaying = true; }
		// Fast-forwards by t seconds and leaves the system paused, as Unity does.
		public void Simulate(float t, bool withChildren = true, bool restart = true)
		{
			// withChildren is ignored in this stub, while Unity also simulates child particle
			// systems when it is true.
			time = restart ? t : time + t;
			isPlaying = false;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
	}

	public class Terrain : Behaviour
	{
		public enum MaterialType { BuiltInStandard, BuiltInLegacyDiffuse, Custom }

		public Material materialTemplate { get; set; }
		public MaterialType materialType { get; set; }
	}
}
