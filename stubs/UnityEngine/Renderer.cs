// Stand-in for the Unity engine (not Unity itself): Renderer and its kinds (MeshRenderer, SkinnedMeshRenderer, LineRenderer), MeshFilter.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// Draws nothing; keeps its materials and says whether the main camera would see it.
	public class Renderer : Component
	{
		internal bool m_enabled = true;
		internal Material[] m_sharedMaterials = new Material[0];

		public bool enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		/// The first material, shared with every renderer that uses it.
		public Material sharedMaterial
		{
			get { return m_sharedMaterials.Length > 0 ? m_sharedMaterials[0] : null; }
			set
			{
				if (m_sharedMaterials.Length == 0)
					m_sharedMaterials = new Material[1];
				m_sharedMaterials[0] = value;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_sharedMaterials.Clone(); }
			set
			{
				m_sharedMaterials = value == null ? new Material[0] : (Material[])value.Clone();
			}
		}

		/// This renderer's own copy of its first material, made on first use; changing it changes
		/// no other renderer. Setting it is setting sharedMaterial.
		public Material material
		{
			get
			{
				Material[] inst = Instances();
				return inst.Length > 0 ? inst[0] : null;
			}
			set { sharedMaterial = value; }
		}

		/// Own copies of all its materials (see material).
		public Material[] materials
		{
			get { return (Material[])Instances().Clone(); }
			set { sharedMaterials = value; }
		}

		bool OwnsAll(Material[] mats)
		{
			foreach (Material m in mats)
				if (m != null && !ReferenceEquals(m.m_instanceOwner, this))
					return false;
			return true;
		}

		/// The materials, each replaced by a copy owned by this renderer unless it already is one
		/// (a copy made by Instantiate shares the original's and makes its own).
		Material[] Instances()
		{
			if (OwnsAll(m_sharedMaterials))
				return m_sharedMaterials;
			Material[] inst = new Material[m_sharedMaterials.Length];
			for (int i = 0; i < inst.Length; i++)
			{
				Material from = m_sharedMaterials[i];
				if (from == null || ReferenceEquals(from.m_instanceOwner, this))
				{
					inst[i] = from;
					continue;
				}
				Material m = new Material(from);
				m.name = from.name.EndsWith(" (Instance)", StringComparison.Ordinal) ? from.name : from.name + " (Instance)";
				m.m_instanceOwner = this;
				inst[i] = m;
			}
			m_sharedMaterials = inst;
			return inst;
		}

		/// World box: the mesh's bounds (if a MeshFilter has one) scaled and placed by the
		/// transform, else a box of the transform's scale around its position.
		public Bounds bounds
		{
			get
			{
				Transform t = transform;
				Vector3 scale = t.lossyScale;
				scale = new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z));
				MeshFilter mf = gameObject.GetComponent<MeshFilter>();
				Mesh mesh = mf != null ? mf.sharedMesh : null;
				if (mesh != null && mesh.vertexCount > 0)
				{
					Bounds lb = mesh.bounds;
					Bounds wb = new Bounds(t.TransformPoint(lb.center), Vector3.zero);
					Vector3 lo = lb.min, hi = lb.max;
					for (int i = 0; i < 8; i++)
						wb.Encapsulate(t.TransformPoint(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z)));
					return wb;
				}
				return new Bounds(t.position, scale);
			}
		}

		/// Enabled, on an active object, and its bounds in the main camera's view.
		public bool isVisible
		{
			get
			{
				if (!m_enabled || !Alive(this) || !gameObject.activeInHierarchy)
					return false;
				Camera cam = Camera.main;
				return cam != null && cam.Sees(bounds);
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	/// Keeps its points, widths and colours.
	public class LineRenderer : Renderer
	{
		// A new line has two points, as in the engine, so SetPosition(0/1) works without SetVertexCount.
		internal List<Vector3> m_positions = new List<Vector3> { Vector3.zero, new Vector3(0f, 0f, 1f) };
		internal float m_startWidth = 1f;

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_positions.Count)
			{
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
				return;
			}
			m_positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return index >= 0 && index < m_positions.Count ? m_positions[index] : Vector3.zero;
		}

		public void SetWidth(float start, float end)
		{
			m_startWidth = start;
		}

		public float startWidth { get { return m_startWidth; } }
	}

	public class MeshFilter : Component
	{
		Mesh m_mesh;

		public Mesh sharedMesh
		{
			get { return m_mesh; }
			set { m_mesh = value; }
		}

		/// This filter's own copy of its mesh, made on first use (setting it makes the given mesh its own).
		public Mesh mesh
		{
			get
			{
				if (m_mesh == null)
					return null;
				if (!ReferenceEquals(m_mesh.m_owner, this))
				{
					Mesh copy = new Mesh();
					copy.name = m_mesh.name.EndsWith(" Instance", StringComparison.Ordinal) ? m_mesh.name : m_mesh.name + " Instance";
					copy.vertices = m_mesh.vertices;
					copy.normals = m_mesh.normals;
					copy.uv = m_mesh.uv;
					copy.uv2 = m_mesh.uv2;
					copy.colors = m_mesh.colors;
					copy.triangles = m_mesh.triangles;
					copy.bounds = m_mesh.bounds;
					copy.m_owner = this;
					m_mesh = copy;
				}
				return m_mesh;
			}
			set { m_mesh = value; }
		}
	}
}
