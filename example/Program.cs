using System;
using System.Globalization;
using UnityEngine;
using UnityHost;

/// <summary>
/// The host example: does the engine's part of running the game. Registers the scenes (built in
/// code as a scene file would hold them), loads the first one and reads commands from standard
/// input. Coordinates are screen pixels from the top left, as the screen print shows them.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		Engine.LoadScene(args.Length > 0 ? args[0] : "Login");
		Engine.Run(0.5f);
		string line;
		while(!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			if(words[0] == "quit")
				break;
			try
			{
				Command(words);
			}
			catch(Exception e)
			{
				Console.WriteLine("bad command: " + e.Message);
			}
		}
		Engine.Quit();
		return 0;
	}
	
	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// Runs one command: wait, click, press, swipe, key, tilt, touch, screen.
	/// </summary>
	public static void Command(string[] words)
	{
		float w = Screen.width, h = Screen.height;
		switch(words[0])
		{
		case "wait":
			Engine.Run(Number(words[1]));
			break;
		case "click":
			InputFeed.Click(Number(words[1]), h - Number(words[2]));
			Engine.Frame();
			break;
		case "press":
			Press(words[1]);
			break;
		case "swipe":
			string way = words.Length > 1 ? words[1] : "right";
			float dx = way == "left" ? -150 : way == "up" || way == "down" ? 0 : 150, dy = way == "up" ? 150 : way == "down" ? -150 : 0;
			InputFeed.MouseDown(w / 2, h / 2);
			Engine.Frame();
			InputFeed.MouseMove(w / 2 + dx, h / 2 + dy);
			Engine.Frame();
			InputFeed.MouseUp(w / 2 + dx, h / 2 + dy);
			Engine.Frame();
			break;
		case "key":
			InputFeed.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
			Engine.Frame();
			break;
		case "tilt":
			InputFeed.Tilt(new Vector3(0, -Number(words[1]), -1));
			break;
		case "touch":
			InputFeed.Tap(w / 2, h / 2);
			Engine.Frame();
			break;
		case "screen":
			Console.WriteLine("scene: " + Engine.LoadedScene);
			foreach(string text in Engine.ScreenText())
				Console.WriteLine("  " + text);
			break;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
	}
	
	/// <summary>
	/// Presses the active object of that name where the main camera sees it.
	/// </summary>
	public static void Press(string name)
	{
		GameObject go = GameObject.Find(name);
		if(go == null)
		{
			Console.WriteLine("no active object named " + name);
			return;
		}
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		InputFeed.MouseDown(p.x, p.y);
		Engine.Frame();
		InputFeed.MouseUp(p.x, p.y);
		Engine.Frame();
	}
}
