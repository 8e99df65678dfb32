// The host's part: builds the scenes "Menu" and "Action" from the game's classes, as the engine's
// scene and prefab files would, and registers them with the engine stand-in.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	static readonly RuntimeAnimatorController explosion = new RuntimeAnimatorController ().Clip ("explode", 0.5f, "explosion_finished");

	public static void Register ()
	{
		Host.RegisterScene ("Menu", BuildMenu);
		Host.RegisterScene ("Action", BuildAction);
	}

	static void BuildMenu ()
	{
		GameControllerObject ();
		MainMenu mainMenu = Make ("Menu").AddComponent<MainMenu> ();
		GameObject menuLaser = Make ("MenuAlienLaser", null, 0, 0, "AlienLaser");
		menuLaser.AddComponent<MenuAlienLaser> ();
		mainMenu.shooter = Shooter (Prefab (menuLaser));
		MakeButton ("Start Game", null, mainMenu.StartGame);
	}

	static void BuildAction ()
	{
		GameControllerObject ();
		Make ("StatsTracker").AddComponent<StatsTracker> ();
		GameObject console = Make ("Console");
		console.AddComponent<GameConsole> ().consoleText = console.AddComponent<Text> ();
		GameObject music = Make ("Music");
		MusicController musicController = music.AddComponent<MusicController> ();
		music.AddComponent<Animator> ().runtimeAnimatorController = new RuntimeAnimatorController ()
			.Clip ("bg1", 90, "song_over").Clip ("bg2", 90, "song_over").Clip ("bg3", 90, "song_over")
			.Clip ("bg4", 90, "song_over").Clip ("bg5", 90, "song_over");

		GameObject level = Make ("Level");
		LevelController levelController = level.AddComponent<LevelController> ();
		ActionController actionController = level.AddComponent<ActionController> ();
		actionController.musicController = musicController;
		levelController.daytimeBackground = Make ("Background").AddComponent<Animator> ();

		// Prefabs
		GameObject flak = Make ("Flak", null, 0, 0, "Flak");
		flak.AddComponent<DestroyOnFinish> ();
		flak.AddComponent<Animator> ().runtimeAnimatorController = new RuntimeAnimatorController ().Clip ("Entry", 0.5f, "finished");
		flak.AddComponent<CircleCollider2D> ().radius = 0.8f;
		GameObject gunsmoke = Make ("Gunsmoke");
		gunsmoke.AddComponent<DestroyOnFinish> ();
		gunsmoke.AddComponent<Animator> ().runtimeAnimatorController = new RuntimeAnimatorController ().Clip ("Entry", 0.3f, "finished");
		Prefab (gunsmoke);
		GameObject bullet = Make ("Bullet", null, 0, 0, "Bullet");
		bullet.AddComponent<CircleCollider2D> ().radius = 0.1f;
		GameObject laser = Make ("Laser", null, 0, 0, "LaserBolt");
		Box (laser, 0.1f, 0.4f);
		GameObject flakShell = Make ("FlakShell", null, 0, 0, "FlakShell");
		flakShell.AddComponent<FlakShell> ().flak = Prefab (flak);
		flakShell.AddComponent<CircleCollider2D> ().radius = 0.1f;
		actionController.projectiles = new GameObject[] { Prefab (bullet), Prefab (laser), Prefab (flakShell) };
		actionController.turrets = new AnimatorOverrideController[] {
			new AnimatorOverrideController { name = "Cannon" },
			new AnimatorOverrideController { name = "Laser" },
			new AnimatorOverrideController { name = "Flak" }
		};

		levelController.roid = Rock (new GameObject ("Roid").AddComponent<SimpleRoid> (), 10, 0.3f);
		BigRoid bigRoid = new GameObject ("BigRoid").AddComponent<BigRoid> ();
		bigRoid.smallRoid = levelController.roid;
		levelController.bigRoid = Rock (bigRoid, 20, 0.5f);

		GameObject screamer = Make ("Screamer", null, 0, 0, "Screamer");
		Screamer screamerBomb = screamer.AddComponent<Screamer> ();
		screamerBomb.scoreValue = 30;
		screamerBomb.boomSounds = Sounds ();
		Exploding (screamer);
		screamer.AddComponent<CircleCollider2D> ().radius = 0.3f;
		screamer.AddComponent<EdgeCollider2D> ();
		levelController.screamer = Prefab (screamer);

		GameObject bolt = Make ("AlienLaserBolt", null, 0, 0, "AlienLaser");
		bolt.AddComponent<AlienLaserBolt> ();
		Box (bolt, 0.1f, 0.3f);
		levelController.shooter = Shooter (Prefab (bolt));

		GameObject scanner = Make ("Scanner", null, 0, 0, "Alien");
		AlienScanner alienScanner = scanner.AddComponent<AlienScanner> ();
		alienScanner.boomSounds = Sounds ();
		alienScanner.beam = Make ("Beam", Make ("Body", scanner), 0, 0, "Beam");
		Box (alienScanner.beam, 0.4f, 1).offset = new Vector2 (0, -0.5f);
		alienScanner.beam.SetActive (false);
		Exploding (scanner);
		scanner.AddComponent<BoxCollider2D> ();
		scanner.AddComponent<CircleCollider2D> ();
		levelController.scanner = Prefab (scanner);

		// The playing field
		GameObject reticle = Make ("Reticle", null, 0, 1);
		reticle.AddComponent<ReticleController> ();
		Box (Make ("Ground", null, 0, -5, "Ground"), 24, 1);
		Box (Make ("Top", null, 0, 11), 30, 2).gameObject.AddComponent<DestroyOnTrigger> ();
		Box (Make ("Left", null, -12, 0), 2, 30).gameObject.AddComponent<DestroyOnTrigger> ();
		Box (Make ("Right", null, 12, 0), 2, 30).gameObject.AddComponent<DestroyOnTrigger> ();

		string[] cityNames = { "Aurora", "Borealis", "Cygnus" };
		CityController[] cities = new CityController[3];
		levelController.cityLights = new Animator[3];
		for (int i = 0; i < 3; i++) {
			float x = -5.5f + 5.5f * i;
			GameObject city = Make ("City " + (i + 1), null, x, 0);
			CityController cityController = city.AddComponent<CityController> ();
			cityController.cityName = cityNames [i];
			cityController.cityNameText = MakeText ("City " + (i + 1) + " Name", city);
			levelController.cityLights [i] = Make ("Light", city).AddComponent<Animator> ();
			cityController.citySpotLight = Make ("SpotLight", city);
			cityController.powerController = city.AddComponent<PowerController> ();
			cityController.powerController.cityController = cityController;
			cityController.powerController.powerText = MakeText ("City " + (i + 1) + " Power", city);
			cityController.repairCenter = Block<CityRepair> ("Repair", cityController, x - 0.8f, -4.1f, 0.6f, 0.6f, "City");
			cityController.powerCenter = Block<CityPower> ("Power", cityController, x, -4.1f, 0.6f, 0.6f, "City");
			cityController.popCenter = Block<CityPopulation> ("Pop", cityController, x + 0.8f, -4.1f, 0.6f, 0.6f, "City");
			cityController.cityDome = Block<CityDome> ("Dome", cityController, x, -4, 2.6f, 1.6f, "City");
			FireControl turret = Block<FireControl> ("Turret", cityController, x + 1.8f, -4.1f, 0.6f, 0.6f, "Turret");
			turret.turretBall = Make ("Ball", turret.gameObject, x + 1.8f, -4.1f);
			turret.turretBall.AddComponent<Rigidbody2D> ();
			turret.cannonMuzzle = Make ("Muzzle", turret.turretBall, x + 1.8f, -3.7f);
			turret.reticle = reticle;
			turret.projectile = actionController.projectiles [0];
			turret.gunsmoke = gunsmoke;
			cityController.fireControl = turret;
			cities [i] = cityController;
		}
		actionController.cityControllers = cities;

		// The screen
		GameObject ui = Make ("UI");
		actionController.scoreText = MakeText ("Funds", ui);
		levelController.levelText = MakeText ("LevelText", ui);
		actionController.muteBtn = MakeButton ("Mute", ui, () => actionController.muteBtn.Mute ()).gameObject.AddComponent<MuteButton> ();
		actionController.unmuteBtn = MakeButton ("UnMute", ui, () => actionController.unmuteBtn.UnMute ()).gameObject.AddComponent<UnMuteButton> ();
		actionController.pauseBtn = MakeButton ("Pause", ui, () => actionController.pauseBtn.Pause ()).gameObject.AddComponent<PauseButton> ();
		actionController.unpauseBtn = MakeButton ("UnPause", ui, () => actionController.unpauseBtn.UnPause ()).gameObject.AddComponent<UnPauseButton> ();
		actionController.muteBtn.unmuteBtn = actionController.unmuteBtn.gameObject;
		actionController.unmuteBtn.muteBtn = actionController.muteBtn.gameObject;
		actionController.pauseBtn.unpauseBtn = actionController.unpauseBtn.gameObject;
		actionController.unpauseBtn.pauseBtn = actionController.pauseBtn.gameObject;
		actionController.unmuteBtn.gameObject.SetActive (false);
		actionController.unpauseBtn.gameObject.SetActive (false);

		GameObject counters = Make ("KillCounters");
		KillCounters killCounters = counters.AddComponent<KillCounters> ();
		killCounters.meteorText = Counter ("Meteor Counter", counters);
		killCounters.screamerText = Counter ("Screamer Counter", counters);
		killCounters.shooterText = Counter ("Shooter Counter", counters);
		killCounters.scannerText = Counter ("Scanner Counter", counters);
		killCounters.meteorCounter = killCounters.meteorText.gameObject;
		killCounters.screamerCounter = killCounters.screamerText.gameObject;
		killCounters.shooterCounter = killCounters.shooterText.gameObject;
		killCounters.scannerCounter = killCounters.scannerText.gameObject;

		GameObject story = Make ("Story");
		MakeButton ("Continue", story, () => {
			levelController.StartAction ();
			story.SetActive (false);
		});
		levelController.storyPanel = story;

		GameObject gameOver = Make ("GameOver");
		GameOverPanel gameOverPanel = gameOver.AddComponent<GameOverPanel> ();
		gameOverPanel.dayText = MakeText ("GameOver Day", gameOver);
		gameOverPanel.roidText = MakeText ("GameOver Rocks", gameOver);
		gameOverPanel.aliensText = MakeText ("GameOver Aliens", gameOver);
		gameOverPanel.destroyedText = MakeText ("GameOver Destruction", gameOver);
		gameOverPanel.damageText = MakeText ("GameOver Damage", gameOver);
		RestartGameButton restart = null;
		restart = MakeButton ("Restart", gameOver, () => restart.RestartGame ()).gameObject.AddComponent<RestartGameButton> ();
		gameOver.SetActive (false);
		levelController.gameOverPanel = gameOver;

		GameObject maintenance = Make ("Maintenance");
		MaintenancePanel maintenancePanel = maintenance.AddComponent<MaintenancePanel> ();
		maintenancePanel.uiPanel = ui;
		maintenancePanel.dayText = MakeText ("Maintenance Day", maintenance);
		maintenancePanel.fundsText = MakeText ("Maintenance Funds", maintenance);
		maintenancePanel.dayText2 = MakeText ("Maintenance Day 2", maintenance);
		maintenancePanel.fundsText2 = MakeText ("Maintenance Funds 2", maintenance);
		maintenancePanel.cityPanels = new CityPanel[3];
		maintenancePanel.cityTurretPanels = new CityTurretPanel[3];
		for (int i = 0; i < 3; i++) {
			string n = " " + (i + 1);
			CityPanel cityPanel = Make ("City Panel" + n, maintenance).AddComponent<CityPanel> ();
			GameObject panel = cityPanel.gameObject;
			cityPanel.maintenancePanel = maintenancePanel;
			cityPanel.cityController = cities [i];
			cityPanel.cityNameText = MakeText ("City Panel Name" + n, panel);
			cityPanel.powerStatusText = MakeText ("Power Status" + n, panel);
			cityPanel.repairStatusText = MakeText ("Repair Status" + n, panel);
			cityPanel.popStatusText = MakeText ("Pop Status" + n, panel);
			cityPanel.turretStatusText = MakeText ("Turret Status" + n, panel);
			cityPanel.powerAnimator = cityPanel.powerStatusText.gameObject.AddComponent<Animator> ();
			cityPanel.repairAnimator = cityPanel.repairStatusText.gameObject.AddComponent<Animator> ();
			cityPanel.popAnimator = cityPanel.popStatusText.gameObject.AddComponent<Animator> ();
			cityPanel.turretAnimator = cityPanel.turretStatusText.gameObject.AddComponent<Animator> ();
			cityPanel.powerFixButton = MakeButton ("Repair Power" + n, panel, cityPanel.RepairPower);
			cityPanel.repairFixButton = MakeButton ("Repair Repair" + n, panel, cityPanel.RepairRepair);
			cityPanel.popFixButton = MakeButton ("Repair Pop" + n, panel, cityPanel.RepairPop);
			cityPanel.turretFixButton = MakeButton ("Repair Turret" + n, panel, cityPanel.RepairTurret);
			cityPanel.powerFixButtonText = cityPanel.powerFixButton.gameObject.AddComponent<Text> ();
			cityPanel.repairFixButtonText = cityPanel.repairFixButton.gameObject.AddComponent<Text> ();
			cityPanel.popFixButtonText = cityPanel.popFixButton.gameObject.AddComponent<Text> ();
			cityPanel.turretFixButtonText = cityPanel.turretFixButton.gameObject.AddComponent<Text> ();
			cityPanel.destroyedPanel = Make ("City Panel Destroyed" + n, panel);
			cityPanel.destroyedPanel.SetActive (false);
			maintenancePanel.cityPanels [i] = cityPanel;

			CityTurretPanel turretPanel = Make ("Turret Panel" + n, maintenance).AddComponent<CityTurretPanel> ();
			panel = turretPanel.gameObject;
			turretPanel.maintenancePanel = maintenancePanel;
			turretPanel.cityController = cities [i];
			turretPanel.cityName = MakeText ("Turret Panel Name" + n, panel);
			turretPanel.animator = panel.AddComponent<Animator> ();
			turretPanel.cannonButton = MakeButton ("Cannon" + n, panel, () => turretPanel.ChangeTurret (0));
			turretPanel.laserButton = MakeButton ("Laser" + n, panel, () => turretPanel.ChangeTurret (1));
			turretPanel.flakButton = MakeButton ("Flak" + n, panel, () => turretPanel.ChangeTurret (2));
			turretPanel.cannonButtonText = turretPanel.cannonButton.gameObject.AddComponent<Text> ();
			turretPanel.laserButtonText = turretPanel.laserButton.gameObject.AddComponent<Text> ();
			turretPanel.flakButtonText = turretPanel.flakButton.gameObject.AddComponent<Text> ();
			turretPanel.destroyedPanel = Make ("Turret Panel Destroyed" + n, panel);
			turretPanel.destroyedPanel.SetActive (false);
			maintenancePanel.cityTurretPanels [i] = turretPanel;
		}
		Upgrades upgrades = Make ("Upgrades", maintenance).AddComponent<Upgrades> ();
		upgrades.maintenancePanel = maintenancePanel;
		string[] upgradeNames = { "Reticle", "Power", "Cannon Speed", "Laser Speed", "Flak Speed", "Cannon Rate", "Laser Rate", "Flak Rate" };
		upgrades.upgradeButtons = new Button[8];
		upgrades.upgradeButtonTexts = new Text[8];
		for (int i = 0; i < 8; i++) {
			int type = i;
			upgrades.upgradeButtons [i] = MakeButton ("Upgrade " + upgradeNames [i], upgrades.gameObject, () => upgrades.BuyUpgrade (type));
			upgrades.upgradeButtonTexts [i] = upgrades.upgradeButtons [i].gameObject.AddComponent<Text> ();
		}
		maintenancePanel.upgrades = upgrades;
		MakeButton ("Start Next Day", maintenance, () => {
			maintenancePanel.CloseMaintPanel ();
			levelController.StartDay ();
		});
		maintenance.SetActive (false);
		actionController.maintenancePanel = maintenance;
	}

	static void GameControllerObject ()
	{
		GameObject gameController = Make ("GameController");
		gameController.AddComponent<GameController> ();
		gameController.AddComponent<KongregateAPI> ();
	}

	static GameObject Shooter (GameObject bolt)
	{
		GameObject shooter = Make ("Shooter", null, 0, 0, "Alien");
		AlienShooter alienShooter = shooter.AddComponent<AlienShooter> ();
		alienShooter.gunLoc = Make ("Gun", shooter, 0, -0.5f);
		alienShooter.alienLaserBolt = bolt;
		alienShooter.boomSounds = Sounds ();
		Exploding (shooter);
		Box (shooter, 1.2f, 0.4f);
		shooter.AddComponent<CircleCollider2D> ().radius = 0.3f;
		return Prefab (shooter);
	}

	static GameObject Rock (SimpleRoid rock, int scoreValue, float radius)
	{
		GameObject go = rock.gameObject;
		go.tag = "Roid";
		rock.scoreValue = scoreValue;
		rock.boomSounds = Sounds ();
		go.AddComponent<FallingMotion> ();
		Exploding (go);
		go.AddComponent<CircleCollider2D> ().radius = radius;
		return Prefab (go);
	}

	static T Block<T> (string name, CityController city, float x, float y, float width, float height, string tag) where T : PlayerHealth, new ()
	{
		GameObject go = Make (name, city.gameObject, x, y, tag);
		Box (go, width, height);
		go.AddComponent<Animator> ();
		T block = go.AddComponent<T> ();
		block.cityController = city;
		return block;
	}

	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject (name);
		go.tag = tag;
		if (parent != null) {
			go.transform.SetParent (parent.transform);
		}
		go.transform.position = new Vector3 (x, y, 0);
		return go;
	}

	// Every prefab has a Rigidbody2D, so that it triggers.
	static GameObject Prefab (GameObject go)
	{
		go.AddComponent<Rigidbody2D> ();
		Host.MakePrefab (go);
		return go;
	}

	static BoxCollider2D Box (GameObject go, float width, float height)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (width, height);
		return box;
	}

	static void Exploding (GameObject go)
	{
		go.AddComponent<Animator> ().runtimeAnimatorController = explosion;
		go.AddComponent<AudioSource> ();
	}

	static AudioClip[] Sounds ()
	{
		return new AudioClip[] { new AudioClip () };
	}

	static Text MakeText (string name, GameObject parent)
	{
		return Make (name, parent).AddComponent<Text> ();
	}

	static Text Counter (string name, GameObject parent)
	{
		Text text = MakeText (name, parent);
		text.gameObject.SetActive (false);
		return text;
	}

	static Button MakeButton (string name, GameObject parent, Action onClick)
	{
		Button button = Make (name, parent).AddComponent<Button> ();
		button.onClick.AddListener (onClick);
		return button;
	}
}
