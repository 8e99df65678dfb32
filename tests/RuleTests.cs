/*
 * Tests for the game rules. Each test loads the "Action" scene with Load, then drives game time,
 * keys and clicks through the GameTest helpers, and checks the scores, counts, health, prices and
 * on-screen text that the scene's singletons produce. Each test starts with Load, because the
 * singletons such as ActionController.instance are read only after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game rules that play rests on.
public class RuleTests : GameTest
{
	CityController[] Cities {
		get { return ActionController.instance.cityControllers; }
	}

	[Fact]
	public void ALostHitCostsHalfTheScoreAndFundsStopAtZero ()
	{
		Load ("Action");
		StatsTracker stats = StatsTracker.instance;
		stats.levelScore = 15;
		// A hit worth 20 takes 10 here, so 15 drops to 5. The next hit floors the funds at 0,
		// while the total goes down by 10 each time, to -20.
		ActionController.instance.LevelLoseScore (20);
		Assert.Equal (5, stats.levelScore);
		ActionController.instance.LevelLoseScore (20);
		Assert.Equal (0, stats.levelScore);
		Assert.Equal (-20, stats.totalScore);
		// A hit worth 1 leaves the total at -20, which fits halving with integer division.
		ActionController.instance.LevelLoseScore (1);
		Assert.Equal (-20, stats.totalScore);
	}

	[Fact]
	public void EveryEnemyFallsToAShotForItsScore ()
	{
		Load ("Action");
		LevelController level = LevelController.instance;
		GameObject[] enemies = { Spawn (level.screamer, 0, 3), Spawn (level.shooter, 0, 0), Spawn (level.scanner, 0, 0) };
		Run (0.02f);
		// The flak object is taken from the FlakShell in projectiles slot 2 and placed on each
		// enemy, so every enemy is hit at once.
		GameObject flak = ActionController.instance.projectiles [2].GetComponent<FlakShell> ().flak;
		foreach (GameObject enemy in enemies) {
			Spawn (flak, enemy.transform.position.x, enemy.transform.position.y);
		}
		Run (0.02f);
		StatsTracker stats = StatsTracker.instance;
		// The expected sum is a screamer worth 30 plus a shooter and a scanner worth 40 each.
		Assert.Equal (30 + 40 + 40, stats.levelScore);
		Assert.Equal (1, stats.screamersDestroyed);
		Assert.Equal (1, stats.shootersDestroyed);
		Assert.Equal (1, stats.scannersDestroyed);
		Run (1);
		Assert.True (enemies.All (enemy => enemy == null));
	}

	[Fact]
	public void FireIsLimitedByRatePowerAndAStandingTurret ()
	{
		Load ("Action");
		Run (7);
		Hold (KeyCode.Q, 1);
		// Holding Q for one second gives four bullets, which is the fire-rate limit under test.
		Assert.Equal (4, Count ("Bullet"));
		ActionController.instance.ChangeCannon1 (1);
		// Cannon type 1 fires lasers, and with power 2 only one laser fits into half a second.
		Cities [1].powerLevel = 2;
		Hold (KeyCode.W, 0.5f);
		Assert.Equal (1, Count ("Laser"));
		Cities [2].fireControl.TakeDamage (100);
		Hold (KeyCode.E, 0.1f);
		// City 2's fire control is destroyed, so holding E adds nothing and the bullet count stays
		// at 4.
		Assert.Equal (4, Count ("Bullet"));
		Cities [2].powerCenter.TakeDamage (100);
		Cities [2].powerLevel = 0;
		Run (2);
		// With its power center destroyed, city 2's power does not recharge from 0.
		Assert.Equal (0, Cities [2].powerLevel);
		Run (8);
		Assert.Equal ("Power: 10", TextOf ("City 1 Power"));
	}

	[Theory]
	[InlineData (3, 1, 1, 0, 0)]
	[InlineData (4, 1, 2, 1, 0)]
	[InlineData (5, 1, 2, 2, 2)]
	public void SpawnCountsFollowTheDayAndWave (int day, int wave, int screamers, int shooters, int scanners)
	{
		Load ("Action");
		LevelController level = LevelController.instance;
		level.currentDay = day;
		level.currentWave = wave;
		level.StartNewWave ();
		// RunUntil stops once all three spawn flags are clear, or after 40 seconds at most.
		RunUntil (() => !level.screamersSpawning && !level.shootersSpawning && !level.scannersSpawning, 40);
		Assert.Equal (screamers, StatsTracker.instance.totalScreamers);
		Assert.Equal (shooters, StatsTracker.instance.totalShooters);
		Assert.Equal (scanners, StatsTracker.instance.totalScanners);
	}

	[Fact]
	public void TheDomeRegrowsAndAStandingPowerCenterBringsItBack ()
	{
		Load ("Action");
		CityDome dome = Cities [0].cityDome;
		dome.TakeDamage (50);
		Run (10.1f);
		// A dome at 50 regains 25 in about ten seconds, then caps at 100 after the next ten.
		Assert.Equal (75, dome.health);
		Run (10);
		Assert.Equal (100, dome.health);
		dome.TakeDamage (100);
		Cities [1].powerCenter.TakeDamage (100);
		Cities [1].cityDome.TakeDamage (100);
		// A dome at 0 health has its collider disabled.
		Assert.False (dome.GetComponent<Collider2D> ().enabled);
		Run (11);
		// At 0 health the dome does not regrow during the day.
		Assert.Equal (0, dome.health);
		ActionController.instance.StartDay ();
		// StartDay brings city 0's dome back to 25 because its power center stands. City 1's power
		// center is destroyed, so its dome stays at 0.
		Assert.Equal (25, dome.health);
		Assert.True (dome.GetComponent<Collider2D> ().enabled);
		Assert.Equal (0, Cities [1].cityDome.health);
	}

	[Fact]
	public void ACityCountsOutOnceWhenItsLastCenterFalls ()
	{
		Load ("Action");
		Cities [1].repairCenter.TakeDamage (100);
		Cities [1].powerCenter.TakeDamage (100);
		Cities [0].repairCenter.TakeDamage (100);
		Cities [0].powerCenter.TakeDamage (100);
		// City 1 keeps its pop center, while city 0 loses all three centers. Only city 0 counts
		// out, which leaves 2 cities, renames it "Remains of ..." and zeroes its dome.
		Cities [0].popCenter.TakeDamage (100);
		Run (1);
		Assert.Equal (2, LevelController.instance.citiesLeft);
		Assert.Equal ("Remains of Aurora", TextOf ("City 1 Name"));
		Assert.Equal ("Borealis", TextOf ("City 2 Name"));
		Assert.Equal (0, Cities [0].cityDome.health);
		// Exactly one console line reports the ruin, so the city is counted out once.
		Assert.Single (TextOf ("Console").Split ('\n'), line => line.EndsWith ("is in ruins!"));
	}

	[Fact]
	public void TheConsoleKeepsSixRowsAndDropsTheOldest ()
	{
		Load ("Action");
		for (int i = 1; i <= 7; i++) {
			GameConsole.instance.AddMessage (i + "\n");
		}
		// The console shows the newest message first and keeps six rows, so "1" is dropped.
		Assert.Equal ("7\n6\n5\n4\n3\n2\n", TextOf ("Console"));
		Run (5.1f);
		Assert.Equal ("7\n6\n5\n4\n3\n", TextOf ("Console"));
	}

	[Fact]
	public void RepairAndRebuildPricesFollowTheDay ()
	{
		Load ("Action");
		LevelController.instance.currentDay = 3;
		Cities [0].popCenter.TakeDamage (30);
		Cities [0].powerCenter.TakeDamage (100);
		Cities [1].repairCenter.TakeDamage (100);
		Cities [1].popCenter.TakeDamage (50);
		StatsTracker.instance.levelScore = 1000;
		OpenMaintenance ();
		// On day 3, 30 points of pop damage are priced at $90. A $1200 rebuild is more than the
		// 1000 funds, so its button is disabled.
		Assert.Equal ("Repair: $90", TextOf ("Repair Pop 1"));
		Assert.True (Button ("Repair Pop 1").interactable);
		Assert.Equal ("Rebuild: $1200", TextOf ("Repair Power 1"));
		Assert.False (Button ("Repair Power 1").interactable);
		Assert.Equal ("Rebuild: $1200", TextOf ("Repair Repair 2"));
		// City 2's repair center is destroyed, so its pop center can't be repaired.
		Assert.Equal ("Can't Repair", TextOf ("Repair Pop 2"));
	}

	[Fact]
	public void TurretPricesRiseWithTheDayAndTheFittedTypeIsNotForSale ()
	{
		Load ("Action");
		LevelController.instance.currentDay = 3;
		ActionController.instance.ChangeCannon0 (2);
		StatsTracker.instance.levelScore = 1500;
		OpenMaintenance ();
		Assert.Equal ("$280", TextOf ("Cannon 1"));
		Assert.Equal ("$1400", TextOf ("Laser 1"));
		// City 1 already fits flak (type 2), so the flak button is disabled.
		Assert.False (Button ("Flak 1").interactable);
		Click ("Cannon 1");
		// Buying the $280 cannon leaves 1220. The laser then costs more than the funds, and the
		// cannon is now the fitted type.
		Assert.Equal (1220, StatsTracker.instance.levelScore);
		Assert.False (Button ("Cannon 1").interactable);
		Assert.False (Button ("Laser 1").interactable);
		Assert.Equal ("Bullet", Cities [0].fireControl.projectile.tag);
	}

	[Fact]
	public void EachUpgradeChangesItsOwnValue ()
	{
		Load ("Action");
		StatsTracker.instance.levelScore = 20000;
		OpenMaintenance ();
		foreach (string upgrade in new[] { "Reticle", "Power", "Cannon Speed", "Laser Speed", "Flak Speed", "Cannon Rate", "Laser Rate", "Flak Rate" }) {
			Click ("Upgrade " + upgrade);
		}
		GameController game = GameController.instance;
		// FloatTolerance lets the upgraded float values match approximately. Together the eight
		// upgrades cost 19500.
		Assert.Equal (new[] { 0.0375f, 0.56f, 6.25f, 7.5f, 5, 0.24f, 0.32f, 0.4f },
			new[] { game.reticleSpeed, game.powerRechargeRate, game.projectileSpeedCannon, game.projectileSpeedLaser, game.projectileSpeedFlak,
				game.fireRateCannon, game.fireRateLaser, game.fireRateFlak }, new FloatTolerance ());
		Assert.Equal (20000 - 19500, StatsTracker.instance.levelScore);
	}

	[Fact]
	public void TheWaveRepairNeedsARepairCenterAndTheFunds ()
	{
		Load ("Action");
		Cities [0].popCenter.TakeDamage (50);
		Cities [0].powerCenter.TakeDamage (100);
		Cities [1].repairCenter.TakeDamage (100);
		Cities [1].popCenter.TakeDamage (25);
		StatsTracker.instance.levelScore = 40;
		ActionController.instance.WaveRepairCycle ();
		// With 40 funds nothing is repaired.
		Assert.Equal (50, Cities [0].popCenter.health);
		StatsTracker.instance.levelScore = 100;
		ActionController.instance.WaveRepairCycle ();
		Assert.Equal (100, Cities [0].popCenter.health);
		Assert.Equal (0, Cities [0].powerCenter.health);
		Assert.Equal (75, Cities [1].popCenter.health);
		// With 100 funds city 0's pop center is repaired to full for 50. The destroyed power
		// center stays at 0. City 1 has no repair center, so its pop center stays at 75.
		Assert.Equal (50, StatsTracker.instance.levelScore);
	}

	[Fact]
	public void AScannerBeamBreaksTheDomeItCrosses ()
	{
		Load ("Action");
		Spawn (LevelController.instance.scanner, 0, 0);
		// A single scanner breaks exactly one dome within 70 seconds.
		RunUntil (() => Cities.Any (city => city.cityDome.health == 0), 70);
		Assert.Single (Cities, city => city.cityDome.health == 0);
		Assert.Contains ("Dome destroyed", TextOf ("Console"));
	}

	[Fact]
	public void TheMusicNeverRepeatsATrackTwiceInARow ()
	{
		Load ("Action");
		MusicController music = Host.Find ("Music").GetComponent<MusicController> ();
		string last = Track ();
		for (int i = 0; i < 50; i++) {
			music.MixTrack ();
			// Over 50 mixes, no track follows itself.
			Assert.NotEqual (last, Track ());
			last = Track ();
		}
	}

	[Fact]
	public void TheMAndPKeysShareOneCooldown ()
	{
		Load ("Action");
		Host.Hold (KeyCode.P);
		Hold (KeyCode.M, 0.02f);
		Host.Release (KeyCode.P);
		// M mutes while P is held, but P does not pause because the two keys share a cooldown.
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal (1, Time.timeScale);
		Hold (KeyCode.P, 0.1f);
		// P pressed again inside the cooldown still does not pause.
		Assert.Equal (1, Time.timeScale);
		Run (0.1f);
		Hold (KeyCode.P, 0.02f);
		// Once another 0.1 seconds have passed, P pauses.
		Assert.Equal (0, Time.timeScale);
	}
}
