// The start: loads the menu, runs frames of 0.02 s and plays the game from typed commands, one a
// line: wait S, hold KEY S, click NAME, show, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const float FrameTime = 0.02f;

	static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode> (StringComparer.OrdinalIgnoreCase) {
		{ "Q", KeyCode.Q }, { "W", KeyCode.W }, { "E", KeyCode.E }, { "M", KeyCode.M }, { "P", KeyCode.P },
		{ "Left", KeyCode.LeftArrow }, { "Right", KeyCode.RightArrow }, { "Up", KeyCode.UpArrow }, { "Down", KeyCode.DownArrow }
	};
	static readonly Dictionary<Text, string> printed = new Dictionary<Text, string> ();

	public static void Main ()
	{
		Scenes.Register ();
		Host.LoadScene ("Menu");
		PrintChanges ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			string command = words [0].ToLowerInvariant ();
			float seconds;
			KeyCode key;
			if (command == "quit") {
				break;
			} else if (command == "wait" && words.Length == 2 && ReadSeconds (words [1], out seconds)) {
				Run (seconds);
			} else if (command == "hold" && words.Length == 3 && keys.TryGetValue (words [1], out key) && ReadSeconds (words [2], out seconds)) {
				Host.Hold (key);
				Run (seconds);
				Host.Release (key);
			} else if (command == "click" && words.Length > 1) {
				Click (string.Join (" ", words.Skip (1)));
			} else if (command == "show") {
				Show ();
			} else {
				Console.WriteLine ("Unknown command: " + line.Trim () + " (wait S, hold KEY S, click NAME, show, quit)");
			}
			PrintChanges ();
		}
	}

	static bool ReadSeconds (string word, out float seconds)
	{
		return float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0;
	}

	static void Run (float seconds)
	{
		for (int frame = (int)Math.Round (seconds / FrameTime); frame > 0; frame--) {
			Host.Frame (FrameTime);
		}
	}

	// A click takes effect within one frame.
	static void Click (string name)
	{
		Button button = Host.Objects.Where (go => go.activeInHierarchy && string.Equals (go.name, name, StringComparison.OrdinalIgnoreCase))
			.Select (go => go.GetComponent<Button> ()).FirstOrDefault (found => found != null);
		if (button == null) {
			Console.WriteLine ("There is no button \"" + name + "\" on the screen.");
		} else if (!button.interactable) {
			Console.WriteLine ("The button \"" + name + "\" is not enabled.");
		} else {
			button.onClick.Invoke ();
			Host.Frame (FrameTime);
		}
	}

	static void Show ()
	{
		foreach (GameObject go in Host.Objects.Where (go => go.activeInHierarchy)) {
			Text text = go.GetComponent<Text> ();
			Button button = go.GetComponent<Button> ();
			if (text != null) {
				Console.WriteLine ("  " + go.name + ": " + Flat (text.text));
			}
			if (button != null) {
				Console.WriteLine ("  [" + go.name + "] " + (button.interactable ? "enabled" : "not enabled"));
			}
		}
	}

	// Each active Text whose text changed since it was last printed.
	static void PrintChanges ()
	{
		foreach (GameObject go in Host.Objects.Where (go => go.activeInHierarchy)) {
			Text text = go.GetComponent<Text> ();
			string last;
			if (text == null || text.text == (printed.TryGetValue (text, out last) ? last : "")) {
				continue;
			}
			printed [text] = text.text;
			Console.WriteLine (Time.time.ToString ("0.00", CultureInfo.InvariantCulture) + " s  " + go.name + ": " + Flat (text.text));
		}
	}

	static string Flat (string text)
	{
		text = text.TrimEnd ('\n').Replace ("\n", " | ");
		return text == "" ? "(empty)" : text;
	}
}
