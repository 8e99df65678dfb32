/*
 * Repair center of a city. Its flag gates CityController.WaveRepairCycle, so once it falls no wave
 * repairs run. Destruction clears the flag once, plays explode and logs the loss.
 */
using UnityEngine;

public class CityRepair : PlayerHealth {

    protected override void Start()
    {
        base.Start();
        cityController.existingRepairCenter = true;
    }
    public override void UpdateHealth()
    {
        base.UpdateHealth();
        if (health <= 0 && cityController.existingRepairCenter)
        {
            cityController.existingRepairCenter = false;
            animator.SetTrigger("explode");
            cityController.ConsoleDestroyMessage("repair");
        }
    }


    /// <summary>
    /// Restores the flag, also when called through PlayerHealth.
    /// </summary>
    public override void RepairBlock()
    {
        base.RepairBlock();
        cityController.existingRepairCenter = true;
    }



}
