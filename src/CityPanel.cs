/*
 * Shows one city's power, repair, population and turret blocks in the maintenance screen and lets
 * the player pay to repair or rebuild them. UpdatePanel refreshes status text, animator health and
 * button state from the CityController. Each button becomes interactable only when StatsTracker
 * funds cover its cost and a working repair center allows the work. A repair costs (100 - health)
 * times the current day, and a rebuild costs rebuildBaseCost times the day. The Repair handlers
 * pay, repair and then have MaintenancePanel refresh every city.
 */
using UnityEngine;
using UnityEngine.UI;

public class CityPanel : MonoBehaviour
{
	public MaintenancePanel maintenancePanel;

	public CityController cityController;
	public Text cityNameText;

	public Animator powerAnimator;
	public Animator repairAnimator;
	public Animator popAnimator;
	public Animator turretAnimator;

	public Text powerStatusText;
	public Button powerFixButton;
	public Text powerFixButtonText;

	public Text repairStatusText;
	public Button repairFixButton;
	public Text repairFixButtonText;

	public Text popStatusText;
	public Button popFixButton;
	public Text popFixButtonText;

	public Text turretStatusText;
	public Button turretFixButton;
	public Text turretFixButtonText;

	public GameObject destroyedPanel;

	/// <summary>
	/// True while this city's own repair center has health above zero. Power, population and turret
	/// work is offered only when it is set.
	/// </summary>
	bool localRepairExists;
	
	void Start ()
	{
		cityNameText.text = cityController.cityName;

		// Cleared before the first UpdatePanel; UpdateRepair sets it again from the repair
		// center's health.
		localRepairExists = false;

		UpdatePanel ();
	}

	void Update ()
	{

	}

	public void UpdatePanel ()
	{
		// UpdateRepair runs first because it sets localRepairExists, which the other three methods
		// read in the same pass.
		if (cityController.cityExists) {
			UpdateRepair ();
			UpdatePower ();
			UpdatePop ();
			UpdateTurret ();
		} else {
			CityDestroyed ();
		}
	}

	/// <summary>
	/// Only sets the flags true; MaintenancePanel.UpdatePanel1 clears anyRepairExists first.
	/// anyRepairExists lets a destroyed repair center be rebuilt from another city's center.
	/// </summary>
	public void CheckRepairCenter ()
	{
		if (cityController.repairCenter.health > 0) {
			maintenancePanel.anyRepairExists = true;
			localRepairExists = true;
		}
	}

	/// <summary>
	/// A destroyed city disables all four buttons. The turret still reports its real health, while
	/// the other blocks show 0.
	/// </summary>
	void CityDestroyed ()
	{
		destroyedPanel.SetActive (true);
		powerStatusText.text = "Power Center";
		repairStatusText.text = "Repair Center";
		popStatusText.text = "Population Center";
		turretStatusText.text = "Turret: " + cityController.fireControl.health + "%";

		powerFixButton.interactable = false;
		repairFixButton.interactable = false;

		popFixButton.interactable = false;
		turretFixButton.interactable = false;

		powerFixButtonText.text = "City Destroyed!";
		popFixButtonText.text = "City Destroyed!";
		turretFixButtonText.text = "City Destroyed!";
		repairFixButtonText.text = "City Destroyed!";

		powerAnimator.SetInteger ("health", 0);
		repairAnimator.SetInteger ("health", 0);
		popAnimator.SetInteger ("health", 0);
		turretAnimator.SetInteger ("health", cityController.fireControl.health);
	}


	void UpdatePower ()
	{
		// Health falls into three cases: exactly 100 needs nothing, above 0 can be repaired, and 0
		// or below needs a rebuild.
		if (cityController.powerCenter.health == 100) {
			powerStatusText.text = "Power Center: 100%";
			powerAnimator.SetInteger ("health", cityController.powerCenter.health);

			powerFixButton.interactable = false;
			powerFixButtonText.text = "No Damage";

		} else if (cityController.powerCenter.health > 0) {
			powerStatusText.text = "Power Center: " + cityController.powerCenter.health + "%";
			powerAnimator.SetInteger ("health", cityController.powerCenter.health);
			// The repair price grows with damage and with the day: health 60 on day 3 costs (100 -
			// 60) * 3 = 120.
			int cost = (100 - cityController.powerCenter.health) * LevelController.instance.currentDay;

			if (localRepairExists) {
				powerFixButtonText.text = "Repair: $" + cost;

				if (StatsTracker.instance.levelScore >= cost) {
					powerFixButton.interactable = true;
				} else {
					powerFixButton.interactable = false;
				}

			} else {
				powerFixButtonText.text = "Can't Repair";
				powerFixButton.interactable = false;
			}
		} else {
			powerStatusText.text = "Power Center: 0%";
			powerAnimator.SetInteger ("health", cityController.powerCenter.health);
			// The rebuild price ignores damage and only scales the base cost by the day.
			int cost = GameController.instance.rebuildBaseCost * LevelController.instance.currentDay;

			if (localRepairExists) {
				powerFixButtonText.text = "Rebuild: $" + cost;

				if (StatsTracker.instance.levelScore >= cost) {
					powerFixButton.interactable = true;
				} else {
					powerFixButton.interactable = false;
				}
		
			} else {
				powerFixButtonText.text = "Can't Rebuild";
				powerFixButton.interactable = false;
			}
		}
	}

	/// <summary>
	/// The repair center is the one block whose repair does not depend on localRepairExists. Any
	/// health above zero lets it be repaired.
	/// </summary>
	void UpdateRepair ()
	{
		if (cityController.repairCenter.health == 100) {
			localRepairExists = true;
			repairStatusText.text = "Repair Center: 100%";
			repairAnimator.SetInteger ("health", cityController.repairCenter.health);

			repairFixButtonText.text = "No Damage";
			repairFixButton.interactable = false;
		} else if (cityController.repairCenter.health > 0) {
			localRepairExists = true;
			repairStatusText.text = "Repair Center: " + cityController.repairCenter.health + "%";
			repairAnimator.SetInteger ("health", cityController.repairCenter.health);
			int cost = (100 - cityController.repairCenter.health) * LevelController.instance.currentDay;

			repairFixButtonText.text = "Repair: $" + cost;

			if (StatsTracker.instance.levelScore >= cost) {
				repairFixButton.interactable = true;
			} else {
				repairFixButton.interactable = false;
			}

		} else {
			localRepairExists = false;
			repairStatusText.text = "Repair Center: 0%";
			repairAnimator.SetInteger ("health", cityController.repairCenter.health);
			int cost = GameController.instance.rebuildBaseCost * LevelController.instance.currentDay;

			// Uses the shared flag instead of localRepairExists, which is always false in this
			// branch.
			if (maintenancePanel.anyRepairExists) {
				repairFixButtonText.text = "Rebuild: $" + cost;

				if (StatsTracker.instance.levelScore >= cost) {
					repairFixButton.interactable = true;
				} else {
					repairFixButton.interactable = false;
				}
			} else {
				repairFixButtonText.text = "Can't Rebuild";
				repairFixButton.interactable = false;
			}
		}
	}

	void UpdatePop ()
	{
		if (cityController.popCenter.health == 100) {
			
			popStatusText.text = "Population Center: 100%";
			popAnimator.SetInteger ("health", cityController.popCenter.health);

			popFixButtonText.text = "No Damage";
			popFixButton.interactable = false;
			
		} else if (cityController.popCenter.health > 0) {
			
			popStatusText.text = "Population Center: " + cityController.popCenter.health + "%";
			popAnimator.SetInteger ("health", cityController.popCenter.health);
			int cost = (100 - cityController.popCenter.health) * LevelController.instance.currentDay;

			if (localRepairExists) {
				popFixButtonText.text = "Repair: $" + cost;

				if (StatsTracker.instance.levelScore >= cost) {
					popFixButton.interactable = true;
				} else {
					popFixButton.interactable = false;
				}
				
			} else {
				popFixButtonText.text = "Can't Repair";
				popFixButton.interactable = false;
			}

		} else {
			popStatusText.text = "Population Center: 0%";
			popAnimator.SetInteger ("health", cityController.popCenter.health);
			int cost = GameController.instance.rebuildBaseCost * LevelController.instance.currentDay;

			if (localRepairExists) {
				popFixButtonText.text = "Rebuild: $" + cost;

				if (StatsTracker.instance.levelScore >= cost) {
					popFixButton.interactable = true;
				} else {
					popFixButton.interactable = false;
				}
				
			} else {
				popFixButtonText.text = "Can't Rebuild";
				popFixButton.interactable = false;
			}
		}
	}

	/// <summary>
	/// Follows the same pattern as UpdatePower, applied to the turret's fire control.
	/// </summary>
	void UpdateTurret ()
	{
		if (cityController.fireControl.health == 100) {
			
			turretStatusText.text = "Turret: 100%";
			turretAnimator.SetInteger ("health", cityController.fireControl.health);

			turretFixButtonText.text = "No Damage";
			turretFixButton.interactable = false;
			
		} else if (cityController.fireControl.health > 0) {
			
			turretStatusText.text = "Turret: " + cityController.fireControl.health + "%";
			turretAnimator.SetInteger ("health", cityController.fireControl.health);
			int cost = (100 - cityController.fireControl.health) * LevelController.instance.currentDay;

			if (localRepairExists) {
				turretFixButtonText.text = "Repair: $" + cost;
				
				if (StatsTracker.instance.levelScore >= cost) {
					turretFixButton.interactable = true;
				} else {
					turretFixButton.interactable = false;
				}
				
			} else {
				turretFixButtonText.text = "Can't Repair";
				turretFixButton.interactable = false;
			}

		} else {
			turretStatusText.text = "Turret: 0%";
			turretAnimator.SetInteger ("health", cityController.fireControl.health);
			
			int cost = GameController.instance.rebuildBaseCost * LevelController.instance.currentDay;
			
			if (localRepairExists) {
				turretFixButtonText.text = "Rebuild: $" + cost;
				
				if (StatsTracker.instance.levelScore >= cost) {
					turretFixButton.interactable = true;
				} else {
					turretFixButton.interactable = false;
				}
				
			} else {
				turretFixButtonText.text = "Can't Rebuild";
				turretFixButton.interactable = false;
			}
		}
	}


	public void RepairPower ()
	{
		RepairCity (cityController.powerCenter);
	}

	public void RepairRepair ()
	{
		RepairCity (cityController.repairCenter);
	}

	public void RepairPop ()
	{
		RepairCity (cityController.popCenter);
	}

	public void RepairTurret ()
	{
		RepairCity (cityController.fireControl);
	}

	/// <summary>
	/// Accepts any PlayerHealth block, so all four button handlers share this one path.
	/// </summary>
	void RepairCity (PlayerHealth cityBlock)
	{
		int cost;
		// Cost is chosen from health as it stands before RepairBlock runs. A block at 0 or below
		// is charged the rebuild price.
		if (cityBlock.health <= 0) {
			cost = GameController.instance.rebuildBaseCost * LevelController.instance.currentDay;
		} else {
			// This formula must match the Update methods so the amount charged equals the price
			// shown on the button.
			cost = (100 - cityBlock.health) * LevelController.instance.currentDay;
		}
		cityBlock.RepairBlock ();
		
		// SpendFunds does no check of its own. It relies on the button having been enabled only
		// when funds covered this cost.
		ActionController.instance.SpendFunds (cost);
		
		// Every city's buttons are refreshed against the remaining funds.
		maintenancePanel.UpdatePanel1 ();
	}

}
