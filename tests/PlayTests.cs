/*
 * These tests drive the Menu and Action scenes through GameTest's helpers for frames, held keys
 * and clicks. They check what reaches the screen (texts, buttons and object counts) together with
 * the LevelController, StatsTracker, ActionController and GameController instances. Most tests
 * load the Action scene and then set funds or damage directly, so that a case is reached in a few
 * frames rather than a whole day of play. Because GameTest seeds UnityEngine.Random with 7, any
 * random numbers drawn through it repeat from run to run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each thing the player can do, driven as a player would.
public class PlayTests : GameTest
{
	[Fact]
	public void MenuShootersFlyAndFireThenStartGameOpensTheActionScene ()
	{
		Load ("Menu");
		RunUntil (() => Count ("Shooter") == 1, 2.5f);
		GameObject shooter = Host.Find ("Shooter");
		float x = shooter.transform.position.x;
		RunUntil (() => Count ("MenuAlienLaser") == 1, 2.5f);
		Assert.NotEqual (x, shooter.transform.position.x);
		GameObject laser = Host.Find ("MenuAlienLaser");
		Run (1.8f);
		// The laser compares equal to null once it is destroyed, through the stub's equality
		// operator.
		Assert.True (laser == null);
		Click ("Start Game");
		// Five frames give the pending level load, which is applied at the end of a frame, time to
		// take place.
		Run (0.1f);
		Assert.NotNull (Button ("Continue"));
		Assert.Equal ("Funds: $0", TextOf ("Funds"));
	}

	[Fact]
	public void ContinueStartsDayOneAndTheWavesRunToTheNextDay ()
	{
		Load ("Action");
		Click ("Continue");
		LevelController level = LevelController.instance;
		Run (1.1f);
		Assert.Equal ("Day 1\nWave 1", TextOf ("LevelText"));
		Run (2);
		Assert.Equal ("", TextOf ("LevelText"));
		RunUntil (() => Count ("Roid") > 0, 1);
		RunUntil (() => Button ("Continue") != null, 120);
		// Three waves have been played by the first Continue, and the second Continue leads on to
		// wave 5 before the day ends.
		Assert.Equal (3, level.currentWave);
		// The waves bring 6, 8 and 10 rocks, 24 in all.
		Assert.Equal (6 + 8 + 10, StatsTracker.instance.totalRoids);
		Click ("Continue");
		RunUntil (() => Button ("Start Next Day") != null, 120);
		Assert.Equal (5, level.currentWave);
		Click ("Start Next Day");
		Assert.Equal (2, level.currentDay);
		Assert.NotNull (Button ("Continue"));
	}

	[Fact]
	public void ArrowsAimAndTheKeysFireEachTurretsProjectile ()
	{
		Load ("Action");
		Run (7);
		Assert.Equal ("Power: 10", TextOf ("City 1 Power"));
		Hold (KeyCode.UpArrow, 1);
		// Holding the key for one second moves the reticle up to a height of 2.5, which is
		// compared to three decimal places.
		Assert.Equal (2.5f, Host.Find ("Reticle").transform.position.y, 3);
		Hold (KeyCode.Q, 0.02f);
		Assert.Equal (1, Count ("Bullet"));
		Assert.Equal ("Power: 9", TextOf ("City 1 Power"));
		ActionController.instance.ChangeCannon2 (1);
		Hold (KeyCode.E, 0.02f);
		Assert.Equal (1, Count ("Laser"));
		ActionController.instance.ChangeCannon1 (2);
		Hold (KeyCode.W, 0.02f);
		Assert.Equal ("Power: 8", TextOf ("City 2 Power"));
		// Firing on its own earns nothing, so the funds stay at 0.
		Assert.Equal (0, StatsTracker.instance.levelScore);
		RunUntil (() => Count ("Flak") == 1, 2);
		Assert.Equal (0, Count ("FlakShell"));
		// The flak bursts at the reticle's height and leaves no shell behind.
		Assert.Equal (2.5f, Host.Find ("Flak").transform.position.y, 3);
		// Within two seconds the spent power builds back up from 8 to 10.
		RunUntil (() => TextOf ("City 2 Power") == "Power: 10", 2);
	}

	[Fact]
	public void ShotsDestroyRocksForFundsAndRocksDamageTheDome ()
	{
		Load ("Action");
		Run (7);
		LevelController level = LevelController.instance;
		StatsTracker.instance.levelScore = 100;
		GameObject rock = Spawn (level.bigRoid, 0, 1);
		rock.GetComponent<FallingMotion> ().speed = 0;
		Hold (KeyCode.Q, 0.02f);
		RunUntil (() => Count ("Roid") == 2, 2);
		// Hitting the big rock raises the score from 100 to 120 and splits it into two smaller
		// rocks.
		Assert.Equal (120, StatsTracker.instance.levelScore);
		Assert.Equal ("x 1", TextOf ("Meteor Counter"));
		Spawn (level.roid, -5.5f, -2.5f);
		Run (1);
		CityController city = ActionController.instance.cityControllers [0];
		Assert.Equal (75, city.cityDome.health);
		// A small rock dropped over city 1 costs 5 from the score (120 to 115) and leaves the dome
		// at 75.
		Assert.Equal (115, StatsTracker.instance.levelScore);
		city.powerCenter.TakeDamage (100);
		Assert.Contains ("Aurora Power center destroyed", TextOf ("Console"));
	}

	[Fact]
	public void TaxesArePaidPerPopulationCenterAndRepairsBetweenWaves ()
	{
		Load ("Action");
		CityController[] cities = ActionController.instance.cityControllers;
		cities [2].popCenter.TakeDamage (100);
		cities [0].powerCenter.TakeDamage (25);
		Click ("Continue");
		RunUntil (() => TextOf ("Console").Contains ("tax"), 60);
		// With city 3's population centre ruined, only two centres pay tax, which gives $200.
		Assert.StartsWith ("Wave 1: City tax income: $200\n", TextOf ("Console"));
		Assert.Equal ("Funds: $" + StatsTracker.instance.levelScore, TextOf ("Funds"));
		int funds = StatsTracker.instance.levelScore;
		RunUntil (() => TextOf ("Console").Contains ("repair costs"), 3);
		Assert.StartsWith ("Wave 2: Aurora spent $25 on repair costs\n", TextOf ("Console"));
		Assert.Equal (100, cities [0].powerCenter.health);
		Assert.Equal (funds - 25, StatsTracker.instance.levelScore);
		// maxFunds keeps the peak reached before the $25 repair, not the balance after it.
		Assert.Equal (funds, StatsTracker.instance.maxFunds);
	}

	[Fact]
	public void TheMaintenancePanelRepairsRebuildsChangesTurretsAndSellsUpgrades ()
	{
		Load ("Action");
		CityController[] cities = ActionController.instance.cityControllers;
		cities [0].powerCenter.TakeDamage (100);
		cities [1].popCenter.TakeDamage (50);
		StatsTracker.instance.levelScore = 2000;
		OpenMaintenance ();
		Assert.Equal ("Day: 1", TextOf ("Maintenance Day"));
		Assert.Equal ("Rebuild: $400", TextOf ("Repair Power 1"));
		Click ("Repair Power 1");
		Assert.True (cities [0].existingPowerCenter);
		Assert.Equal ("Repair: $50", TextOf ("Repair Pop 2"));
		Click ("Repair Pop 2");
		Assert.Equal ("$1000", TextOf ("Laser 1"));
		Assert.False (Button ("Cannon 1").interactable);
		Click ("Laser 1");
		Assert.Equal ("LaserBolt", cities [0].fireControl.projectile.tag);
		Assert.Equal ("$500", TextOf ("Upgrade Cannon Speed"));
		// The funds run 2000 − 400 − 50 − 1000 − 500, which leaves the $50 the panel shows.
		Click ("Upgrade Cannon Speed");
		Assert.Equal (6.25f, GameController.instance.projectileSpeedCannon);
		Assert.Equal ("Funds: $50", TextOf ("Maintenance Funds"));
		Assert.False (Button ("Upgrade Reticle").interactable);
		// With only $50 left, both of these buttons are disabled.
		Assert.False (Button ("Flak 2").interactable);
	}

	[Fact]
	public void TheConsoleDropsARowEveryFiveSecondsAndCountersAppearAfterAKill ()
	{
		Load ("Action");
		Assert.False (Host.Find ("Meteor Counter").activeSelf);
		CityController[] cities = ActionController.instance.cityControllers;
		cities [0].repairCenter.TakeDamage (100);
		cities [1].fireControl.TakeDamage (100);
		// Console rows appear newest first, so the first message logged is shown last.
		Assert.Equal ("Wave 0: Borealis Turret destroyed\nWave 0: Aurora Repair center destroyed\n", TextOf ("Console"));
		Run (5.1f);
		// After 5.1 s the oldest row has dropped off, and after another 5 s the console is empty.
		Assert.Equal ("Wave 0: Borealis Turret destroyed\n", TextOf ("Console"));
		Run (5);
		Assert.Equal ("", TextOf ("Console"));
		StatsTracker.instance.scannersDestroyed = 1;
		Run (0.1f);
		// The scanner counter shows its count within a tenth of a second of the kill being
		// recorded.
		Assert.Equal ("x 1", TextOf ("Scanner Counter"));
	}

	[Fact]
	public void TheLastCityFallingShowsTheGameOverPanelSendsStatisticsAndRestartStartsAgain ()
	{
		string log = Logged (() => {
			Load ("Action");
			StatsTracker.instance.totalRoids = 4;
			StatsTracker.instance.roidsDestroyed = 1;
			RuinAllCities ();
			Run (2.1f);
		});
		// The statistics line must appear exactly once, so the game-over path sends its statistics
		// only one time.
		Assert.Equal (1, log.Split ('\n').Count (line => line.Contains ("Final Day = 1")));
		// One destroyed rock out of four gives 25%.
		Assert.Contains ("Statistic submitted: % Destruction = 25", log);
		Assert.Contains ("survived 1 days", TextOf ("GameOver Day"));
		Assert.Contains ("destroy 1 of them", TextOf ("GameOver Rocks"));
		Assert.Equal ("Total Destruction:\n25%", TextOf ("GameOver Destruction"));
		Assert.Equal ("Total Damage Taken:\n1200", TextOf ("GameOver Damage"));
		Run (3.5f);
		Assert.Equal (1, Count ("Shooter"));
		Assert.Equal (2, Count ("Scanner"));
		Assert.Equal (4, Count ("Screamer"));
		Click ("Restart");
		Run (0.1f);
		Assert.NotNull (Button ("Continue"));
		Assert.Equal (3, LevelController.instance.citiesLeft);
		// A restart brings all three cities back and clears the damage total.
		Assert.Equal (0, StatsTracker.instance.totalDamage);
	}

	[Fact]
	public void KeysAndButtonsMuteAndPause ()
	{
		Load ("Action");
		Hold (KeyCode.M, 0.02f);
		Assert.Equal (0, AudioListener.volume);
		Click ("UnMute");
		Assert.Equal (1, AudioListener.volume);
		Assert.NotNull (Button ("Mute"));
		Run (0.2f);
		Hold (KeyCode.P, 0.02f);
		float time = Time.time;
		Run (1);
		// While paused, frames still run, but Time.time stays put because the stub's time advances
		// by the time scale.
		Assert.Equal (time, Time.time);
		Click ("UnPause");
		Assert.Equal (1, Time.timeScale);
		Click ("Pause");
		Assert.Equal (0, Time.timeScale);
		Click ("Mute");
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void AnotherTrackPlaysWhenOneEndsAndAtTheStartOfADay ()
	{
		Load ("Action");
		string first = Track ();
		Assert.NotNull (first);
		// Ninety seconds is enough for the first track to finish, so the animator has moved on to
		// another one.
		Run (90);
		string second = Track ();
		Assert.NotEqual (first, second);
		LevelController.instance.StartDay ();
		Assert.NotEqual (second, Track ());
	}
}
