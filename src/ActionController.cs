/*
 * Singleton hub that reads the keyboard each frame and drives the three CityController entries. It
 * owns every change that passes through it to the StatsTracker funds and score. Q, W and E fire
 * cities 0, 1 and 2. M and P toggle mute and pause through the button components. Other scripts
 * call it through instance to score, spend funds, swap turrets and start a day.
 */
using UnityEngine;
using UnityEngine.UI;
public class ActionController : MonoBehaviour
{

	public static ActionController instance = null;

	/// <summary>
	/// The fire, repair and cannon-change methods index 0 to 2, so this needs at least three
	/// entries.
	/// </summary>
	public CityController[] cityControllers;

	/// <summary>
	/// Parallel to projectiles: one type index picks both a turret animator and its projectile.
	/// </summary>
	public AnimatorOverrideController[] turrets;
	public GameObject[] projectiles;

	public Text scoreText;
	public GameObject maintenancePanel;

	public MusicController musicController;

	public MuteButton muteBtn;
	public UnMuteButton unmuteBtn;

	public PauseButton pauseBtn;
	public UnPauseButton unpauseBtn;

	public bool paused = false;
	public bool muted = false;

	/// <summary>
	/// The M and P keys share this one cooldown, so a press of either blocks both until it expires.
	/// </summary>
	private float nextPress = 0;


	void Awake ()
	{
		//if the singleton hasn't been initialized yet
		if (instance == null) {
			
			instance = this;//Set singleton to this controller
	
		} else if (instance != this) {//If instance already exists and it's not this:
			
			Destroy (gameObject);//Then destroy this. This enforces singleton pattern
	
		}
	}

	void Start ()
	{
	
	}

	void Update ()
	{
		if (Input.GetKey (KeyCode.E)) {
			
			FireThree ();
		}
		if (Input.GetKey (KeyCode.W)) {
			
			FireTwo ();
		}
		if (Input.GetKey (KeyCode.Q)) {
		
			FireOne ();
		}

		// Real time keeps counting while Time.timeScale is 0, so the cooldown still expires during
		// a pause.
		if (Input.GetKey (KeyCode.M) && Time.realtimeSinceStartup >= nextPress) {
			if (!muted) {
				muteBtn.Mute ();
			} else {
				unmuteBtn.UnMute ();
			}
			
			nextPress = Time.realtimeSinceStartup + 0.2f;
		}

		if (Input.GetKey (KeyCode.P) && Time.realtimeSinceStartup >= nextPress) {
			if (!paused) {
				pauseBtn.Pause ();
			} else {
				unpauseBtn.UnPause ();
			}
			
			nextPress = Time.realtimeSinceStartup + 0.5f;
		}

		scoreText.text = "Funds: $" + StatsTracker.instance.levelScore;

		// Keeps maxFunds at the highest funds value seen in any frame.
		if (StatsTracker.instance.levelScore > StatsTracker.instance.maxFunds) {
			StatsTracker.instance.maxFunds = StatsTracker.instance.levelScore;
		}
	}

	public void FireOne ()
	{
		cityControllers [0].Fire ();
	}

	public void FireTwo ()
	{
		cityControllers [1].Fire ();
	}

	public void FireThree ()
	{
		cityControllers [2].Fire ();
	}

	public void WaveRepairCycle ()
	{
		cityControllers [0].WaveRepairCycle ();
		cityControllers [1].WaveRepairCycle ();
		cityControllers [2].WaveRepairCycle ();
	}

	public void PayTaxes ()
	{
		int income = 0;
		// Each city with a standing population center adds one taxRate. With a rate of 50 and two
		// such cities, income is 100.
		foreach (CityController city in cityControllers) {
			if (city.existingPopCenter) {
				income += GameController.instance.taxRate;
			}
		}
		GainFunds (income);
		GameConsole.instance.AddMessage ("Wave " + LevelController.instance.currentWave + ": City tax income: $" + income + "\n");

	}

	public void ChangeCannon0 (int type)
	{
		CannonChanger (cityControllers [0].fireControl, type);

	}

	public void ChangeCannon1 (int type)
	{
		CannonChanger (cityControllers [1].fireControl, type);
	}

	public void ChangeCannon2 (int type)
	{
		CannonChanger (cityControllers [2].fireControl, type);
	}

	private void CannonChanger (FireControl fireControl, int type)
	{
		// type must be a valid index into both turrets and projectiles.
		fireControl.animator.runtimeAnimatorController = turrets [type];
		fireControl.projectile = projectiles [type];
	}

	public void StartDay ()
	{
		CheckDomes ();
		musicController.MixTrack ();
	}

	private void CheckDomes ()
	{
		foreach (CityController controller in cityControllers) {
			controller.CheckDome ();
		}
	}

	public void LevelGainScore (int score)
	{
		StatsTracker.instance.levelScore += score;
		StatsTracker.instance.totalScore += score;
	}

	/// <summary>
	/// Only half the score is removed, by integer division, so a score of 25 removes 12. Funds are
	/// floored at zero here: funds 6 and score 20 leave 0. totalScore has no floor.
	/// </summary>
	public void LevelLoseScore (int score)
	{
		StatsTracker.instance.totalScore -= score / 2;
		if (StatsTracker.instance.levelScore >= score / 2) {
			StatsTracker.instance.levelScore -= score / 2;
		} else {
			StatsTracker.instance.levelScore = 0;
		}
	}

	public void SpendFunds (int funds)
	{
		StatsTracker.instance.levelScore -= funds;
	}

	public void GainFunds (int funds)
	{
		StatsTracker.instance.levelScore += funds;
	}
	

}
