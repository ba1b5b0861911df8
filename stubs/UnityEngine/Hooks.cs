// Stand-in for the Unity engine (not Unity itself): where the frame loop meets input, GUI, cameras and renderers (internal).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Hooks
	{
		static Dictionary<Renderer, bool> s_visible = new Dictionary<Renderer, bool>(ReferenceEqualityComparer.Instance);

		internal static void BeginFrame()
		{
		}

		internal static void EndFrame()
		{
			UnityHost.InputFeed.EndFrame();
		}

		// OnBecameVisible/OnBecameInvisible when a renderer's isVisible (its bounds in the main camera's view) changes.
		internal static void Visibility()
		{
			Dictionary<Renderer, bool> next = new Dictionary<Renderer, bool>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Renderer, bool>> changes = new List<KeyValuePair<Renderer, bool>>();
			foreach (GameObject go in new List<GameObject>(Runtime.SceneObjects()))
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_components)
				{
					Renderer r = c as Renderer;
					if (r == null || r.m_destroyed)
						continue;
					bool visible = r.isVisible;
					bool was;
					s_visible.TryGetValue(r, out was);
					next[r] = visible;
					if (visible != was)
						changes.Add(new KeyValuePair<Renderer, bool>(r, visible));
				}
			}
			s_visible = next;
			foreach (KeyValuePair<Renderer, bool> change in changes)
				if (Object.Alive(change.Key))
					Runtime.SendToObject(change.Key.m_gameObject, change.Value ? "OnBecameVisible" : "OnBecameInvisible", null);
		}

		// OnGUI once per queued input event, then a Repaint pass that GUI records.
		internal static void RunGUI()
		{
			foreach (Event e in Event.TakeQueued())
			{
				Event.current = e;
				Runtime.RunGUIPass();
			}
			Event.current = Event.ForPass(EventType.Repaint);
			GUI.BeginRepaint();
			Runtime.RunGUIPass();
			Event.current = null;
		}

		internal static void BeforeOnGUI()
		{
			GUI.BeginOnGUI();
		}

		internal static List<string> ScreenText()
		{
			List<string> lines = new List<string>();
			foreach (GameObject go in Runtime.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_components)
				{
					if (c.m_destroyed)
						continue;
					TextMesh tm = c as TextMesh;
					if (tm != null)
					{
						Renderer r = go.GetComponent<Renderer>();
						if ((r == null || (r.enabled && Array.Exists(Camera.allCameras, cam => cam.Sees(r.bounds)))) && !string.IsNullOrEmpty(tm.text))
							lines.Add(tm.text);
					}
					GUIText gt = c as GUIText;
					if (gt != null && gt.enabled && !string.IsNullOrEmpty(gt.text))
						lines.Add(gt.text);
					GUITexture gx = c as GUITexture;
					if (gx != null && gx.enabled && gx.texture != null)
						lines.Add("[" + gx.texture.name + "]");
				}
			}
			lines.AddRange(GUI.LastDrawn);
			return lines;
		}

		internal static void Reset()
		{
			s_visible = new Dictionary<Renderer, bool>(ReferenceEqualityComparer.Instance);
			Input.Reset();
			Event.TakeQueued();
			Event.current = null;
			GUI.LastDrawn.Clear();
		}
	}
}
