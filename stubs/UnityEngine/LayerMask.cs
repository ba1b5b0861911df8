// Stand-in for the Unity engine (not Unity itself): LayerMask, with layer names read from the project's layer table.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct LayerMask
	{
		int m_Mask;

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m;
			m.m_Mask = intVal;
			return m;
		}

		public static int NameToLayer(string layerName)
		{
			Load();
			foreach (KeyValuePair<int, string> pair in s_layers)
				if (pair.Value == layerName)
					return pair.Key;
			return -1;
		}

		static Dictionary<int, string> s_layers;

		internal static void Unload()
		{
			s_layers = null;
		}

		// The table is the project's settings file (lines "<number> <name>" or "<number>: <name>", '#' comments).
		static void Load()
		{
			if (s_layers != null)
				return;
			Dictionary<int, string> layers = new Dictionary<int, string>();
			layers[0] = "Default";
			layers[1] = "TransparentFX";
			layers[2] = "Ignore Raycast";
			layers[4] = "Water";
			// Unlike Unity, which takes user layers from the project's tag manager, names here
			// come only from this file, and without it only the four built-in layers are known.
			string file = UnityHost.Engine.Setting("LayersFile");
			if (!string.IsNullOrEmpty(file) && File.Exists(file))
			{
				foreach (string raw in File.ReadAllLines(file))
				{
					string line = raw;
					int hash = line.IndexOf('#');
					if (hash >= 0)
						line = line.Substring(0, hash);
					line = line.Trim();
					if (line.Length == 0)
						continue;
					int i = 0;
					while (i < line.Length && char.IsDigit(line[i]))
						i++;
					int number;
					if (i == 0 || !int.TryParse(line.Substring(0, i), out number))
						continue;
					string name = line.Substring(i).TrimStart(':', '=', ' ', '\t').Trim();
					if (name.Length > 0 && number >= 0 && number < 32)
						layers[number] = name;
				}
			}
			else
				Console.WriteLine("Error: no layer table found (setting LayersFile: '" + file + "')");
			s_layers = layers;
		}
	}
}
