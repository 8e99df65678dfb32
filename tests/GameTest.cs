// Drives the scenes that example/Scenes.cs builds, as a player would, through the engine stand-in.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest ()
	{
		Scenes.Register ();
		Host.Reset ();
		Random.InitState (7);
	}

	protected static void Load (string scene)
	{
		Host.LoadScene (scene);
		Host.Frame (0.02f);
	}

	protected static void Run (float seconds)
	{
		for (int frame = Mathf.RoundToInt (seconds / 0.02f); frame > 0; frame--) {
			Host.Frame (0.02f);
		}
	}

	protected static void Hold (KeyCode key, float seconds)
	{
		Host.Hold (key);
		Run (seconds);
		Host.Release (key);
	}

	protected static Button Button (string name)
	{
		return Host.Objects.Where (go => go.name == name && go.activeInHierarchy).Select (go => go.GetComponent<Button> ()).FirstOrDefault (found => found != null);
	}

	protected static void Click (string name)
	{
		Button button = Button (name);
		Assert.True (button != null && button.interactable, name + " is not on the screen or not enabled");
		button.onClick.Invoke ();
		Host.Frame (0.02f);
	}

	protected static T Find<T> (string name)
	{
		return Host.Find (name).GetComponent<T> ();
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
		foreach (CityController city in ActionController.instance.cityControllers) {
			city.repairCenter.TakeDamage (100);
			city.powerCenter.TakeDamage (100);
			city.popCenter.TakeDamage (100);
		}
	}
}
