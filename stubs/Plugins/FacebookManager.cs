// Stand-in for the Facebook Android plugin's event class (not the real plugin): the static events the game subscribes to, raised by FacebookAndroid through PluginCallbacks on the engine's main thread.
using System;

public static class FacebookManager
{
	/// <summary>The login asked for by FacebookAndroid.loginWithRequestedPermissions succeeded.</summary>
	public static event Action loginSucceededEvent;

	/// <summary>The login failed; the argument says why.</summary>
	public static event Action<string> loginFailedEvent;

	/// <summary>A graph request answered: the result (a Hashtable for "me").</summary>
	public static event Action<object> customRequestReceivedEvent;

	/// <summary>A graph request failed; the argument says why.</summary>
	public static event Action<string> customRequestFailedEvent;

	internal static void RaiseLoginSucceeded()
	{
		Action handler = loginSucceededEvent;
		if (handler != null)
			handler();
	}

	internal static void RaiseLoginFailed(string error)
	{
		Action<string> handler = loginFailedEvent;
		if (handler != null)
			handler(error);
	}

	internal static void RaiseCustomRequestReceived(object result)
	{
		Action<object> handler = customRequestReceivedEvent;
		if (handler != null)
			handler(result);
	}

	internal static void RaiseCustomRequestFailed(string error)
	{
		Action<string> handler = customRequestFailedEvent;
		if (handler != null)
			handler(error);
	}

	/// <summary>Removes every subscriber (for tests; the game never unsubscribes).</summary>
	public static void TestClearSubscribers()
	{
		loginSucceededEvent = null;
		loginFailedEvent = null;
		customRequestReceivedEvent = null;
		customRequestFailedEvent = null;
	}
}
