// Stand-in for the Unity engine (not Unity itself): TextMesh, GUIElement, GUIText, GUITexture; texts and images that keep their values.
namespace UnityEngine
{
	/// 3D text; shown when its object is active and its renderer (if any) enabled.
	public class TextMesh : Component
	{
		public string text = "";
	}

	/// Screen-space element placed in viewport coordinates by its transform's position.
	public class GUIElement : Behaviour
	{
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material = NewMaterial();
		public int fontSize;

		static Material NewMaterial()
		{
			Material m = new Material(Shader.Find("GUI/Text Shader"));
			m.name = "Font Material";
			return m;
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		/// Pixel rect, relative to the viewport point of the transform's position, grown by the transform's scale.
		public Rect pixelInset;
	}
}
