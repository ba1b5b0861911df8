// Stand-in for the Unity engine (not Unity itself): UnityException, the error the engine throws.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
