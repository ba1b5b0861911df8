// Stand-in for the Unity engine (not Unity itself): the frame loop (Start, FixedUpdate and physics, Update, coroutines, Invoke, LateUpdate, visibility, OnGUI, destroys, level loads).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static partial class Runtime
	{
		internal static readonly List<KeyValuePair<string, Action>> s_scenes = new List<KeyValuePair<string, Action>>();
		internal static string s_loadedLevelName = "";
		internal static string s_pendingLoad;
		internal static AsyncOperation s_pendingOp;
		internal static float s_frameTime = 1f / 30f;
		static double s_fixedAccumulator;
		static bool s_inFrame;

		// Level loading

		internal static int SceneIndex(string name)
		{
			for (int i = 0; i < s_scenes.Count; i++)
				if (s_scenes[i].Key == name)
					return i;
			return -1;
		}

		internal static AsyncOperation RequestLoad(string name)
		{
			if (SceneIndex(name) < 0)
			{
				LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			s_pendingLoad = name;
			if (s_pendingOp == null)
				s_pendingOp = new AsyncOperation();
			return s_pendingOp;
		}

		internal static void PerformLoad(string name)
		{
			int index = SceneIndex(name);
			if (index < 0)
			{
				LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			AsyncOperation op = s_pendingOp;
			s_pendingLoad = null;
			s_pendingOp = null;
			List<GameObject> survivors = new List<GameObject>();
			foreach (GameObject go in new List<GameObject>(SceneObjects()))
			{
				if (go.m_destroyed || go.transform.m_parent != null)
					continue;
				if (go.m_dontDestroy)
					survivors.Add(go);
				else
					DestroyNow(go);
			}
			s_pendingDestroys.RemoveAll(p => !Object.Alive(p.target));
			s_needsCompact = true;
			Compact();
			s_loadedLevelName = name;
			Time.s_levelLoadTime = Time.s_timeD;
			BeginBuild();
			try
			{
				s_scenes[index].Value();
			}
			catch (Exception e)
			{
				LogException(e);
			}
			finally
			{
				EndBuild();
			}
			foreach (GameObject root in survivors)
			{
				if (root.m_destroyed)
					continue;
				List<GameObject> subtree = new List<GameObject>();
				GameObject.CollectObjects(root.transform, subtree);
				foreach (GameObject g in subtree)
					SendToObject(g, "OnLevelWasLoaded", index);
			}
			if (op != null)
			{
				op.m_isDone = true;
			}
		}

		// The frame

		static IEnumerable<MonoBehaviour> Behaviours(string message)
		{
			MonoBehaviour[] list = s_behaviours.ToArray();
			foreach (MonoBehaviour mb in list)
			{
				if (mb.IsDead || !mb.m_enabled || !mb.m_awoken || !mb.m_gameObject.activeInHierarchy)
					continue;
				if (message != null && !HasMethod(mb.GetType(), message))
					continue;
				yield return mb;
			}
		}

		static void StartIfNeeded(MonoBehaviour mb)
		{
			if (mb.m_started || mb.IsDead || !mb.m_enabled || !mb.m_gameObject.activeInHierarchy)
				return;
			mb.m_started = true;
			CallMessage(mb, "Start", null);
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours(null))
				StartIfNeeded(mb);
		}

		static void RunMessage(string message)
		{
			foreach (MonoBehaviour mb in Behaviours(message))
			{
				StartIfNeeded(mb);
				if (mb.IsDead || !mb.m_enabled || !mb.m_gameObject.activeInHierarchy)
					continue;
				CallMessage(mb, message, null);
			}
		}

		internal static void Frame()
		{
			if (s_quit || s_inFrame)
				return;
			s_inFrame = true;
			try
			{
				// Every frame advances by the fixed s_frameTime (1/30 s unless changed) and never
				// by measured wall-clock time. Unity's deltaTime follows the real elapsed time
				// between frames.
				float dt = s_frameTime;
				Time.s_deltaTime = dt * Time.s_timeScale;
				Time.s_timeD += Time.s_deltaTime;
				Time.s_smoothDeltaTime = Time.s_frameCount == 0 ? Time.s_deltaTime : Time.s_smoothDeltaTime * 0.8f + Time.s_deltaTime * 0.2f;
				Time.s_frameCount++;
				Hooks.BeginFrame();

				RunStarts();

				s_fixedAccumulator += Time.s_deltaTime;
				int steps = 0;
				// Catch-up is capped at 20 fixed steps per frame, and whatever is left in the
				// accumulator is then dropped. Unity bounds this catch-up through
				// Time.maximumDeltaTime instead of a step count.
				while (s_fixedAccumulator + 1e-6 >= Time.s_fixedDeltaTime && steps < 20)
				{
					s_fixedAccumulator -= Time.s_fixedDeltaTime;
					Time.s_fixedTimeD += Time.s_fixedDeltaTime;
					steps++;
					Time.s_inFixed = true;
					try
					{
						RunMessage("FixedUpdate");
						Physics.Step();
						RunCoroutines(true, false);
					}
					finally
					{
						Time.s_inFixed = false;
					}
				}
				if (steps == 20)
					s_fixedAccumulator = 0;

				RunMessage("Update");
				RunInvokes();
				RunCoroutines(false, false);
				RunMessage("LateUpdate");
				Hooks.Visibility();
				Hooks.RunGUI();
				RunCoroutines(false, true);
				ProcessDestroys(false);
				Compact();
				Hooks.EndFrame();
				if (s_pendingLoad != null)
					PerformLoad(s_pendingLoad);
			}
			catch (Exception e)
			{
				LogException(e);
			}
			finally
			{
				s_inFrame = false;
			}
		}

		internal static void RunGUIPass()
		{
			foreach (MonoBehaviour mb in Behaviours("OnGUI"))
			{
				if (mb.IsDead || !mb.m_enabled || !mb.m_gameObject.activeInHierarchy)
					continue;
				Hooks.BeforeOnGUI();
				CallMessage(mb, "OnGUI", null);
			}
		}

		internal static void Quit()
		{
			if (s_quitting)
				return;
			s_quitting = true;
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (!mb.IsDead && mb.m_awoken)
					CallMessage(mb, "OnApplicationQuit", null);
			s_quit = true;
		}

		internal static void ResetAll()
		{
			foreach (GameObject go in s_objects)
			{
				foreach (Component c in go.m_components)
					c.m_destroyed = true;
				go.m_destroyed = true;
			}
			s_objects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_pendingDestroys.Clear();
			s_pendingLoad = null;
			s_pendingOp = null;
			s_loadedLevelName = "";
			s_fixedAccumulator = 0;
			s_buildDepth = 0;
			PrefabDepth = 0;
			s_quit = false;
			s_quitting = false;
			s_needsCompact = false;
			Time.Reset();
			Physics.Reset();
			LayerMask.Unload();
			Hooks.Reset();
		}
	}
}
