/*
 * Population center of a city. It sets existingPopCenter when it starts. When health reaches zero
 * it clears the flag, plays the explode trigger and logs the loss. The flag check lets that happen
 * only once until RepairBlock sets the flag again.
 */
using UnityEngine;

public class CityPopulation : PlayerHealth {

    protected override void Start()
    {
        base.Start();
        cityController.existingPopCenter = true;
    }
    public override void UpdateHealth()
    {
        base.UpdateHealth();
        if (health <= 0 && cityController.existingPopCenter)
        {
            cityController.existingPopCenter = false;
            animator.SetTrigger("explode");
            cityController.ConsoleDestroyMessage("pop");
        }
    }

    /// <summary>
    /// Restores the flag, also when called through a PlayerHealth reference.
    /// </summary>
    public override void RepairBlock()
    {
        base.RepairBlock();
        cityController.existingPopCenter = true;
    }




}
