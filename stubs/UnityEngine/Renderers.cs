// Stand-in for the Unity engine: renderers, materials and shaders. They draw nothing; they hold the values
// the game sets (materials and their properties, sorting layer and order). Missing art is a blank material.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		// Shaders are engine assets that are not in the repo: each name gives one shader named so.
		public static Shader Find(string name)
		{
			lock (s_shaders)
			{
				Shader shader;
				if (!s_shaders.TryGetValue(name, out shader))
				{
					shader = new Shader();
					shader.name = name;
					s_shaders[name] = shader;
				}
				return shader;
			}
		}
	}

	// Holds the shader, render queue and the properties set on it (a property exists once it is set).
	public class Material : Object
	{
		const string COLOR_PROPERTY = "_Color";

		readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();
		int m_render_queue = -1;

		public Shader shader;

		// A blank material (missing art), with a blank shader (a material always has one).
		internal Material()
		{
			shader = Shader.Find("");
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			m_render_queue = source.m_render_queue;
			foreach (KeyValuePair<string, object> pair in source.m_properties)
				m_properties[pair.Key] = pair.Value;
		}

		// -1 (the default) means the shader's queue: Geometry, 2000.
		public int renderQueue
		{
			get { return m_render_queue == -1 ? 2000 : m_render_queue; }
			set { m_render_queue = value; }
		}

		public Color color
		{
			get { return HasProperty(COLOR_PROPERTY) ? GetColor(COLOR_PROPERTY) : Color.white; }
			set { SetColor(COLOR_PROPERTY, value); }
		}

		public bool HasProperty(string name)
		{
			return m_properties.ContainsKey(name);
		}

		public void SetColor(string name, Color value) { m_properties[name] = value; }
		public void SetFloat(string name, float value) { m_properties[name] = value; }

		public Color GetColor(string name)
		{
			object value;
			return m_properties.TryGetValue(name, out value) && value is Color ? (Color)value : new Color(0f, 0f, 0f, 0f);
		}

		public float GetFloat(string name)
		{
			object value;
			return m_properties.TryGetValue(name, out value) && value is float ? (float)value : 0f;
		}
	}

	public class Renderer : Component
	{
		Material[] m_shared_materials;
		bool m_instanced;

		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		// A renderer whose materials were not set (missing art) has one blank material.
		public Material[] sharedMaterials
		{
			get
			{
				if (m_shared_materials == null)
					m_shared_materials = new Material[] { new Material() { name = "Default-Material" } };
				return (Material[])m_shared_materials.Clone();
			}
			set
			{
				m_shared_materials = value == null ? new Material[0] : (Material[])value.Clone();
				m_instanced = false;
			}
		}

		public Material sharedMaterial
		{
			get
			{
				Material[] materials = sharedMaterials;
				return materials.Length == 0 ? null : materials[0];
			}
			set { sharedMaterials = new Material[] { value }; }
		}

		// The renderer's own copy of its first material, made on first use as in Unity.
		public Material material
		{
			get
			{
				Material[] materials = sharedMaterials;
				if (materials.Length == 0 || materials[0] == null)
					return null;
				if (!m_instanced)
				{
					materials[0] = new Material(materials[0]) { name = materials[0].name + " (Instance)" };
					m_shared_materials = materials;
					m_instanced = true;
				}
				return m_shared_materials[0];
			}
			set
			{
				sharedMaterial = value;
				m_instanced = true;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	// A line through its points, in world space.
	public class LineRenderer : Renderer
	{
		Vector3[] m_positions = new Vector3[0];

		public int positionCount
		{
			get { return m_positions.Length; }
			set { System.Array.Resize(ref m_positions, value); }
		}

		public void SetPosition(int index, Vector3 position)
		{
			m_positions[index] = position;
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public bool updateWhenOffscreen;
	}
}
