// Stand-in for the Unity engine (not Unity itself): PlayerPrefs, saved values kept in the file named by the host setting "PrefsFile".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// The file is read on first use (and again after Reload or when the setting names another
	/// file) and written on every change. One value a line: kind (i, f, s), key, value, separated
	/// by tabs, with \\, \t, \n, \r escaped.
	public static class PlayerPrefs
	{
		struct Entry
		{
			public char kind;
			public string value;
		}

		static readonly Dictionary<string, Entry> s_values = new Dictionary<string, Entry>(StringComparer.Ordinal);
		static string s_loadedFrom;

		static string FilePath
		{
			get { return UnityHost.Engine.Setting("PrefsFile"); }
		}

		static void EnsureLoaded()
		{
			string path = FilePath;
			if (s_loadedFrom != null && s_loadedFrom == path)
				return;
			s_values.Clear();
			s_loadedFrom = path;
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3 || parts[0].Length != 1)
					continue;
				Entry e = new Entry();
				e.kind = parts[0][0];
				e.value = Unescape(parts[2]);
				s_values[Unescape(parts[1])] = e;
			}
		}

		static void Write()
		{
			string path = s_loadedFrom;
			if (string.IsNullOrEmpty(path))
				return;
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, Entry> kv in s_values)
				sb.Append(kv.Value.kind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.value)).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			string temp = path + ".tmp";
			File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
			File.Move(temp, path, true);
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Every change rewrites the whole file at once, while Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		static void Set(string key, char kind, string value)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			EnsureLoaded();
			Entry e = new Entry();
			e.kind = kind;
			e.value = value ?? "";
			s_values[key] = e;
			Write();
		}

		static bool TryGet(string key, char kind, out string value)
		{
			EnsureLoaded();
			Entry e;
			if (key != null && s_values.TryGetValue(key, out e) && e.kind == kind)
			{
				value = e.value;
				return true;
			}
			value = null;
			return false;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int n;
			if (TryGet(key, 'i', out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
				return n;
			return defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			float f;
			if (TryGet(key, 'f', out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				return f;
			return defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Set(key, 's', value);
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return TryGet(key, 's', out v) ? v : defaultValue;
		}

		public static void DeleteAll()
		{
			EnsureLoaded();
			s_values.Clear();
			Write();
		}

		public static void Save()
		{
			EnsureLoaded();
			Write();
		}
	}
}
