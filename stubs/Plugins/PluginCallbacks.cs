// Stand-in for the plugins' callback path (not the real plugin): queues the plugin events and raises them on the engine's main thread, from a component on a hidden DontDestroyOnLoad GameObject, on the frames after the call.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The plugin stand-ins never raise an event inside the call that causes it: they queue it here, and
/// this component raises it from its Update on a following frame, on the engine's thread, as a
/// native plugin's answer would arrive. One hidden object carries it; it is made again if a scene
/// reset removed it.
/// </summary>
public class PluginCallbacks : MonoBehaviour
{
	public const string ObjectName = "~PluginCallbacks";

	static readonly object sync = new object();
	static readonly Queue<Action> pending = new Queue<Action>();
	static PluginCallbacks instance;

	/// <summary>Queues an event to be raised on a following frame.</summary>
	public static void Post(Action callback)
	{
		lock (sync)
			pending.Enqueue(callback);
		EnsureRunner();
	}

	/// <summary>Raises at most count queued events; a handler's exception is logged and the other events still go out, as a frame goes on.</summary>
	static void Raise(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Action next;
			lock (sync)
			{
				if (pending.Count == 0)
					return;
				next = pending.Dequeue();
			}
			try
			{
				next();
			}
			catch (Exception e)
			{
				Debug.LogError("[plugin stand-in] exception in an event handler: " + e);
			}
		}
	}

	/// <summary>Drops every queued event.</summary>
	public static void Clear()
	{
		lock (sync)
			pending.Clear();
	}

	static void EnsureRunner()
	{
		if (instance != null)
			return;
		GameObject holder = new GameObject(ObjectName);
		DontDestroyOnLoad(holder);
		instance = holder.AddComponent<PluginCallbacks>();
	}

	void Update()
	{
		// Only the events queued before this frame's Update go out now; events their handlers queue
		// wait for the next frame.
		int count;
		lock (sync)
			count = pending.Count;
		Raise(count);
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}
}
