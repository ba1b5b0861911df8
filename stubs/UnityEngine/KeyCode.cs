// Stand-in for the Unity engine (not Unity itself): KeyCode, the keys Input and Event name, and key-name parsing.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Only some of Unity's keys are declared, each with the same number Unity gives it.
	/// </summary>
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Pause = 19,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
		Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97,
		B = 98,
		C = 99,
		D = 100,
		E = 101,
		F = 102,
		G = 103,
		H = 104,
		I = 105,
		J = 106,
		K = 107,
		L = 108,
		M = 109,
		N = 110,
		O = 111,
		P = 112,
		Q = 113,
		R = 114,
		S = 115,
		T = 116,
		U = 117,
		V = 118,
		W = 119,
		X = 120,
		Y = 121,
		Z = 122,
		Delete = 127,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Menu = 319,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	internal static class KeyCodeNames
	{
		/// Input.GetKey's string names: "a".."z", "0".."9", "space", "escape", "return", "up", "left shift"...
		public static KeyCode Parse(string name)
		{
			if (name == null)
				throw new ArgumentException("Input Key named: is unknown");
			string n = name.Trim().ToLowerInvariant();
			if (n.Length == 1)
			{
				char c = n[0];
				if (c >= 'a' && c <= 'z') return (KeyCode)c;
				if (c >= '0' && c <= '9') return (KeyCode)c;
				if (c == ' ') return KeyCode.Space;
			}
			switch (n)
			{
				case "space": return KeyCode.Space;
				case "escape": return KeyCode.Escape;
				case "return": return KeyCode.Return;
				case "enter": return KeyCode.KeypadEnter;
				case "backspace": return KeyCode.Backspace;
				case "tab": return KeyCode.Tab;
				case "delete": return KeyCode.Delete;
				case "pause": return KeyCode.Pause;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "left shift": return KeyCode.LeftShift;
				case "right shift": return KeyCode.RightShift;
				case "left ctrl": return KeyCode.LeftControl;
				case "right ctrl": return KeyCode.RightControl;
				case "left alt": return KeyCode.LeftAlt;
				case "right alt": return KeyCode.RightAlt;
				case "menu": return KeyCode.Menu;
				case "mouse 0": return KeyCode.Mouse0;
				case "mouse 1": return KeyCode.Mouse1;
				case "mouse 2": return KeyCode.Mouse2;
			}
			KeyCode parsed;
			// Enum names such as "LeftShift" and numeric strings are also accepted here, while
			// Unity's string lookup takes only its own key names such as "left shift".
			if (Enum.TryParse(name.Trim(), true, out parsed))
				return parsed;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}
	}
}
