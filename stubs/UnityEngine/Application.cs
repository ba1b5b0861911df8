// Stand-in for the Unity engine (not Unity itself): Application (level loading, links, reachability).
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor
		{
			get { return false; }
		}

		public static NetworkReachability internetReachability
		{
			get
			{
				string v = UnityHost.Engine.Setting("Reachable");
				if (string.Equals(v, "true", StringComparison.OrdinalIgnoreCase) || v == "1" || string.Equals(v, "wifi", StringComparison.OrdinalIgnoreCase))
					return NetworkReachability.ReachableViaLocalAreaNetwork;
				if (string.Equals(v, "carrier", StringComparison.OrdinalIgnoreCase))
					return NetworkReachability.ReachableViaCarrierDataNetwork;
				return NetworkReachability.NotReachable;
			}
		}

		public static void LoadLevel(string name)
		{
			Runtime.RequestLoad(name);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Runtime.RequestLoad(name);
		}

		public static void OpenURL(string url)
		{
			// Unity opens the URL in a browser or app; this stub only prints it to the console.
			Console.WriteLine("OpenURL: " + url);
		}
	}
}
