// Stand-in for the plugins as a whole (not the real plugin): one call that puts every plugin stand-in back to its starting state, for tests.
public static class PluginStandIns
{
	/// <summary>Resets ads, rating, sign-in and billing notes and state, drops queued events and removes event subscribers.</summary>
	public static void Reset()
	{
		PluginCallbacks.Clear();
		AdMobAndroid.TestReset();
		EtceteraAndroid.TestReset();
		FacebookAndroid.TestReset();
		FacebookManager.TestClearSubscribers();
		GoogleIAB.TestReset();
		GoogleIABManager.TestClearSubscribers();
	}
}
