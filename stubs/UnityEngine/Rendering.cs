// Stand-in for the engine's rendering components (Renderer, MeshRenderer, TrailRenderer,
// MeshFilter, ParticleSystem, ParticleEmitter), Gizmos and Handheld, written for this project, not
// the engine. Nothing is drawn: the components hold what is set on them. Renderer.material and
// MeshFilter.mesh make a per-component copy on first access, as the engine does.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool m_Enabled = true;
		Material m_SharedMaterial;
		// The copy this renderer made for `material`; not copied by Instantiate, so a clone makes
		// its own.
		[NonSerialized] Material m_Instance;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; } }

		// The renderer's own copy of its material, made on first access (a blank one when it has
		// none).
		public Material material
		{
			get
			{
				if (m_SharedMaterial == null) m_SharedMaterial = new Material(null);
				if (!ReferenceEquals(m_SharedMaterial, m_Instance))
				{
					m_Instance = m_SharedMaterial.Copy();
					m_SharedMaterial = m_Instance;
				}
				return m_Instance;
			}
			set { m_SharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		[NonSerialized] Mesh m_Instance;

		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }

		// The filter's own copy of its mesh, made on first access (a new empty mesh when none).
		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null) m_Instance = m_Mesh = new Mesh();
				else if (!ReferenceEquals(m_Mesh, m_Instance)) m_Instance = m_Mesh = Copy(m_Mesh);
				return m_Instance;
			}
			set { m_Mesh = value; }
		}

		static Mesh Copy(Mesh from)
		{
			Mesh m = (Mesh)from.CloneAsset();
			m.vertices = (Vector3[])from.vertices.Clone();
			m.uv = (Vector2[])from.uv.Clone();
			m.colors = (Color[])from.colors.Clone();
			m.triangles = (int[])from.triangles.Clone();
			return m;
		}
	}

	// Plays once for five seconds from when its object becomes active.
	public class ParticleSystem : Component
	{
		[NonSerialized] bool m_Playing;
		[NonSerialized] float m_StartTime;

		public bool isPlaying { get { return m_Playing && Time.time - m_StartTime < 5f; } }

		internal override void OnEngineEnable()
		{
			m_Playing = true;
			m_StartTime = Time.time;
		}
	}

	public class ParticleEmitter : Component
	{
		public void Emit() { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	// The device: a vibration does nothing.
	public static class Handheld
	{
		public static void Vibrate() { }
	}
}
