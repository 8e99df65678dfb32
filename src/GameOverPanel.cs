using UnityEngine;
using UnityEngine.UI;

public class GameOverPanel : MonoBehaviour
{
	//assigned variables in editor
	public Text roidText;
	public Text aliensText;
	public Text dayText;
	public Text destroyedText;
	public Text damageText;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void UpdatePanel()
	{
		//build and update the text box
		dayText.text = "The battle was fierce, but your civilization has been annhilated.\nYour people survived " + LevelController.instance.currentDay + " days against the alien onslaught.";
		
		roidText.text = "Of the " + StatsTracker.instance.totalRoids + " asteroids the aliens launched at your planet,\nyou were able to destroy " +
			StatsTracker.instance.roidsDestroyed + " of them.";
		
		// Alien lines appear only from day 3 on; before that aliensText keeps its editor value.
		if (LevelController.instance.currentDay >= 3)
		{
			aliensText.text = "You destroyed " + StatsTracker.instance.screamersDestroyed + " of the alien screamer bombs";
			
			int shipsDestroyed = StatsTracker.instance.shootersDestroyed + StatsTracker.instance.scannersDestroyed;
			
			// The first condition follows from the second; the line is shown only when at least
			// one ship was destroyed.
			if (shipsDestroyed + StatsTracker.instance.screamersDestroyed > 0 && shipsDestroyed > 0) //if there were no ships in the game dont show this bit
			{
				aliensText.text += ",\nand you brought down " + (StatsTracker.instance.shootersDestroyed + StatsTracker.instance.scannersDestroyed) + " of their attack ships";
			}
	
			aliensText.text += ".";
		}
		
		int maxPossible = StatsTracker.instance.totalRoids + StatsTracker.instance.totalScanners + StatsTracker.instance.totalScreamers + StatsTracker.instance.totalShooters;
		int destroyed = StatsTracker.instance.roidsDestroyed + StatsTracker.instance.screamersDestroyed
			+ StatsTracker.instance.shootersDestroyed + StatsTracker.instance.scannersDestroyed;
		// With nothing spawned, maxPossible is 0 and the panel shows 0% rather than dividing by
		// zero.
		int destroyedPercent = 0; //just in case
		if (maxPossible > 0)
		{
			// The real quotient is rounded, e.g. 2 of 3 gives 67.
			destroyedPercent = Mathf.RoundToInt(100f * destroyed / maxPossible);
		}
		destroyedText.text = "Total Destruction:\n" + destroyedPercent + "%";
		
		damageText.text = "Total Damage Taken:\n" + StatsTracker.instance.totalDamage;
	}
}
