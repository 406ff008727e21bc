/*
 * Drives the game from a console once Scenes.Reset has registered the scenes and Scenes.Open has
 * loaded the menu. Commands.Run splits each line into words. It then either calls Host directly
 * (frames, collisions, pause, a printout of an object or of the prefs) or sends the second word by
 * name to the active object named by the first. A missing word, a bad number or an unknown object
 * prints the usage text, and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part. It loads the menu scene, then reads one command a line from
/// standard input and runs a frame after each, until the input ends.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Reset();
		Scenes.Open(0);
		string line;
		while ((line = Console.ReadLine()) != null) Commands.Run(line);
	}
}

public static class Commands
{
	public const string Usage = "Commands: OBJECT METHOD [ARG] | wait SECONDS | collide OBJECT OTHER | pause | resume | show OBJECT | prefs (a name with spaces goes in quotes)";

	public static void Run(string line)
	{
		// A quoted phrase stays one word without its quotes, so show "All Missions" gives the two
		// words show and All Missions.
		string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Cast<Match>().Select(m => m.Value.Trim('"')).ToArray();
		if (words.Length == 0) return;
		try
		{
			switch (words[0])
			{
				case "wait": Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
				case "collide": Host.Collide(Find(words[1]), Find(words[2])); break;
				case "pause": Host.Pause(true); break;
				case "resume": Host.Pause(false); break;
				case "show": Show(words[1]); break;
				case "prefs":
					foreach (var pref in PlayerPrefs.All()) Host.Output(pref.Key + " = " + pref.Value);
					break;
				default: Find(words[0]).SendMessage(words[1], words.Length > 2 ? Arg(words[2]) : null); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Host.Output(e.Message + "\n" + Usage);
		}
		// A frame runs after every line, even a failed one, so wait 1 gives the 50 frames of
		// Host.Run and then this one.
		Host.Frame();
	}

	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null) throw new ArgumentException("No active object " + name + ".");
		return found;
	}

	static object Arg(string word)
	{
		int whole;
		float number;
		// Whole numbers are tried as int before float, so 3 goes as an int and 0.5 as a float; any
		// other word goes as a string.
		if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole)) return whole;
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return number;
		return word;
	}

	static void Show(string name)
	{
		GameObject go = Host.FindAny(name);
		if (go == null) throw new ArgumentException("No object " + name + ".");
		Text text = go.GetComponent<Text>();
		var children = Enumerable.Range(0, go.transform.childCount).Select(go.transform.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name);
		Host.Output(name + ": " + (go.activeInHierarchy ? "active" : "inactive") + (text != null ? ", text \"" + text.text + "\"" : "")
			+ ", active children: " + string.Join(", ", children));
	}
}
