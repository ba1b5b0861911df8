using UnityEngine;

/// <summary>
/// GUI calls laid out on a fixed 1024x768 screen, scaled to the real one.
/// </summary>
public static class GUIExt
{
	public static bool Button(Rect rect, string text, GUIStyle style)
	{
		return GUI.Button(GameManager.m_instance.ConvertRect(rect), text, style);
	}
	
	public static void Label(Rect rect, string text, GUIStyle style)
	{
		GUI.Label(GameManager.m_instance.ConvertRect(rect), text, style);
	}
	
	public static string TextArea(Rect rect, string text, GUIStyle style)
	{
		return GUI.TextArea(GameManager.m_instance.ConvertRect(rect), text, style);
	}
	
	public static void DrawTexture(Rect rect, Texture texture)
	{
		GUI.DrawTexture(GameManager.m_instance.ConvertRect(rect), texture);
	}
}
