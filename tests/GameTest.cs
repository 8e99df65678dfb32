// Drives the scenes that example/Scenes.cs builds, as a player would, through the engine stand-in.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new test class instance for each test, so this constructor runs before every
/// test: it registers the scenes, resets the host and reseeds the random generator with 7.
/// </summary>
public abstract class GameTest
{
	protected GameTest ()
	{
		Scenes.Register ();
		Host.Reset ();
		UnityEngine.Random.InitState (7);
	}

	protected static void Load (string scene)
	{
		Host.LoadScene (scene);
		Host.Frame (0.02f);
	}

	protected static void Run (float seconds)
	{
		// The time is cut into fixed 0.02 s frames, with the count rounded: 1.1 s gives 55 frames
		// and 0.1 s gives 5, while 0.01 s rounds to 0 and runs nothing.
		for (int frame = Mathf.RoundToInt (seconds / 0.02f); frame > 0; frame--) {
			Host.Frame (0.02f);
		}
	}

	protected static void RunUntil (Func<bool> done, float seconds)
	{
		// The condition is checked before each frame, so the loop stops as soon as it holds; the
		// assert afterwards fails the test if the frame budget ran out first.
		for (int frame = Mathf.RoundToInt (seconds / 0.02f); frame > 0 && !done (); frame--) {
			Host.Frame (0.02f);
		}
		Assert.True (done (), "not reached in " + seconds + " s");
	}

	// What the game writes to the log (the statistics stand-in) while it plays.
	protected static string Logged (Action play)
	{
		// The previous writer is put back in finally, so that a failing assertion inside play does
		// not leave the console captured for later tests.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			play ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}

	protected static void Hold (KeyCode key, float seconds)
	{
		// The key stays down for every frame of the run, so a time of 0.02 s means exactly one
		// frame with the key held.
		Host.Hold (key);
		Run (seconds);
		Host.Release (key);
	}

	protected static Button Button (string name)
	{
		// Only objects active in the hierarchy count, so a button on a hidden panel gives null,
		// just as one that does not exist.
		return Host.Objects.Where (go => go.name == name && go.activeInHierarchy).Select (go => go.GetComponent<Button> ()).FirstOrDefault (found => found != null);
	}

	protected static void Click (string name)
	{
		Button button = Button (name);
		// A click fails the test unless the button is shown and enabled; after the listeners run,
		// one frame passes so their effects are processed.
		Assert.True (button != null && button.interactable, name + " is not on the screen or not enabled");
		button.onClick.Invoke ();
		Host.Frame (0.02f);
	}

	protected static T Find<T> (string name)
	{
		return Host.Find (name).GetComponent<T> ();
	}

	protected static int Count (string name)
	{
		return Host.Objects.Count (go => go.name == name);
	}

	protected static GameObject Spawn (GameObject prefab, float x, float y)
	{
		return (GameObject)UnityEngine.Object.Instantiate (prefab, new Vector2 (x, y), Quaternion.identity);
	}

	protected static string TextOf (string name)
	{
		return Find<Text> (name).text;
	}

	// What LevelController does two seconds after a day's last wave.
	protected static void OpenMaintenance ()
	{
		GameObject maintenance = Host.Find ("Maintenance");
		maintenance.SetActive (true);
		maintenance.GetComponent<MaintenancePanel> ().OpenMaintPanel ();
		Host.Frame (0.02f);
	}

	protected static void RuinAllCities ()
	{
		// This deals 100 damage to the repair, power and population centre of every city.
		foreach (CityController city in ActionController.instance.cityControllers) {
			city.repairCenter.TakeDamage (100);
			city.powerCenter.TakeDamage (100);
			city.popCenter.TakeDamage (100);
		}
	}

	// The music track that the Music animator plays.
	protected static string Track ()
	{
		// The playing state is matched by hash against the five track names, and the result is
		// null when none of them matches.
		int playing = Host.Find ("Music").GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).shortNameHash;
		return new[] { "bg1", "bg2", "bg3", "bg4", "bg5" }.FirstOrDefault (track => Animator.StringToHash (track) == playing);
	}
}

public class FloatTolerance : System.Collections.Generic.IEqualityComparer<float>
{
	/// <summary>
	/// Floats closer than 0.0001 count as equal; every value hashes to 0 so that values treated as
	/// equal never land in different hash buckets.
	/// </summary>
	public bool Equals (float a, float b) => System.Math.Abs (a - b) < 0.0001f;
	public int GetHashCode (float value) => 0;
}
