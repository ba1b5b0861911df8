// Stand-in for the Unity engine (not Unity itself): the copying done by Object.Instantiate (internal).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Object.Alive(original))
			{
				Runtime.LogError("The Object you want to instantiate is null.");
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = original.ShallowCopy();
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			GameObject source = go ?? comp.m_gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyHierarchy(source, null, map);
			root.m_name = source.m_name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, pair.Value, map);
			if (position.HasValue)
				root.transform.m_localPosition = position.Value;
			else
				root.transform.m_localPosition = source.transform.position;
			if (rotation.HasValue)
				root.transform.m_localRotation = TMath.Normalize(rotation.Value);
			else
				root.transform.m_localRotation = source.transform.rotation;
			Runtime.AddClone(root);
			if (comp != null)
			{
				Object mapped;
				return map.TryGetValue(comp, out mapped) ? mapped : null;
			}
			return root;
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.m_name, Runtime.PrefabDepth > 0, false);
			copy.m_tag = source.m_tag;
			copy.layer = source.layer;
			copy.m_activeSelf = source.m_activeSelf;
			map[source] = copy;
			Transform st = source.transform;
			Transform ct = copy.transform;
			map[st] = ct;
			ct.m_localPosition = st.m_localPosition;
			ct.m_localRotation = st.m_localRotation;
			ct.m_localScale = st.m_localScale;
			if (parent != null)
			{
				ct.m_parent = parent;
				parent.m_children.Add(ct);
			}
			foreach (Component c in source.m_components)
			{
				if (c is Transform || c.m_destroyed)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_gameObject = copy;
				copy.m_components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in st.m_children)
				if (!child.m_destroyed)
					CopyHierarchy(child.m_gameObject, ct, map);
			return copy;
		}

		static bool IsEngineType(Type t)
		{
			return t.Assembly == typeof(Object).Assembly;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b)
				((Behaviour)to).m_enabled = b.m_enabled;
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !Serialized(f))
						continue;
					object value = f.GetValue(from);
					f.SetValue(to, CopyValue(value, map, engine, 0));
				}
			}
		}

		// The fields a scene keeps for a script: public or [SerializeField], not static, readonly, const or [NonSerialized].
		static bool Serialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null)
				return false;
			return SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return SerializableType(t.GetGenericArguments()[0]);
			if (t.IsValueType)
				return IsEngineType(t) || HasSerializable(t);
			if (typeof(Delegate).IsAssignableFrom(t))
				return false;
			return HasSerializable(t) && !typeof(IEnumerable).IsAssignableFrom(t) && !t.IsAbstract;
		}

		static bool HasSerializable(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, bool engine, int depth)
		{
			// A null field of a [Serializable] class type stays null in the clone, whereas Unity's
			// serializer gives such a field a new default instance.
			if (value == null)
				return null;
			if (value is Object o)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType)
				return value;
			if (depth > 8)
				return value;
			if (value is Array arr)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++)
					copy.SetValue(CopyValue(arr.GetValue(i), map, engine, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)value;
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in src)
					copy.Add(CopyValue(item, map, engine, depth + 1));
				return copy;
			}
			if (engine)
				return value;
			if (HasSerializable(t) && !typeof(Delegate).IsAssignableFrom(t))
			{
				object copy;
				try
				{
					copy = Activator.CreateInstance(t, true);
				}
				catch (Exception)
				{
					return value;
				}
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				{
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!Serialized(f))
							continue;
						f.SetValue(copy, CopyValue(f.GetValue(value), map, false, depth + 1));
					}
				}
				return copy;
			}
			return value;
		}
	}
}
