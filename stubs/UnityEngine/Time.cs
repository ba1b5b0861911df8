// Stand-in for the Unity engine (not Unity itself): Time, the clock of the frame loop.
namespace UnityEngine
{
	/// <summary>
	/// Unity's Time has public frameCount, fixedTime and smoothDeltaTime, but here they exist only
	/// as internal fields.
	/// </summary>
	public static class Time
	{
		internal static double s_timeD;
		internal static float s_deltaTime;
		internal static double s_fixedTimeD;
		internal static double s_levelLoadTime;
		internal static float s_smoothDeltaTime;
		internal static int s_frameCount;
		internal static bool s_inFixed;
		internal static float s_timeScale = 1f;
		internal static float s_fixedDeltaTime = 0.02f;

		public static float time
		{
			get { return (float)(s_inFixed ? s_fixedTimeD : s_timeD); }
		}

		public static float deltaTime
		{
			get { return s_inFixed ? s_fixedDeltaTime : s_deltaTime; }
		}

		public static float fixedDeltaTime
		{
			get { return s_fixedDeltaTime; }
			set { s_fixedDeltaTime = value > 0.0001f ? value : 0.0001f; }
		}

		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = value < 0f ? 0f : value; }
		}

		public static float timeSinceLevelLoad
		{
			get { return (float)((s_inFixed ? s_fixedTimeD : s_timeD) - s_levelLoadTime); }
		}

		internal static void Reset()
		{
			s_timeD = 0;
			s_deltaTime = 0f;
			s_fixedTimeD = 0;
			s_levelLoadTime = 0;
			s_smoothDeltaTime = 0f;
			s_frameCount = 0;
			s_inFixed = false;
			s_timeScale = 1f;
			s_fixedDeltaTime = 0.02f;
		}
	}
}
