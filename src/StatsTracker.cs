using UnityEngine;

/// <summary>
/// Scores and counts for one game. It lives in the Action scene, so each game starts from zero.
/// </summary>
public class StatsTracker : MonoBehaviour
{
	public static StatsTracker instance = null;

	public int levelScore;
	public int totalScore;
	public int maxFunds;
	public int totalDamage;

	public int totalRoids;
	public int totalScreamers;
	public int totalShooters;
	public int totalScanners;

	public int roidsDestroyed;
	public int screamersDestroyed;
	public int shootersDestroyed;
	public int scannersDestroyed;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Percent of everything spawned that was destroyed, as the game-over panel shows it; 0 when
	/// nothing spawned.
	/// </summary>
	public int DestroyedPercent ()
	{
		int maxPossible = totalRoids + totalScanners + totalScreamers + totalShooters;
		int destroyed = roidsDestroyed + screamersDestroyed + shootersDestroyed + scannersDestroyed;
		if (maxPossible > 0) {
			return Mathf.RoundToInt (100f * destroyed / maxPossible);
		}
		return 0;
	}
}
