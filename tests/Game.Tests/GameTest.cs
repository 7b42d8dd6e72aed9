// The tests' base: each test gets its own data folder (PlayerPrefs, replays) and a fresh engine
// stand-in, with the scenes that the start (Player/Scenes.cs) builds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
	protected readonly List<Exception> Errors = new List<Exception>();

	static GameTest()
	{
		Scenes.Register();
	}

	protected GameTest()
	{
		UnityHost.Reset(Folder);
		UnityHost.ScriptException += Errors.Add;
	}

	public void Dispose()
	{
		UnityHost.ScriptException -= Errors.Add;
		try { Directory.Delete(Folder, true); } catch (IOException) { }
	}

	// A scene as the loading screen reaches it, run for a few frames.
	protected static void Load(string scene, int frames = 3)
	{
		UnityHost.LoadFirstScene(scene);
		UnityHost.RunFrames(frames);
	}

	// The NGUI click on an object of the scene, then one frame.
	protected static void Click(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) throw new InvalidOperationException("no object " + name);
		target.SendMessage("OnClick");
		UnityHost.Step();
	}

	// A text file as the inspector assigns one (the engine's TextAsset has no public constructor).
	protected static TextAsset TextAssetOf(string text)
	{
		return (TextAsset)Activator.CreateInstance(typeof(TextAsset), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { text }, null);
	}

	// What the run printed (Debug.Log writes to standard output), into the writer given if any.
	protected static string Logged(Action action, StringWriter log = null)
	{
		TextWriter console = Console.Out;
		log = log ?? new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}
}
