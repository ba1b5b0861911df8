// Stand-in for the Unity engine (not Unity itself): Resources.Load, the files under the game's Resources folder as assets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// Looks in the folder named by the host setting "ResourcesPath". A path has no extension:
	/// .xml/.txt/.bytes/.json/.csv files load as TextAsset, .wav as AudioClip, .png as Texture2D;
	/// anything else (or nothing) is null. The same path gives the same asset each time.
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>(StringComparer.Ordinal);

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path))
				return null;
			string root = UnityHost.Engine.Setting("ResourcesPath");
			if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
				return null;
			string rel = path.Replace('\\', '/').Trim('/');
			string full = Path.GetFullPath(Path.Combine(root, rel.Replace('/', Path.DirectorySeparatorChar)));
			Object asset;
			if (!s_cache.TryGetValue(full, out asset) || !Object.Alive(asset))
			{
				asset = LoadFile(full);
				if (asset == null)
					return null;
				s_cache[full] = asset;
			}
			if (systemTypeInstance != null && !systemTypeInstance.IsInstanceOfType(asset))
				return null;
			return asset;
		}

		static readonly string[] s_textExtensions = { ".xml", ".txt", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml" };

		static Object LoadFile(string fullWithoutExtension)
		{
			string dir = Path.GetDirectoryName(fullWithoutExtension);
			string name = Path.GetFileName(fullWithoutExtension);
			if (dir == null || !Directory.Exists(dir))
				return null;
			foreach (string file in Directory.GetFiles(dir, name + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(file) != name)
					continue;
				string ext = Path.GetExtension(file).ToLowerInvariant();
				try
				{
					if (Array.IndexOf(s_textExtensions, ext) >= 0)
						return new TextAsset(name, File.ReadAllBytes(file));
					if (ext == ".wav")
					{
						AudioClip clip = AudioClip.FromWav(name, File.ReadAllBytes(file));
						if (clip != null)
							return clip;
						continue;
					}
					if (ext == ".png")
					{
						Texture2D tex = new Texture2D(0, 0);
						if (!tex.LoadImage(File.ReadAllBytes(file)))
							continue;
						tex.name = name;
						return tex;
					}
				}
				catch (IOException)
				{
				}
			}
			return null;
		}
	}
}
