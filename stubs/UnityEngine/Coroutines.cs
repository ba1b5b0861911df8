// Stand-in for the Unity engine (not Unity itself): what a coroutine may yield (Coroutine, WaitForSeconds, AsyncOperation...).
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_methodName;
		internal object m_waitFor;
		internal double m_resumeAt;
		internal bool m_done;
		internal bool m_stopped;
		internal int m_startFrame;

		internal Coroutine()
		{
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>
	/// Unity's AsyncOperation has a public isDone property; this stub exposes none and keeps
	/// completion only in the internal m_isDone flag.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_isDone;
	}
}
