/*
 * Each frame, shows the counter for each enemy kind with at least one kill in the shared stats and
 * writes its count as "x N".
 */
using UnityEngine;
using UnityEngine.UI;

public class KillCounters : MonoBehaviour
{
	//assigned variables in editor
	public GameObject meteorCounter;
	public GameObject screamerCounter;
	public GameObject shooterCounter;
	public GameObject scannerCounter;
	
	public Text meteorText;
	public Text screamerText;
	public Text shooterText;
	public Text scannerText;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (StatsTracker.instance.roidsDestroyed > 0)
		{
			// Nothing here hides a counter again, so once one appears it stays visible.
			meteorCounter.SetActive(true);
			meteorText.text = "x " + StatsTracker.instance.roidsDestroyed;
		}
		
		if (StatsTracker.instance.screamersDestroyed > 0)
		{
			screamerCounter.SetActive(true);
			screamerText.text = "x " + StatsTracker.instance.screamersDestroyed;
		}
		
		// Shooter and scanner kills get separate counters here, while the game over panel sums
		// them as ships.
		if (StatsTracker.instance.shootersDestroyed > 0)
		{
			shooterCounter.SetActive(true);
			shooterText.text = "x " + StatsTracker.instance.shootersDestroyed;
		}
		
		if (StatsTracker.instance.scannersDestroyed > 0)
		{
			scannerCounter.SetActive(true);
			scannerText.text = "x " + StatsTracker.instance.scannersDestroyed;
		}
	}
}
