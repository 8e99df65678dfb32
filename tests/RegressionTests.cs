/*
 * Each test sets up one narrow case directly, through damage, funds, a spawned bullet or the
 * game-over panel, then plays a few frames or clicks and checks one outcome.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Faults once seen in play, so that they stay mended.
public class RegressionTests : GameTest
{
	[Fact]
	public void RebuildingATurretLetsItFireAgain ()
	{
		Load ("Action");
		CityController city = Find<CityController> ("City 1");
		city.fireControl.TakeDamage (100);
		Assert.False (city.existingTurret);
		StatsTracker.instance.levelScore = 1000;
		OpenMaintenance ();
		Click ("Repair Turret 1");
		Assert.True (city.existingTurret);
		// The power level is set to full so that only the rebuilt turret's state decides whether
		// it can fire.
		city.powerLevel = 10;
		Assert.True (city.fireControl.nextFire == 0);
		Hold (KeyCode.Q, 0.1f);
		// A non-zero nextFire after five frames with Q held shows that the rebuilt turret fired.
		Assert.True (city.fireControl.nextFire > 0);
	}

	[Fact]
	public void TheDomeDestroysAPlayerBulletThatReachesIt ()
	{
		Load ("Action");
		GameObject bullet = (GameObject)UnityEngine.Object.Instantiate (ActionController.instance.projectiles [0], new Vector2 (0, -2.5f), Quaternion.identity);
		// Moving down at 5 units a second from −2.5, the bullet would reach −5 in 0.5 s if the
		// dome did not destroy it.
		bullet.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, -5);
		Run (0.5f);
		Assert.True (bullet == null);
	}

	[Fact]
	public void StatisticsAreSentAgainForTheGameAfterRestart ()
	{
		string log = Logged (() => {
			Load ("Menu");
			Click ("Start Game");
			Run (0.1f);
			RuinAllCities ();
			Run (3);
			Click ("Restart");
			Run (0.1f);
			Assert.Equal (3, LevelController.instance.citiesLeft);
			RuinAllCities ();
			Run (3);
		});
		// Two lost games must give two statistics submissions, one before the restart and one
		// after it.
		Assert.Equal (2, Regex.Matches (log, "Final Day").Count);
	}

	[Fact]
	public void WithNoRepairCenterLeftNoneCanBeRebuilt ()
	{
		Load ("Action");
		StatsTracker.instance.levelScore = 5000;
		OpenMaintenance ();
		Click ("Start Next Day");
		foreach (CityController city in ActionController.instance.cityControllers) {
			city.repairCenter.TakeDamage (100);
		}
		OpenMaintenance ();
		Assert.Equal ("Can't Rebuild", TextOf ("Repair Repair 1"));
		// With the repair centre of every city ruined, the rebuild is offered as neither a price
		// nor an enabled button.
		Assert.False (Button ("Repair Repair 1").interactable);
	}

	[Fact]
	public void ARepairRefreshesEveryCityPanelAfterSpending ()
	{
		Load ("Action");
		CityController[] cities = ActionController.instance.cityControllers;
		cities [0].popCenter.TakeDamage (50);
		cities [1].popCenter.TakeDamage (50);
		StatsTracker.instance.levelScore = 60;
		OpenMaintenance ();
		Assert.True (Button ("Repair Pop 2").interactable);
		Click ("Repair Pop 1");
		Assert.Equal (10, StatsTracker.instance.levelScore);
		// Spending $50 of $60 leaves $10, so city 2's $50 repair must switch off as soon as city
		// 1's repair is paid.
		Assert.False (Button ("Repair Pop 2").interactable);
	}

	[Fact]
	public void TheDestructionPercentIsRounded ()
	{
		Load ("Action");
		StatsTracker.instance.totalRoids = 3;
		StatsTracker.instance.roidsDestroyed = 2;
		GameObject gameOver = Host.Find ("GameOver");
		gameOver.SetActive (true);
		gameOver.GetComponent<GameOverPanel> ().UpdatePanel ();
		// Two of three rocks is 66.67%, which is shown rounded up to 67.
		Assert.Equal ("Total Destruction:\n67%", TextOf ("GameOver Destruction"));
		Assert.Equal (67, StatsTracker.instance.DestroyedPercent ());
	}
}
