// Stand-in for the Unity engine (not Unity itself): Gizmos, editor drawing; nothing is drawn here.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name)
		{
		}
	}
}
