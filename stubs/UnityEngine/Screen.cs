// Stand-in for the Unity engine (not Unity itself): Screen, the size of the display in pixels.
using System.Globalization;

namespace UnityEngine
{
	public static class Screen
	{
		/// Width in pixels: the host setting "ScreenWidth", else 1024.
		public static int width
		{
			get { return Read("ScreenWidth", 1024); }
		}

		/// Height in pixels: the host setting "ScreenHeight", else 768.
		public static int height
		{
			get { return Read("ScreenHeight", 768); }
		}

		static int Read(string key, int fallback)
		{
			string v = UnityHost.Engine.Setting(key);
			int n;
			if (!string.IsNullOrEmpty(v) && int.TryParse(v.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) && n > 0)
				return n;
			return fallback;
		}
	}
}
