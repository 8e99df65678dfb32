/*
 * Power center of a city. The flag it keeps is read by CityController.CheckDome to revive the dome
 * and by CityController's ruin test. Destruction clears the flag once, plays explode and logs the
 * loss; RepairBlock sets the flag again.
 */
using UnityEngine;

public class CityPower : PlayerHealth {

    protected override void Start()
    {
        base.Start();
        cityController.existingPowerCenter = true;
    }
    public override void UpdateHealth()
    {
        base.UpdateHealth();
        if (health <= 0 && cityController.existingPowerCenter)
        {
            cityController.existingPowerCenter = false;
            animator.SetTrigger("explode");
            cityController.ConsoleDestroyMessage("power");

        }
    }

    /// <summary>
    /// Restores existingPowerCenter, also when called through PlayerHealth.
    /// </summary>
    public override void RepairBlock()
    {
        base.RepairBlock();
        cityController.existingPowerCenter = true;
    }

}
