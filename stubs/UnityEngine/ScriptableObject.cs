// Stand-in for the Unity engine (not Unity itself): ScriptableObject, a data object that is not attached to a GameObject.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Runtime.CallPlain(so, "Awake");
			Runtime.CallPlain(so, "OnEnable");
			return so;
		}

		public static ScriptableObject CreateInstance(string className)
		{
			Type t = Runtime.FindType(className);
			return t == null ? null : CreateInstance(t);
		}
	}
}
