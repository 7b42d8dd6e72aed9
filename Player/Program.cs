// The start: builds the scenes, loads the first one and runs frames; the device's input comes from
// standard input, a line each: "click NAME", "drag NAME DX DY", "tilt X Y", "key K", "wait SECONDS",
// "quit".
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
				case "drag":
					// A finger on the control NAME, moved DX DY pixels in a frame, then lifted.
					string[] drag = argument.Split(' ');
					GameObject control = GameObject.Find(drag[0]);
					if (control == null) { Console.WriteLine("No object " + drag[0]); break; }
					control.SendMessage("OnPress", true);
					control.SendMessage("OnDrag", new Vector2(Number(drag[1]), Number(drag[2])));
					UnityHost.SetTouches(new Touch { phase = TouchPhase.Moved });
					UnityHost.Step();
					control.SendMessage("OnPress", false);
					break;
				case "tilt":
					// The device held tilted so (its acceleration in g) until the next tilt.
					string[] tilt = argument.Split(' ');
					UnityHost.SetAcceleration(new Vector3(Number(tilt[0]), Number(tilt[1]), 0));
					break;
				case "key":
					UnityHost.PressKey(argument);
					break;
				case "wait":
					UnityHost.RunSeconds(Number(argument));
					break;
				case "quit":
					Application.Quit();
					continue;
			}
			UnityHost.Step();
		}
		// The input ended: the game quits (saving PlayerPrefs), unless it has already.
		if (!UnityHost.QuitRequested) Application.Quit();
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
