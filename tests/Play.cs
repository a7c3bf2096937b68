// The tests' host: a fresh start of the game in this process, frames, and small scene helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	static readonly Type[] s_Statics = { typeof(MainMenuScript), typeof(MySQLManager), typeof(MainGame), typeof(UICamera),
		typeof(Screen), typeof(QualitySettings), typeof(RenderSettings), typeof(Application), typeof(Time), typeof(GUI) };
	static readonly Dictionary<FieldInfo, object> s_FirstValues = new Dictionary<FieldInfo, object>();

	// Taken as the test assembly loads, before any test has run the game. Saved settings go to a
	// folder of this run's own (application data follows XDG_CONFIG_HOME), not to the player's.
	[ModuleInitializer]
	internal static void KeepFirstValues()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Directory.CreateTempSubdirectory().FullName);
		foreach (Type t in s_Statics)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral) s_FirstValues[f] = Copy(f.GetValue(null));
	}

	static object Copy(object value)
	{
		return value is IList && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), value) : value;
	}

	// As a new run of the game: statics back to their first values; with wipe, no saved settings.
	public static void Restart(bool wipe = true)
	{
		if (wipe) PlayerPrefs.DeleteAll();
		foreach (KeyValuePair<FieldInfo, object> pair in s_FirstValues)
			pair.Key.SetValue(null, Copy(pair.Value));
		UnityEngine.Debug.enabled = false;
		Host.Clear();
		Application.levelCount = 31;
	}

	// A new run that starts on the menu, past the intro.
	public static MainMenuScript Menu(bool wipe = true)
	{
		Restart(wipe);
		Scenes.Load(Scenes.Menu);
		Frames(240);
		return Camera().GetComponent<MainMenuScript>();
	}

	public static GameObject Camera() { return GameObject.Find("Main Camera"); }

	public static void Send(string method) { Camera().SendMessage(method); }

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Host.Frame();
	}

	// Runs frames until the condition holds, for work on other threads.
	public static void Until(Func<bool> done)
	{
		DateTime end = DateTime.Now.AddSeconds(20);
		while (!done() && DateTime.Now < end)
		{
			Host.Frame();
			System.Threading.Thread.Sleep(5);
		}
		Assert.True(done(), "timed out");
	}


	public static UILabel Label(string name) { return Scenes.Any(name).GetComponent<UILabel>(); }

	// A level scene: MainGame with its marbles and follow camera.
	public static MainGame Level()
	{
		Restart();
		Scenes.Load("2");
		return GameObject.Find("MainGame").GetComponent<MainGame>();
	}

	public static GameObject Obj(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		go.AddComponent<BoxCollider>();
		return go;
	}
}
