/*
 * Runs the between-day maintenance screen. Opening it hides the main UI. Its two pages are
 * refreshed from the city panels, turret panels, upgrades and the funds held by StatsTracker.
 * CloseMaintPanel shows the main UI again and deactivates this object, and LevelController
 * activates it again before calling OpenMaintPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaintenancePanel : MonoBehaviour {

    public Text dayText;
    public Text fundsText;
    public Text dayText2;
    public Text fundsText2;
    public CityPanel[] cityPanels;
    public CityTurretPanel[] cityTurretPanels;
    public Upgrades upgrades;
    public GameObject uiPanel;
    public bool anyRepairExists;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
        
    public void OpenMaintPanel()
    {

        uiPanel.SetActive(false);
        UpdatePanel();
    }

    public void CloseMaintPanel()
    {

        uiPanel.SetActive(true);
        gameObject.SetActive(false);
    }

    public void UpdatePanel()
    {
        UpdatePanel1();
        UpdatePanel2();

    }
    public void UpdatePanel1() { 

        // The reset and the CheckRepairCenter pass over every city panel finish before any city
        // panel's UpdatePanel runs.
        anyRepairExists = false;
        foreach (CityPanel x in cityPanels)
        {
            x.CheckRepairCenter();

        }
        foreach (CityPanel x in cityPanels)
        {
            x.UpdatePanel();

        }
        UpdateFunds();
        UpdateDay();
    }
    public void UpdatePanel2()
    {


        foreach (CityTurretPanel x in cityTurretPanels)
        {
            x.UpdatePanel();
        }

        UpdateFunds();
        UpdateDay();
        upgrades.UpdatePanel();

    }

    /// <summary>
    /// Both pages show the same funds and day, so each text is written to both copies at once.
    /// </summary>
    public void UpdateFunds(){
        fundsText.text = "Funds: $" + StatsTracker.instance.levelScore;
        fundsText2.text = "Funds: $" + StatsTracker.instance.levelScore;
    }

    void UpdateDay(){
        dayText.text = "Day: " + LevelController.instance.currentDay;
        dayText2.text = "Day: " + LevelController.instance.currentDay;

    }



}
