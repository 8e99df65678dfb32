using UnityEngine;

public class GameController : MonoBehaviour
{
	public static GameController instance = null;
	
	bool statsSent;
	KongregateAPI kong;
	
	//score parameters
	public int taxRate = 100;
	
	//speed variables for player controls
	public float reticleSpeed = 0.03f;
	public float powerRechargeRate = 0.7f;
	
	//level variables for gun speed etc
	public float projectileSpeedCannon = 5f;
	public float projectileSpeedLaser = 6f;
	public float projectileSpeedFlak = 4f;
	
	public float fireRateCannon = 0.3f;
	public float fireRateLaser = 0.4f;
	public float fireRateFlak = 0.5f;
	
	public int powerUsageCannon = 1;
	public int powerUsageLaser = 2;
	public int powerUsageFlak = 2;
	
	public int cannonCost = 160;
	public int laserCost = 800;
	public int flakCost = 800;
	
	public int reticleUpgradeCost = 1000;
	public int powerUpgradeCost = 2000;
	public int cannonSpeedUpgradeCost = 500;
	public int laserSpeedUpgradeCost = 2500;
	public int flakSpeedUpgradeCost = 2500;
	public int cannonRateUpgradeCost = 1000;
	public int laserRateUpgradeCost = 5000;
	public int flakRateUpgradeCost = 5000;
	
	public int rebuildBaseCost = 400;

	void Awake ()
	{
		if (instance == null)

			instance = this;

		else if (instance != this)

			Destroy(gameObject);

		// Runs even on a duplicate that was just marked for destruction; Destroy takes effect at
		// the end of the frame.
		DontDestroyOnLoad(gameObject);
		
		kong = GetComponent<KongregateAPI>();

	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (LevelController.instance)
		{
			// The statsSent flag makes the submission happen once per game; this object survives
			// scene loads, so the flag resets once a new game has cities again.
			if (LevelController.instance.citiesLeft == 0 && statsSent == false)
			{
				statsSent = true;
				SendStats ();
			}
			else if (LevelController.instance.citiesLeft > 0)
			{
				statsSent = false;
			}
		}
	}
	
	void SendStats()
	{
		// The percent is computed by StatsTracker here, separately from the panel's own
		// calculation.
		int percent = StatsTracker.instance.DestroyedPercent();
		
		kong.Submit("Max Funds", StatsTracker.instance.maxFunds);
		kong.Submit("Total Score", StatsTracker.instance.totalScore);
		kong.Submit("Final Day", LevelController.instance.currentDay);
		kong.Submit("Meteors", StatsTracker.instance.totalRoids);
		kong.Submit("Screamerbombs", StatsTracker.instance.totalScreamers);
		// Both alien ship kinds are submitted under a single stat.
		kong.Submit("Aliens", StatsTracker.instance.totalShooters + StatsTracker.instance.totalScanners);
		kong.Submit("% Destruction", percent);
		kong.Submit("Total Damage Taken", StatsTracker.instance.totalDamage);
	}
}
