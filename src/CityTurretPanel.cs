/*
 * Per-city panel for buying a different turret type. UpdatePanel prices the cannon, laser and flak
 * turrets for the current day and enables only those the funds cover. It then disables and
 * triggers the animation for the type already fitted, found from the projectile's tag.
 * ChangeTurret swaps the turret, charges the price and asks MaintenancePanel to refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class CityTurretPanel : MonoBehaviour
{
	public MaintenancePanel maintenancePanel;

	public CityController cityController;

	public Text cityName;

	public Button cannonButton;
	public Text cannonButtonText;

	public Button laserButton;
	public Text laserButtonText;

	public Button flakButton;
	public Text flakButtonText;


	public Animator animator;

	public GameObject destroyedPanel;

	// Use this for initialization
	void Start ()
	{
		UpdatePanel ();
		cityName.text = cityController.cityName;
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void UpdatePanel ()
	{
		if (cityController.cityExists) {
			UpdateTurretPanel ();
		} else {
			destroyedPanel.SetActive (true);

			cannonButton.interactable = false;
			laserButton.interactable = false;
			flakButton.interactable = false;
		}
	}

	void UpdateTurretPanel ()
	{
		// The price is the base cost plus a quarter of it per day, rounded. A base of 100 on day 3
		// gives round(75 + 100) = 175.
		int cannonPrice = Mathf.RoundToInt (LevelController.instance.currentDay * 0.25f * GameController.instance.cannonCost + GameController.instance.cannonCost);
		int laserPrice = Mathf.RoundToInt (LevelController.instance.currentDay * 0.25f * GameController.instance.laserCost + GameController.instance.laserCost);
		int flakPrice = Mathf.RoundToInt (LevelController.instance.currentDay * 0.25f * GameController.instance.flakCost + GameController.instance.flakCost);
		
		cannonButtonText.text = "$" + cannonPrice;
		laserButtonText.text = "$" + laserPrice;
		flakButtonText.text = "$" + flakPrice;	
		
		// Buttons start disabled, so each is enabled only by its own funds check below.
		cannonButton.interactable = false;
		laserButton.interactable = false;
		flakButton.interactable = false;
		
		if (StatsTracker.instance.levelScore >= cannonPrice) {
			cannonButton.interactable = true;
		}
		if (StatsTracker.instance.levelScore >= laserPrice) {
			laserButton.interactable = true;
		}
		if (StatsTracker.instance.levelScore >= flakPrice) {
			flakButton.interactable = true;
		}

		// The fitted type is read from the projectile prefab's tag. That tag must be one of the
		// three cases for its button to be disabled; any other tag leaves every affordable button
		// enabled.
		string projectileTag = cityController.fireControl.projectile.tag;

		switch (projectileTag) {
		case "FlakShell":
			animator.SetTrigger ("flak");
			flakButton.interactable = false;
			break;
		
		case "LaserBolt":
			animator.SetTrigger ("laser");
			laserButton.interactable = false;
			break;
		
		case "Bullet":
			animator.SetTrigger ("cannon");
			cannonButton.interactable = false;
			break;
		}
	}

	/// <summary>
	/// Types 0, 1 and 2 are priced as cannon, laser and flak, so ActionController's turrets and
	/// projectiles arrays must use the same order. Any other type leaves the price at 0.
	/// </summary>
	public void ChangeTurret (int type)
	{
		cityController.fireControl.animator.runtimeAnimatorController = ActionController.instance.turrets [type];
		cityController.fireControl.projectile = ActionController.instance.projectiles [type];
		
		//Increase cost
		
		int price = 0;

		if (type == 0) {
			price = Mathf.RoundToInt (LevelController.instance.currentDay * 0.25f * GameController.instance.cannonCost + GameController.instance.cannonCost);
		} else if (type == 1) {
			price = Mathf.RoundToInt (LevelController.instance.currentDay * 0.25f * GameController.instance.laserCost + GameController.instance.laserCost);
		} else if (type == 2) {
			price = Mathf.RoundToInt (LevelController.instance.currentDay * 0.25f * GameController.instance.flakCost + GameController.instance.flakCost);
		}
		
		ActionController.instance.SpendFunds (price);
		maintenancePanel.UpdatePanel2 ();
	}

	public void ChangeToLaser ()
	{

	}

	public void ChangeToFlak ()
	{

	}
}
