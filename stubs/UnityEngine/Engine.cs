// Stand-in for the Unity engine (not Unity itself): the host's side of the engine (settings, scenes, frames, prefabs, screen text, reset).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace UnityHost
{
	public static class Engine
	{
		static readonly Dictionary<string, string> s_settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		static bool s_settingsRead;

		/// Settings read from environment variables GAME_<key> at Reset (and at first use).
		public static Dictionary<string, string> Settings
		{
			get
			{
				if (!s_settingsRead)
					ReadSettings();
				return s_settings;
			}
		}

		public static string Setting(string key)
		{
			string v;
			return Settings.TryGetValue(key, out v) && v != null ? v : "";
		}

		static void ReadSettings()
		{
			s_settingsRead = true;
			s_settings.Clear();
			string[] keys = { "PrefsFile", "ResourcesPath", "ServerUrl", "Reachable", "ScreenWidth", "ScreenHeight", "FacebookAccount", "LayersFile" };
			foreach (string key in keys)
			{
				string v = Environment.GetEnvironmentVariable("GAME_" + key);
				if (v != null)
					s_settings[key] = v;
			}
			foreach (System.Collections.DictionaryEntry e in Environment.GetEnvironmentVariables())
			{
				string name = (string)e.Key;
				if (name.StartsWith("GAME_", StringComparison.Ordinal) && name.Length > 5 && !s_settings.ContainsKey(name.Substring(5)))
					s_settings[name.Substring(5)] = (string)e.Value;
			}
			if (!s_settings.ContainsKey("PrefsFile"))
				s_settings["PrefsFile"] = Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt");
			if (!s_settings.ContainsKey("ResourcesPath"))
				s_settings["ResourcesPath"] = FindUpward(Path.Combine("src", "Resources")) ?? "";
			if (!s_settings.ContainsKey("ServerUrl"))
				s_settings["ServerUrl"] = "";
			if (!s_settings.ContainsKey("Reachable"))
				s_settings["Reachable"] = s_settings["ServerUrl"].Length > 0 ? "true" : "false";
			if (!s_settings.ContainsKey("ScreenWidth"))
				s_settings["ScreenWidth"] = "1024";
			if (!s_settings.ContainsKey("ScreenHeight"))
				s_settings["ScreenHeight"] = "768";
			if (!s_settings.ContainsKey("FacebookAccount"))
				s_settings["FacebookAccount"] = "";
			if (!s_settings.ContainsKey("LayersFile"))
			{
				string layers = "";
				if (s_settings["ResourcesPath"].Length > 0)
					layers = Path.GetFullPath(Path.Combine(s_settings["ResourcesPath"], "..", "ProjectSettings", "TagManager.txt"));
				if (layers.Length == 0 || !File.Exists(layers))
					layers = FindUpward(Path.Combine("src", "ProjectSettings", "TagManager.txt")) ?? layers;
				s_settings["LayersFile"] = layers;
			}
		}

		static string FindUpward(string relative)
		{
			foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				DirectoryInfo dir = string.IsNullOrEmpty(start) ? null : new DirectoryInfo(start);
				while (dir != null)
				{
					string candidate = Path.Combine(dir.FullName, relative);
					if (Directory.Exists(candidate) || File.Exists(candidate))
						return candidate;
					dir = dir.Parent;
				}
			}
			return null;
		}

		// Scenes

		/// Registers a scene built in code; its index is the order of registration. Awake/OnEnable of what it builds run after build returns.
		public static void RegisterScene(string name, Action build)
		{
			for (int i = 0; i < Runtime.s_scenes.Count; i++)
			{
				if (Runtime.s_scenes[i].Key == name)
				{
					Runtime.s_scenes[i] = new KeyValuePair<string, Action>(name, build);
					return;
				}
			}
			Runtime.s_scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// Loads a registered scene at once, as a level load (objects not marked DontDestroyOnLoad are destroyed).
		public static void LoadScene(string name)
		{
			Runtime.PerformLoad(name);
		}

		public static string LoadedScene
		{
			get { return Runtime.s_loadedLevelName; }
		}

		public static IList<string> Scenes
		{
			get
			{
				List<string> names = new List<string>();
				foreach (KeyValuePair<string, Action> s in Runtime.s_scenes)
					names.Add(s.Key);
				return names;
			}
		}

		// Frames

		/// Real time of one frame in seconds (default 1/30); Time.deltaTime is this times Time.timeScale.
		public static float FrameTime
		{
			get { return Runtime.s_frameTime; }
			set { Runtime.s_frameTime = value > 0f ? value : 1f / 30f; }
		}

		public static void Frame()
		{
			Runtime.Frame();
		}

		/// Runs frames for the given real time.
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Runtime.s_frameTime - 1e-4);
			for (int i = 0; i < frames && !Runtime.s_quit; i++)
				Runtime.Frame();
		}

		/// Runs frames until the condition holds or the real time runs out; true when it held.
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			int frames = (int)Math.Ceiling(maxSeconds / Runtime.s_frameTime - 1e-4);
			for (int i = 0; i < frames && !Runtime.s_quit; i++)
			{
				if (condition())
					return true;
				Runtime.Frame();
			}
			return condition();
		}

		/// Destroys every object (DontDestroyOnLoad ones too, without messages) and clears time, input, invokes, coroutines and settings (read again); registered scenes are kept.
		/// Exceptions thrown by scripts since the last Reset ("Type: message").
		public static readonly List<string> Exceptions = new List<string>();

		public static void Reset()
		{
			Exceptions.Clear();
			Runtime.ResetAll();
			ReadSettings();
		}

		/// Sends OnApplicationQuit (as Application.Quit does); frames do nothing afterwards until Reset.
		public static void Quit()
		{
			Runtime.Quit();
		}

		public static bool HasQuit
		{
			get { return Runtime.s_quit; }
		}

		// Building objects

		/// Objects created inside this scope are prefabs: outside any scene, never updated, found only through references; Instantiate makes scene copies.
		public static IDisposable PrefabScope()
		{
			Runtime.PrefabDepth++;
			return new Scope(() => { if (Runtime.PrefabDepth > 0) Runtime.PrefabDepth--; });
		}

		/// A new empty prefab object.
		public static GameObject Prefab(string name)
		{
			using (PrefabScope())
				return new GameObject(name);
		}

		/// Scene objects in creation order (inactive ones too).
		public static List<GameObject> Objects()
		{
			return new List<GameObject>(Runtime.SceneObjects());
		}

		/// The first scene object with this name, active or not (GameObject.Find sees active ones only).
		public static GameObject FindAny(string name)
		{
			foreach (GameObject go in Runtime.SceneObjects())
				if (go.name == name)
					return go;
			return null;
		}

		// Output

		/// What is on the screen: texts of active TextMesh and GUIText objects, then the GUI drawn in the last Repaint pass.
		public static List<string> ScreenText()
		{
			return Hooks.ScreenText();
		}

		sealed class Scope : IDisposable
		{
			Action m_end;

			public Scope(Action end)
			{
				m_end = end;
			}

			public void Dispose()
			{
				Action end = m_end;
				m_end = null;
				if (end != null)
					end();
			}
		}
	}
}
