using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade shop on the maintenance panel's second page. Types 0 to 7 are reticle speed, power
/// recharge, cannon, laser and flak speed, then cannon, laser and flak fire rate; the buttons and
/// their texts are listed in that order.
/// </summary>
public class Upgrades : MonoBehaviour
{
	public MaintenancePanel maintenancePanel;

	public Button[] upgradeButtons;
	public Text[] upgradeButtonTexts;

	public void UpdatePanel ()
	{
		// Each button is enabled only while the funds cover its price.
		for (int type = 0; type < upgradeButtons.Length; type++) {
			upgradeButtonTexts [type].text = "$" + Price (type);
			upgradeButtons [type].interactable = StatsTracker.instance.levelScore >= Price (type);
		}
	}

	/// <summary>
	/// Speeds grow by 1.25x; the recharge time and the fire rates, which are seconds between
	/// shots, shrink by 0.8x.
	/// </summary>
	public void BuyUpgrade (int type)
	{
		GameController game = GameController.instance;
		int price = Price (type);

		if (type == 0) {
			game.reticleSpeed *= 1.25f;
		} else if (type == 1) {
			game.powerRechargeRate *= 0.8f;
		} else if (type == 2) {
			game.projectileSpeedCannon *= 1.25f;
		} else if (type == 3) {
			game.projectileSpeedLaser *= 1.25f;
		} else if (type == 4) {
			game.projectileSpeedFlak *= 1.25f;
		} else if (type == 5) {
			game.fireRateCannon *= 0.8f;
		} else if (type == 6) {
			game.fireRateLaser *= 0.8f;
		} else if (type == 7) {
			game.fireRateFlak *= 0.8f;
		}

		ActionController.instance.SpendFunds (price);
		maintenancePanel.UpdatePanel2 ();
	}

	int Price (int type)
	{
		GameController game = GameController.instance;
		int[] prices = {
			game.reticleUpgradeCost, game.powerUpgradeCost,
			game.cannonSpeedUpgradeCost, game.laserSpeedUpgradeCost, game.flakSpeedUpgradeCost,
			game.cannonRateUpgradeCost, game.laserRateUpgradeCost, game.flakRateUpgradeCost
		};
		return prices [type];
	}
}
