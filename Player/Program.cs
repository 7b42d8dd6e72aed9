// The start: builds the scenes, loads the first one and runs frames; the device's input comes from
// standard input, a line each: "click NAME", "key K", "wait SECONDS", "quit".
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
	public static void Main()
	{
		Scenes.Register();
		UnityHost.Reset(null);
		UnityHost.SceneLoaded += name => Console.WriteLine("Scene: " + name);
		UnityHost.LoadFirstScene("Splash");
		string line;
		while (!UnityHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "click":
					// The NGUI click on that object.
					GameObject target = GameObject.Find(argument);
					if (target != null) target.SendMessage("OnClick");
					else Console.WriteLine("No object " + argument);
					break;
				case "key":
					UnityHost.PressKey(argument);
					break;
				case "wait":
					UnityHost.RunSeconds(float.Parse(argument, CultureInfo.InvariantCulture));
					break;
				case "quit":
					Application.Quit();
					continue;
			}
			UnityHost.Step();
		}
		// The input ended: the game quits, and Unity saves PlayerPrefs then.
		PlayerPrefs.Save();
	}
}
