// Stand-in for the Unity engine (not Unity itself): TextMesh, GUIElement, GUIText, GUITexture; texts and images that keep their values.
namespace UnityEngine
{
	public enum TextAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2
	}

	/// 3D text; shown when its object is active and its renderer (if any) enabled.
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public bool richText = true;
	}

	/// Screen-space element placed in viewport coordinates by its transform's position.
	public class GUIElement : Behaviour
	{
		/// Is the screen point (pixels, origin bottom-left) inside the element's rect?
		public bool HitTest(Vector3 screenPosition)
		{
			return GetScreenRect().Contains(screenPosition);
		}

		public bool HitTest(Vector3 screenPosition, Camera camera)
		{
			return HitTest(screenPosition);
		}

		public virtual Rect GetScreenRect()
		{
			return new Rect(0f, 0f, 0f, 0f);
		}

		public Rect GetScreenRect(Camera camera)
		{
			return GetScreenRect();
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = NewMaterial();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public Vector2 pixelOffset;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public bool richText = true;
		public Color color = Color.white;

		static Material NewMaterial()
		{
			Material m = new Material(Shader.Find("GUI/Text Shader"));
			m.name = "Font Material";
			return m;
		}

		/// A rough rect: the text at its anchor point, half the font size wide per character.
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			float size = fontSize > 0 ? fontSize : 16f;
			float w = (text ?? "").Length * size * 0.5f, h = size * 1.2f;
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - h, w, h);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		/// Pixel rect, relative to the viewport point of the transform's position, grown by the transform's scale.
		public Rect pixelInset;
		public RectOffset border = new RectOffset();

		public override Rect GetScreenRect()
		{
			Transform t = transform;
			Vector3 p = t.position;
			Vector3 s = t.lossyScale;
			float w = Screen.width, h = Screen.height;
			float x = p.x * w - s.x * w * 0.5f + pixelInset.x;
			float y = p.y * h - s.y * h * 0.5f + pixelInset.y;
			return new Rect(x, y, s.x * w + pixelInset.width, s.y * h + pixelInset.height);
		}
	}
}
