/*
 * Tracks one city through flags that its building components set when they start and clear when
 * they are destroyed, and turns those flags into ruin handling, turret firing and per-wave
 * repairs. Start adds the city to LevelController.citiesLeft. Update watches the repair, power and
 * population flags each frame; once all three are false it ruins the city a single time and takes
 * it back off citiesLeft. The building components call ConsoleDestroyMessage to log their own
 * destruction.
 */
using UnityEngine;
using UnityEngine.UI;

public class CityController : MonoBehaviour {

    public CityRepair repairCenter;
    public CityPower powerCenter;
    public CityPopulation popCenter;
    public CityDome cityDome;
    public Text cityNameText;
    public string cityName;
    public PowerController powerController;
    public FireControl fireControl;
    public bool existingRepairCenter;
    public bool existingPowerCenter;
    public bool existingPopCenter;
    public bool existingDome;
    public bool existingTurret;
    public int powerLevel;
    public bool cityExists;

    public GameObject citySpotLight;

    // Use this for initialization
    void Start () {
        cityNameText.text = cityName;
        cityExists = true;
        LevelController.instance.citiesLeft ++;
	}
	
	// Update is called once per frame
	void Update () {
        // The city stands while any of its repair, power or population centers stands; the turret
        // and dome flags are not part of this test.
        if(existingRepairCenter||existingPowerCenter||existingPopCenter){
            cityNameText.text = cityName;
        }else if (cityExists){
            // Passes the dome's whole current health to TakeDamage, so the dome falls together
            // with the city.
            cityDome.TakeDamage(cityDome.health);
            cityNameText.text = "Remains of " + cityName;
            ConsoleDestroyMessage("city");
            // Clearing cityExists keeps this branch from running again, so citiesLeft is lowered
            // once per city.
            cityExists = false;
            citySpotLight.SetActive(false);
            LevelController.instance.citiesLeft --;

        }
	}

    /// <summary>
    /// Each key adds one line tagged with the current wave; a key that matches none of these adds
    /// nothing.
    /// </summary>
    public void ConsoleDestroyMessage(string message){
        if (message == "power"){
            GameConsole.instance.AddMessage("Wave "+ LevelController.instance.currentWave + ": " +
                                    cityName + " Power center destroyed\n");
        }
        if (message == "repair")
        {
            GameConsole.instance.AddMessage("Wave " + LevelController.instance.currentWave + ": " +
                                    cityName + " Repair center destroyed\n");
        }
        if (message == "pop")
        {
            GameConsole.instance.AddMessage("Wave " + LevelController.instance.currentWave + ": " +
                                    cityName + " Population center destroyed\n");
        }
        if (message == "dome")
        {
            GameConsole.instance.AddMessage("Wave " + LevelController.instance.currentWave + ": " +
                                    cityName + " Dome destroyed\n");
        }
        if (message == "turret")
        {
            GameConsole.instance.AddMessage("Wave " + LevelController.instance.currentWave + ": " +
                                    cityName + " Turret destroyed\n");
        }
        if (message == "city")
        {
            GameConsole.instance.AddMessage("Wave " + LevelController.instance.currentWave + ": " +
                                        cityName + " is in ruins!\n");
        }
    }
    public void Fire(){
        // Both the power check and the turret flag must pass. Power is deducted only when
        // FireControl.Fire reports a shot, so a shot blocked by cooldown or a dead turret costs
        // nothing. Example: with a usage of 10 and a powerLevel of 25, the shot fires and leaves
        // 15.
        if (fireControl.PowerUsage() > powerLevel)
        {
            return;
        }
        if (!existingTurret){
            return;
        }
        if (fireControl.Fire()){
            powerLevel -= fireControl.PowerUsage();
            powerController.UpdateMeter();
        }
    }

    public void WaveRepairCycle(){
        // Repairs run only while the repair center stands. The cost returned by each component's
        // WaveRepair is summed, and the total is logged only when it is above zero.
        if (existingRepairCenter){
            int totalCost = 0;
            totalCost += repairCenter.WaveRepair();
            totalCost += powerCenter.WaveRepair();
            totalCost += popCenter.WaveRepair();
            totalCost += fireControl.WaveRepair();
            if (totalCost > 0){
                GameConsole.instance.AddMessage("Wave " + LevelController.instance.currentWave + ": " +
                                                                               cityName + " spent $" +totalCost+" on repair costs\n");
            }

        }

    }


    public void CheckDome()
    {
        // Restores a fallen dome to 25 health only while the power center stands; a dome with
        // health above zero is left as it is.
        if ((existingPowerCenter) && (cityDome.health == 0))
        {
            cityDome.health = 25;
            cityDome.UpdateHealth();
        }
    }




}
