// Stand-in for the Unity engine (not Unity itself): the asset types (Texture, Texture2D, Font, AudioClip, TextAsset, Shader, Material, Mesh).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	/// An image; only its size and settings are kept.
	public class Texture : Object
	{
		internal int m_width;
		internal int m_height;

		public virtual int width { get { return m_width; } set { m_width = value; } }
		public virtual int height { get { return m_height; } set { m_height = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			m_width = width;
			m_height = height;
		}

		/// Takes the size from PNG data (the IHDR header); false when it is not a PNG.
		public bool LoadImage(byte[] data)
		{
			// Unity's LoadImage also accepts JPG data and decodes the pixels into the texture.
			// Here any non-PNG data returns false, and for a PNG only the size is read.
			int w, h;
			if (!PngSize(data, out w, out h))
				return false;
			m_width = w;
			m_height = h;
			return true;
		}

		internal static bool PngSize(byte[] data, out int width, out int height)
		{
			width = 0;
			height = 0;
			if (data == null || data.Length < 24)
				return false;
			byte[] sig = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			for (int i = 0; i < 8; i++)
				if (data[i] != sig[i])
					return false;
			if (data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R')
				return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class Font : Object
	{
	}

	/// Sound data; nothing is decoded, only its length is known.
	public class AudioClip : Object
	{
		internal float m_length;

		public float length { get { return m_length; } }

		/// A clip from WAV file data: length = data bytes / byte rate of its "fmt " chunk; null if not a WAV.
		internal static AudioClip FromWav(string name, byte[] data)
		{
			if (data == null || data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || Encoding.ASCII.GetString(data, 8, 4) != "WAVE")
				return null;
			int channels = 1, rate = 44100, byteRate = 0, blockAlign = 0;
			long dataSize = -1;
			int pos = 12;
			while (pos + 8 <= data.Length)
			{
				string id = Encoding.ASCII.GetString(data, pos, 4);
				long size = BitConverter.ToUInt32(data, pos + 4);
				int body = pos + 8;
				if (id == "fmt " && body + 16 <= data.Length)
				{
					channels = BitConverter.ToUInt16(data, body + 2);
					rate = (int)BitConverter.ToUInt32(data, body + 4);
					byteRate = (int)BitConverter.ToUInt32(data, body + 8);
					blockAlign = BitConverter.ToUInt16(data, body + 12);
				}
				else if (id == "data")
				{
					dataSize = Math.Min(size, data.Length - body);
					break;
				}
				pos = body + (int)size + (int)(size & 1);
			}
			if (dataSize < 0)
				dataSize = 0;
			AudioClip c = new AudioClip();
			c.name = name;
			c.m_length = byteRate > 0 ? dataSize / (float)byteRate : 0f;
			return c;
		}
	}

	public class TextAsset : Object
	{
		internal byte[] m_bytes = new byte[0];

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_bytes = bytes ?? new byte[0];
		}

		/// The file as UTF-8 text (a byte-order mark is dropped).
		public string text
		{
			get
			{
				int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
			}
		}

		public override string ToString()
		{
			return text;
		}
	}

	public class Shader : Object
	{
		/// Every name is found (nothing is compiled here).
		public static Shader Find(string name)
		{
			// Unity returns null for an unknown shader name; this stub always returns a new Shader
			// carrying the name.
			Shader s = new Shader();
			s.name = name ?? "";
			return s;
		}
	}

	/// Named colours, textures, offsets, scales and floats; "_Color" and "_MainTex" back the shortcuts.
	public class Material : Object
	{
		internal Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		internal Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
		internal Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();
		internal Dictionary<string, Vector2> m_scales = new Dictionary<string, Vector2>();
		internal Dictionary<string, float> m_floats = new Dictionary<string, float>();
		internal Renderer m_instanceOwner;

		public Shader shader;
		public int renderQueue = 2000;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			CopyPropertiesFromMaterial(source);
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
		}

		public Material(string contents)
		{
			// Unity's Material(string) reads the string as shader source. This stub passes it to
			// Shader.Find as a name, so new Material("Diffuse") gets a shader named Diffuse.
			shader = Shader.Find(contents);
		}

		public void CopyPropertiesFromMaterial(Material mat)
		{
			m_colors = new Dictionary<string, Color>(mat.m_colors);
			m_textures = new Dictionary<string, Texture>(mat.m_textures);
			m_offsets = new Dictionary<string, Vector2>(mat.m_offsets);
			m_scales = new Dictionary<string, Vector2>(mat.m_scales);
			m_floats = new Dictionary<string, float>(mat.m_floats);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { return GetTextureScale("_MainTex"); }
			set { SetTextureScale("_MainTex", value); }
		}

		public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }

		/// White when never set.
		public Color GetColor(string propertyName)
		{
			Color c;
			return m_colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_textures.TryGetValue(propertyName, out t) ? t : null;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { m_offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return m_offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}

		public void SetTextureScale(string propertyName, Vector2 scale) { m_scales[propertyName] = scale; }

		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return m_scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
		}
	}

	/// Vertex data; arrays are handed out as copies, as the engine does.
	public class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0];
		Vector3[] m_normals = new Vector3[0];
		Vector2[] m_uv = new Vector2[0];
		Vector2[] m_uv2 = new Vector2[0];
		Color[] m_colors = new Color[0];
		int[] m_triangles = new int[0];

		public Bounds bounds;
		internal MeshFilter m_owner;

		public Vector3[] vertices
		{
			get { return (Vector3[])m_vertices.Clone(); }
			set
			{
				m_vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		public Vector3[] normals { get { return (Vector3[])m_normals.Clone(); } set { m_normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_uv.Clone(); } set { m_uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public Vector2[] uv2 { get { return (Vector2[])m_uv2.Clone(); } set { m_uv2 = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])m_colors.Clone(); } set { m_colors = value == null ? new Color[0] : (Color[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_triangles.Clone(); } set { m_triangles = value == null ? new int[0] : (int[])value.Clone(); } }

		public int vertexCount
		{
			get { return m_vertices.Length; }
		}

		public void RecalculateBounds()
		{
			if (m_vertices.Length == 0)
			{
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Bounds b = new Bounds(m_vertices[0], Vector3.zero);
			for (int i = 1; i < m_vertices.Length; i++)
				b.Encapsulate(m_vertices[i]);
			bounds = b;
		}
	}
}
