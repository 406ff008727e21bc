/*
 * Base class for the scene tests. It routes host output into Log and resets the scenes. It wraps
 * typed commands, timed frames, object lookup and saved preferences in short helpers. Menu and
 * Level seed preferences and open the first scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes as a player would: typed commands, frames, collisions.</summary>
public abstract class Play
{
	protected readonly List<string> Log = new List<string>();

	/// <summary>
	/// xUnit builds a new instance per test, so each test starts with an empty Log wired to
	/// Host.Output.
	/// </summary>
	protected Play()
	{
		Host.Output = Log.Add;
		Scenes.Reset();
	}

	protected static void Tap(string command) { Commands.Run(command); }

	protected static void Wait(float seconds) { Host.Run(seconds); }

	protected static GameObject Obj(string path) { return Host.FindAny(path); }

	protected static bool Shown(string path) { return Obj(path).activeInHierarchy; }

	/// <summary>
	/// Absent keys read as -1, which tests use to show a preference was never written.
	/// </summary>
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }

	protected static string TextOf(string path) { return Obj(path).GetComponent<Text>().text; }

	protected bool Logged(string text) { return Log.Any(line => line.Contains(text)); }

	protected static void Menu(params (string key, int value)[] prefs)
	{
		foreach (var pref in prefs) PlayerPrefs.SetInt(pref.key, pref.value);
		Scenes.Open(0);
	}

	/// <summary>From the menu into the level: Play, level selection, the shop's Play.</summary>
	protected static void Level(int unlocked, params (string key, int value)[] prefs)
	{
		Menu(prefs.Append(("UnlockedLevels", unlocked)).ToArray());
		Tap("MainMenu MainMenu_play_Btn");
		Tap("MainMenu LevelSelection_Play");
		Tap("Shop ShopPlay_Btn");
		// From five unlocked levels the wait is 3.2 seconds, enough for the pack download that
		// ShopTests times past 2.9 seconds; below that, 0.2 suffices.
		Wait(unlocked >= 5 ? 3.2f : 0.2f);
	}
}
