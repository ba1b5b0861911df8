// Stand-in for the Unity engine (not Unity itself): the engine's inner state (objects, messages, coroutines, invokes, destroys).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static partial class Runtime
	{
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		internal static readonly List<PendingDestroy> s_pendingDestroys = new List<PendingDestroy>();
		internal static int PrefabDepth;
		internal static int s_buildDepth;
		internal static bool s_quitting;
		internal static bool s_quit;

		internal sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public double due;
			public float repeat;
			public bool cancelled;
		}

		internal sealed class PendingDestroy
		{
			public Object target;
			public double due;
		}

		// Logging

		internal static void Log(string message)
		{
			// Unity's Debug output goes to the console and player log, but here every message goes
			// to standard output, and errors only get an "Error: " prefix.
			Console.WriteLine(message);
		}

		internal static void LogError(string message)
		{
			Console.WriteLine("Error: " + message);
		}

		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			List<string> frames = new List<string>();
			foreach (string line in (e.StackTrace ?? "").Split('\n'))
				if (!line.Contains("System.Reflection.") && line.Trim().Length > 0)
					frames.Add(line.TrimEnd('\r'));
			UnityHost.Engine.Exceptions.Add(e.GetType().Name + ": " + e.Message);
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + string.Join(Environment.NewLine, frames));
		}

		// Registry

		internal static void RegisterGameObject(GameObject go)
		{
			if (go.m_isPrefab)
				return;
			go.m_inScene = true;
			s_objects.Add(go);
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			for (int i = 0; i < s_objects.Count; i++)
			{
				GameObject go = s_objects[i];
				if (!go.m_destroyed)
					yield return go;
			}
		}

		static readonly Dictionary<string, Type> s_typeCache = new Dictionary<string, Type>();

		internal static Type FindType(string name)
		{
			Type found;
			if (s_typeCache.TryGetValue(name, out found))
				return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t != null && (t.Name == name || t.FullName == name))
					{
						found = t;
						break;
					}
				}
				if (found != null)
					break;
			}
			if (found != null)
				s_typeCache[name] = found;
			return found;
		}

		// Components and activation

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				LogError("AddComponent: " + (type == null ? "null" : type.Name) + " is not a component type");
				return null;
			}
			if (type == typeof(Transform))
				return go.transform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(req.m_Type0) == null)
					AddComponent(go, req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			if (go.m_inScene && !go.m_destroyed)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					s_behaviours.Add(mb);
					if (s_buildDepth == 0 && go.activeInHierarchy)
						AwakeAndEnable(mb);
				}
			}
			return c;
		}

		static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				CallMessage(mb, "Awake", null);
			}
			if (mb.m_enabled && !mb.m_enableSent && !mb.IsDead && mb.m_gameObject.activeInHierarchy)
			{
				mb.m_enableSent = true;
				CallMessage(mb, "OnEnable", null);
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_enableSent)
				return;
			mb.m_enableSent = false;
			CallMessage(mb, "OnDisable", null);
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb.IsDead || !mb.m_gameObject.m_inScene || !mb.m_awoken)
				return;
			if (mb.m_enabled)
			{
				if (mb.m_gameObject.activeInHierarchy)
					AwakeAndEnable(mb);
			}
			else
				Disable(mb);
		}

		// Applies a change (activeSelf or parent) and sends Awake/OnEnable/OnDisable where activeInHierarchy changed.
		internal static void ChangeActivation(GameObject go, Action change)
		{
			if (!go.m_inScene || go.m_destroyed || s_buildDepth > 0)
			{
				change();
				return;
			}
			List<GameObject> subtree = new List<GameObject>();
			GameObject.CollectObjects(go.transform, subtree);
			bool[] before = new bool[subtree.Count];
			for (int i = 0; i < subtree.Count; i++)
				before[i] = subtree[i].activeInHierarchy;
			change();
			// Deactivations first (children before parents), then activations (parents first).
			for (int i = subtree.Count - 1; i >= 0; i--)
			{
				GameObject g = subtree[i];
				if (before[i] && !g.activeInHierarchy)
				{
					foreach (Component c in g.m_components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb == null || mb.m_destroyed)
							continue;
						Disable(mb);
						StopCoroutines(mb, null, null);
					}
				}
			}
			for (int i = 0; i < subtree.Count; i++)
			{
				GameObject g = subtree[i];
				if (!before[i] && g.activeInHierarchy)
				{
					foreach (Component c in g.m_components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb == null || mb.IsDead || !g.activeInHierarchy)
							continue;
						AwakeAndEnable(mb);
					}
				}
			}
		}

		// A scope in which Awake/OnEnable wait until the scope ends (so a built scene can set fields first).
		internal static void BeginBuild()
		{
			s_buildDepth++;
		}

		internal static void EndBuild()
		{
			if (s_buildDepth == 0)
				return;
			s_buildDepth--;
			if (s_buildDepth > 0)
				return;
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.IsDead || !mb.m_gameObject.m_inScene || !mb.m_gameObject.activeInHierarchy)
					continue;
				AwakeAndEnable(mb);
			}
		}

		// Registers a copy made by Instantiate and wakes it.
		internal static void AddClone(GameObject root)
		{
			List<GameObject> subtree = new List<GameObject>();
			GameObject.CollectObjects(root.transform, subtree);
			foreach (GameObject g in subtree)
			{
				RegisterGameObject(g);
				if (!g.m_inScene)
					continue;
				foreach (Component c in g.m_components)
					if (c is MonoBehaviour mb)
						s_behaviours.Add(mb);
			}
			if (s_buildDepth > 0 || !root.m_inScene)
				return;
			foreach (GameObject g in subtree)
			{
				if (!g.activeInHierarchy)
					continue;
				foreach (Component c in g.m_components.ToArray())
					if (c is MonoBehaviour mb && !mb.IsDead && g.activeInHierarchy)
						AwakeAndEnable(mb);
			}
		}

		// Destroy

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (!Object.Alive(obj))
				return;
			if (obj is Transform)
			{
				LogError("Destroying the transform component is not allowed (" + obj.name + ")");
				return;
			}
			s_pendingDestroys.Add(new PendingDestroy { target = obj, due = Time.s_timeD + (t > 0f ? t : 0f) });
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj))
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					LogError("Destroying the transform component is not allowed (" + c.name + ")");
					return;
				}
				if (c is MonoBehaviour mb)
				{
					if (mb.m_gameObject.m_inScene)
						Disable(mb);
					if (mb.m_awoken)
						CallMessage(mb, "OnDestroy", null);
					StopCoroutines(mb, null, null);
					CancelInvoke(mb, null);
				}
				c.m_destroyed = true;
				c.m_gameObject.m_components.Remove(c);
				return;
			}
			obj.m_destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> subtree = new List<GameObject>();
			GameObject.CollectObjects(go.transform, subtree);
			for (int i = subtree.Count - 1; i >= 0; i--)
				foreach (Component c in subtree[i].m_components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_destroyed && subtree[i].m_inScene)
						Disable(mb);
			foreach (GameObject g in subtree)
				foreach (Component c in g.m_components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_destroyed && mb.m_awoken)
						CallMessage(mb, "OnDestroy", null);
			if (go.transform.m_parent != null)
			{
				go.transform.m_parent.m_children.Remove(go.transform);
				go.transform.m_parent = null;
			}
			foreach (GameObject g in subtree)
			{
				foreach (Component c in g.m_components)
				{
					c.m_destroyed = true;
					if (c is MonoBehaviour mb)
					{
						StopCoroutines(mb, null, null);
						CancelInvoke(mb, null);
					}
				}
				g.m_destroyed = true;
			}
			s_needsCompact = true;
		}

		static bool s_needsCompact;

		internal static void Compact()
		{
			if (!s_needsCompact)
				return;
			s_needsCompact = false;
			s_objects.RemoveAll(g => g.m_destroyed);
			s_behaviours.RemoveAll(b => b.IsDead);
			s_coroutines.RemoveAll(c => c.m_done || c.m_stopped);
			s_invokes.RemoveAll(e => e.cancelled);
		}

		internal static void ProcessDestroys(bool all)
		{
			if (s_pendingDestroys.Count == 0)
				return;
			PendingDestroy[] list = s_pendingDestroys.ToArray();
			foreach (PendingDestroy p in list)
			{
				if (!all && p.due > Time.s_timeD + 1e-5)
					continue;
				s_pendingDestroys.Remove(p);
				DestroyNow(p.target);
			}
		}

		// Messages

		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		static readonly MethodInfo[] s_noMethods = new MethodInfo[0];

		internal static MethodInfo[] FindMethods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!s_methodCache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo[]>();
				s_methodCache[type] = byName;
			}
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
						continue;
					bool overridden = false;
					foreach (MethodInfo seen in list)
						if (seen.GetParameters().Length == m.GetParameters().Length && seen.GetBaseDefinition() == m.GetBaseDefinition())
							overridden = true;
					if (!overridden)
						list.Add(m);
				}
			}
			found = list.Count == 0 ? s_noMethods : list.ToArray();
			byName[name] = found;
			return found;
		}

		static MethodInfo PickMethod(MethodInfo[] methods, object value, out object[] args)
		{
			args = null;
			MethodInfo zero = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					if (zero == null)
						zero = m;
					continue;
				}
				Type pt = ps[0].ParameterType;
				if (value == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(value))
				{
					args = new object[] { value };
					return m;
				}
			}
			if (zero != null)
				return zero;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1)
				{
					Type pt = ps[0].ParameterType;
					object converted;
					if (TryConvert(value, pt, out converted))
					{
						args = new object[] { converted };
						return m;
					}
				}
			}
			return null;
		}

		static bool TryConvert(object value, Type type, out object converted)
		{
			converted = null;
			try
			{
				if (value == null)
				{
					converted = type.IsValueType ? Activator.CreateInstance(type) : null;
					return true;
				}
				if (value is IConvertible && (type.IsPrimitive || type.IsEnum))
				{
					converted = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
					return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		// Calls a method by name on a script (any access, 0 or 1 parameter); script exceptions are logged.
		internal static bool CallMethod(object target, string name, object value, bool rawResult, out object result)
		{
			result = null;
			MethodInfo[] methods = FindMethods(target.GetType(), name);
			if (methods.Length == 0)
				return false;
			object[] args;
			MethodInfo m = PickMethod(methods, value, out args);
			if (m == null)
				return false;
			try
			{
				result = m.Invoke(target, args);
			}
			catch (Exception e)
			{
				LogException(e);
				return true;
			}
			if (!rawResult && result is IEnumerator routine && target is MonoBehaviour mb)
				StartCoroutine(mb, routine, null);
			return true;
		}

		internal static bool CallMessage(MonoBehaviour mb, string name, object value)
		{
			object ignored;
			return CallMethod(mb, name, value, false, out ignored);
		}

		internal static void CallPlain(object target, string name)
		{
			object ignored;
			CallMethod(target, name, null, false, out ignored);
		}

		internal static bool HasMethod(Type type, string name)
		{
			return FindMethods(type, name).Length > 0;
		}

		internal static bool SendToObject(GameObject go, string name, object value)
		{
			if (!Object.Alive(go) || !go.activeInHierarchy)
				return false;
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.IsDead)
					continue;
				received |= CallMessage(mb, name, value);
			}
			return received;
		}

		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (owner.IsDead || !owner.m_gameObject.activeInHierarchy)
			{
				LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_owner = owner;
			co.m_routine = routine;
			co.m_methodName = methodName;
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (co.m_done || co.m_stopped)
				return;
			if (co.m_owner.IsDead)
			{
				co.m_done = true;
				return;
			}
			co.m_waitFor = null;
			bool more;
			try
			{
				more = co.m_routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more)
			{
				co.m_done = true;
				return;
			}
			object y = co.m_routine.Current;
			co.m_startFrame = Time.s_frameCount;
			co.m_resumeAt = 0;
			if (y is WaitForSeconds ws)
				co.m_resumeAt = Time.s_timeD + ws.m_seconds;
			else if (y is IEnumerator nested)
				co.m_waitFor = StartCoroutine(co.m_owner, nested, null);
			else if (y is Coroutine || y is YieldInstruction)
				co.m_waitFor = y;
			else if (y != null && !(y is IConvertible))
				co.m_waitFor = y;
		}

		static bool Ready(Coroutine co, bool fixedStep, bool endOfFrame)
		{
			object w = co.m_waitFor;
			if (w is WaitForFixedUpdate)
				return fixedStep;
			if (w is WaitForEndOfFrame)
				return endOfFrame;
			if (fixedStep || endOfFrame)
				return false;
			if (Time.s_frameCount <= co.m_startFrame)
				return false;
			if (co.m_resumeAt > 0 && Time.s_timeD + 1e-5 < co.m_resumeAt)
				return false;
			if (w == null)
				return true;
			if (w is Coroutine c)
				return c.m_done || c.m_stopped;
			if (w is AsyncOperation op)
				return op.m_isDone;
			return IsDone(w);
		}

		static readonly Dictionary<Type, PropertyInfo> s_isDoneCache = new Dictionary<Type, PropertyInfo>();

		// WWW and other waits with a bool isDone.
		static bool IsDone(object w)
		{
			Type t = w.GetType();
			PropertyInfo p;
			if (!s_isDoneCache.TryGetValue(t, out p))
			{
				p = t.GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (p != null && p.PropertyType != typeof(bool))
					p = null;
				s_isDoneCache[t] = p;
			}
			if (p == null)
			{
				FieldInfo f = t.GetField("isDone", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				return f == null || f.FieldType != typeof(bool) || (bool)f.GetValue(w);
			}
			try
			{
				return (bool)p.GetValue(w);
			}
			catch (Exception e)
			{
				LogException(e);
				return true;
			}
		}

		internal static void RunCoroutines(bool fixedStep, bool endOfFrame)
		{
			if (s_coroutines.Count == 0)
				return;
			Coroutine[] list = s_coroutines.ToArray();
			foreach (Coroutine co in list)
			{
				if (co.m_done || co.m_stopped)
					continue;
				if (co.m_owner.IsDead)
				{
					co.m_done = true;
					continue;
				}
				if (Ready(co, fixedStep, endOfFrame))
					Step(co);
			}
			s_coroutines.RemoveAll(c => c.m_done || c.m_stopped);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName, IEnumerator routine)
		{
			foreach (Coroutine co in s_coroutines)
			{
				if (!ReferenceEquals(co.m_owner, owner))
					continue;
				if (methodName != null && co.m_methodName != methodName)
					continue;
				if (routine != null && !ReferenceEquals(co.m_routine, routine))
					continue;
				co.m_stopped = true;
			}
		}

		// Invoke

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			if (owner.IsDead)
				return;
			s_invokes.Add(new InvokeEntry { owner = owner, method = method, due = Time.s_timeD + (time > 0f ? time : 0f), repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			foreach (InvokeEntry e in s_invokes)
				if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method))
					e.cancelled = true;
		}

		internal static void RunInvokes()
		{
			if (s_invokes.Count == 0)
				return;
			InvokeEntry[] list = s_invokes.ToArray();
			foreach (InvokeEntry e in list)
			{
				if (e.cancelled)
					continue;
				if (e.owner.IsDead)
				{
					e.cancelled = true;
					continue;
				}
				if (e.due > Time.s_timeD + 1e-5)
					continue;
				if (e.repeat > 0f)
					e.due += e.repeat;
				else if (e.repeat == 0f)
					e.due = Time.s_timeD + 1e-9;
				else
					e.cancelled = true;
				if (!CallMessage(e.owner, e.method, null))
					LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
			}
			s_invokes.RemoveAll(x => x.cancelled);
		}
	}
}
