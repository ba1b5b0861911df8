// Stand-in for the Unity engine (not Unity itself): GameObject, an object of the scene holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_dontDestroy;
		internal bool m_isPrefab;
		internal bool m_inScene;
		internal string m_tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			m_name = name ?? "";
			m_isPrefab = Runtime.PrefabDepth > 0;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			Runtime.RegisterGameObject(this);
		}

		// Created by Instantiate: no registration until the copy is complete.
		internal GameObject(string name, bool isPrefab, bool register)
		{
			m_name = name ?? "";
			m_isPrefab = isPrefab;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (register)
				Runtime.RegisterGameObject(this);
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return m_tag; }
			// This accepts any string and turns null into "Untagged"; Unity throws for a tag that
			// is not defined in the project's tag list.
			set { m_tag = value ?? "Untagged"; }
		}

		public bool CompareTag(string tag)
		{
			// A tag that is not defined simply compares false here, while Unity reports an error
			// for it.
			return m_tag == tag;
		}

		// Activation

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (m_destroyed)
					return false;
				Transform t = m_transform;
				while (t != null)
				{
					if (!t.m_gameObject.m_activeSelf)
						return false;
					t = t.m_parent;
				}
				return true;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value)
				return;
			Runtime.ChangeActivation(this, () => m_activeSelf = value);
		}

		public void SetActiveRecursively(bool state)
		{
			Runtime.ChangeActivation(this, () => SetSelfRecursively(m_transform, state));
		}

		static void SetSelfRecursively(Transform t, bool state)
		{
			t.m_gameObject.m_activeSelf = state;
			foreach (Transform child in t.m_children.ToArray())
				SetSelfRecursively(child, state);
		}

		// Components

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Runtime.AddComponent(this, componentType);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && c is T found)
					return found;
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in m_components)
				if (!c.m_destroyed && c is T t)
					found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component GetComponentInChildren(Type type)
		{
			Component[] all = GetComponentsInChildren(type, false);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			Component[] all = GetComponentsInChildren(typeof(T), includeInactive);
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++)
				result[i] = (T)(object)all[i];
			return result;
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			CollectInChildren(m_transform, type, includeInactive, found);
			return found.ToArray();
		}

		static void CollectInChildren(Transform t, Type type, bool includeInactive, List<Component> found)
		{
			GameObject go = t.m_gameObject;
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_components)
				if (!c.m_destroyed && type.IsInstanceOfType(c))
					found.Add(c);
			foreach (Transform child in t.m_children)
				CollectInChildren(child, type, includeInactive, found);
		}

		// The old shortcuts

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		// Poses the object as the clip at the given time; nothing is animated here, so it changes nothing.
		public void SampleAnimation(AnimationClip clip, float time)
		{
		}

		// Messages

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Runtime.SendToObject(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Runtime.LogError("SendMessage " + methodName + " has no receiver! (" + m_name + ")");
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			SendMessageUpwards(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			Transform t = m_transform;
			while (t != null)
			{
				received |= Runtime.SendToObject(t.m_gameObject, methodName, value);
				t = t.m_parent;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Runtime.LogError("SendMessage " + methodName + " has no receiver! (" + m_name + ")");
		}

		internal static void CollectObjects(Transform t, List<GameObject> into)
		{
			into.Add(t.m_gameObject);
			foreach (Transform child in t.m_children)
				CollectObjects(child, into);
		}

		// Finding

		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in Runtime.SceneObjects())
				{
					if (go.m_transform.m_parent != null || go.m_name != rootName || !go.activeInHierarchy)
						continue;
					if (slash < 0)
						return go;
					Transform t = go.m_transform.Find(path.Substring(slash + 1));
					if (t != null && t.m_gameObject.activeInHierarchy)
						return t.m_gameObject;
				}
				return null;
			}
			foreach (GameObject go in Runtime.SceneObjects())
				if (go.m_name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws for it.
			foreach (GameObject go in Runtime.SceneObjects())
				if (go.m_tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
	}
}
