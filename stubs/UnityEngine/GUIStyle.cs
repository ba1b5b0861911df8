// Stand-in for the Unity engine (not Unity itself): GUIStyle, GUIStyleState, GUISkin, GUIContent and the GUI enums.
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

	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}

	/// How a style looks in one state (normal, hover, active...).
	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;

		public GUIStyle()
		{
		}

		public override string ToString()
		{
			return "GUIStyle '" + name + "'";
		}
	}

	[Serializable]
	public class GUIContent
	{
		public string text = "";
		public Texture image;

		public GUIContent(string text)
		{
			this.text = text ?? "";
		}
	}

	/// The set of styles GUI draws with when no style is given.
	public class GUISkin : ScriptableObject
	{
		public GUIStyle box = Named("box");
		public GUIStyle label = Named("label");
		public GUIStyle button = Named("button");

		static GUIStyle Named(string n)
		{
			GUIStyle s = new GUIStyle();
			s.name = n;
			s.normal.textColor = Color.white;
			s.hover.textColor = Color.white;
			s.active.textColor = Color.white;
			return s;
		}
	}
}
