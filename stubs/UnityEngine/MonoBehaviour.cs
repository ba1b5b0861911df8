// Stand-in for the Unity engine (not Unity itself): MonoBehaviour, the base of the game's scripts (coroutines, Invoke).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;
		internal bool m_enableSent;

		public static void print(object message)
		{
			Runtime.Log(message == null ? "Null" : message.ToString());
		}

		// Coroutines

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Runtime.StartCoroutine(this, routine, null);
		}

		public void StopAllCoroutines()
		{
			Runtime.StopCoroutines(this, null, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result;
			if (!Runtime.CallMethod(this, methodName, value, true, out result))
			{
				Runtime.LogError("Coroutine '" + methodName + "' couldn't be started! (" + GetType().Name + ")");
				return null;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine == null)
				return null;
			return Runtime.StartCoroutine(this, routine, methodName);
		}

		// Invoke

		public void Invoke(string methodName, float time)
		{
			Runtime.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Runtime.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			Runtime.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			Runtime.CancelInvoke(this, methodName);
		}
	}
}
