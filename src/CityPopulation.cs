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
        // existingPopCenter keeps the explosion and console message from firing more than once.
        if (health <= 0 && cityController.existingPopCenter)
        {
            cityController.existingPopCenter = false;
            animator.SetTrigger("explode");
            cityController.ConsoleDestroyMessage("pop");
        }
    }

    /// <summary>
    /// Hides the base method rather than overriding it, so the flag is restored only when called
    /// through a CityPopulation reference.
    /// </summary>
    public new void RepairBlock()
    {
        base.RepairBlock();
        cityController.existingPopCenter = true;
    }




}
