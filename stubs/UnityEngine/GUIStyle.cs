// Stand-in for the Unity engine (not Unity itself): GUIStyle, GUIStyleState, GUISkin, GUIContent, RectOffset and the GUI enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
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

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}

	[Serializable]
	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;

		public RectOffset()
		{
		}

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }

		public Rect Add(Rect rect)
		{
			return new Rect(rect.x - left, rect.y - top, rect.width + left + right, rect.height + top + bottom);
		}

		public Rect Remove(Rect rect)
		{
			return new Rect(rect.x + left, rect.y + top, rect.width - left - right, rect.height - top - bottom);
		}
	}

	/// How a style looks in one state (normal, hover, active...).
	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;

		internal GUIStyleState Copy()
		{
			GUIStyleState s = new GUIStyleState();
			s.background = background;
			s.textColor = textColor;
			return s;
		}
	}

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public GUIStyleState onHover = new GUIStyleState();
		public GUIStyleState onActive = new GUIStyleState();
		public GUIStyleState onFocused = new GUIStyleState();
		public RectOffset border = new RectOffset();
		public RectOffset margin = new RectOffset();
		public RectOffset padding = new RectOffset();
		public RectOffset overflow = new RectOffset();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public bool richText = true;
		public Vector2 contentOffset;
		public float fixedWidth;
		public float fixedHeight;
		public bool stretchWidth = true;
		public bool stretchHeight;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			if (other == null)
				return;
			name = other.name;
			normal = other.normal.Copy();
			hover = other.hover.Copy();
			active = other.active.Copy();
			focused = other.focused.Copy();
			onNormal = other.onNormal.Copy();
			onHover = other.onHover.Copy();
			onActive = other.onActive.Copy();
			onFocused = other.onFocused.Copy();
			border = new RectOffset(other.border.left, other.border.right, other.border.top, other.border.bottom);
			margin = new RectOffset(other.margin.left, other.margin.right, other.margin.top, other.margin.bottom);
			padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
			overflow = new RectOffset(other.overflow.left, other.overflow.right, other.overflow.top, other.overflow.bottom);
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			richText = other.richText;
			contentOffset = other.contentOffset;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
			stretchWidth = other.stretchWidth;
			stretchHeight = other.stretchHeight;
		}

		public static GUIStyle none
		{
			get { return new GUIStyle(); }
		}

		public override string ToString()
		{
			return "GUIStyle '" + name + "'";
		}

		public static implicit operator GUIStyle(string str)
		{
			GUIStyle s = GUI.skin.GetStyle(str);
			return s ?? new GUIStyle();
		}
	}

	[Serializable]
	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public string tooltip = "";

		public GUIContent()
		{
		}

		public GUIContent(string text)
		{
			this.text = text ?? "";
		}

		public GUIContent(Texture image)
		{
			this.image = image;
		}

		public GUIContent(string text, Texture image)
		{
			this.text = text ?? "";
			this.image = image;
		}

		public GUIContent(string text, string tooltip)
		{
			this.text = text ?? "";
			this.tooltip = tooltip ?? "";
		}

		public GUIContent(string text, Texture image, string tooltip)
		{
			this.text = text ?? "";
			this.image = image;
			this.tooltip = tooltip ?? "";
		}

		public GUIContent(GUIContent src)
		{
			text = src.text;
			image = src.image;
			tooltip = src.tooltip;
		}

		public static GUIContent none
		{
			get { return new GUIContent(""); }
		}
	}

	/// The set of styles GUI draws with when no style is given.
	public class GUISkin : ScriptableObject
	{
		public Font font;
		public GUIStyle box = Named("box");
		public GUIStyle label = Named("label");
		public GUIStyle textField = Named("textfield");
		public GUIStyle textArea = Named("textarea");
		public GUIStyle button = Named("button");
		public GUIStyle toggle = Named("toggle");
		public GUIStyle window = Named("window");
		public GUIStyle horizontalSlider = Named("horizontalslider");
		public GUIStyle horizontalSliderThumb = Named("horizontalsliderthumb");
		public GUIStyle verticalSlider = Named("verticalslider");
		public GUIStyle verticalSliderThumb = Named("verticalsliderthumb");
		public GUIStyle horizontalScrollbar = Named("horizontalscrollbar");
		public GUIStyle verticalScrollbar = Named("verticalscrollbar");
		public GUIStyle scrollView = Named("scrollview");
		public GUIStyle[] customStyles = new GUIStyle[0];

		static GUIStyle Named(string n)
		{
			GUIStyle s = new GUIStyle();
			s.name = n;
			s.normal.textColor = Color.white;
			s.hover.textColor = Color.white;
			s.active.textColor = Color.white;
			return s;
		}

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = FindStyle(styleName);
			if (s == null)
				Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return s;
		}

		public GUIStyle FindStyle(string styleName)
		{
			if (string.IsNullOrEmpty(styleName))
				return null;
			foreach (GUIStyle s in new GUIStyle[] { box, label, textField, textArea, button, toggle, window, horizontalSlider, horizontalSliderThumb, verticalSlider, verticalSliderThumb, horizontalScrollbar, verticalScrollbar, scrollView })
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
					return s;
			if (customStyles != null)
				foreach (GUIStyle s in customStyles)
					if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase))
						return s;
			return null;
		}
	}
}
