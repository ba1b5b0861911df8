// Stand-in for the Unity engine (not Unity itself): Object, the base of engine objects (null semantics, Instantiate, Destroy).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		internal int m_id = ++s_nextId;
		internal bool m_destroyed;
		internal string m_name = "";

		public string name
		{
			get
			{
				if (this is Component c && c.m_gameObject != null)
					return c.m_gameObject.m_name;
				return m_name;
			}
			set
			{
				if (this is Component c && c.m_gameObject != null)
					c.m_gameObject.m_name = value ?? "";
				else
					m_name = value ?? "";
			}
		}

		internal virtual bool IsDead
		{
			get { return m_destroyed; }
		}

		internal static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.IsDead;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aAlive = Alive(a);
			bool bAlive = Alive(b);
			if (!aAlive || !bAlive)
			{
				return !aAlive && !bAlive;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_id = ++s_nextId;
			copy.m_destroyed = false;
			return copy;
		}

		// Instantiate

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, position, rotation);
		}

		// Destroy

		public static void Destroy(Object obj)
		{
			Runtime.ScheduleDestroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Runtime.ScheduleDestroy(obj, t);
		}

		public static void DestroyObject(Object obj)
		{
			Runtime.ScheduleDestroy(obj, 0f);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component c)
				go = c.m_gameObject;
			if (!Alive(go))
				return;
			go.transform.root.gameObject.m_dontDestroy = true;
		}

		// Find

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Runtime.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsAssignableFrom(typeof(GameObject)))
					found.Add(go);
				foreach (Component c in go.m_components)
					if (Alive(c) && type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}
	}
}
