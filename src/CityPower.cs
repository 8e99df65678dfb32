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
        // existingPowerCenter keeps the explosion and message to one time per destruction.
        if (health <= 0 && cityController.existingPowerCenter)
        {
            cityController.existingPowerCenter = false;
            animator.SetTrigger("explode");
            cityController.ConsoleDestroyMessage("power");

        }
    }

    /// <summary>
    /// Hides the base method rather than overriding it; calling it through PlayerHealth does not
    /// restore existingPowerCenter.
    /// </summary>
    public new void RepairBlock()
    {
        base.RepairBlock();
        cityController.existingPowerCenter = true;
    }

}
