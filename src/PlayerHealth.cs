using UnityEngine;

/// <summary>
/// Health of one city block: the dome, a building or the turret. A block takes 25 from anything
/// that is not a player shot or the ground.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
	public int health = 100;
	public CityController cityController;
	public Animator animator;

	protected virtual void Start ()
	{
		animator = GetComponent<Animator> ();
	}

	protected virtual void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Bullet" || other.tag == "LaserBolt" ||
			other.tag == "FlakShell" || other.tag == "Flak" || other.tag == "Ground") {
			return;
		}
		TakeDamage (25);
	}

	public void TakeDamage (int damage)
	{
		// Health stops at 0, which is where FireControl detects a destroyed turret.
		health -= damage;
		if (health < 0) {
			health = 0;
		}
		StatsTracker.instance.totalDamage += damage;
		UpdateHealth ();
	}

	public virtual void UpdateHealth ()
	{
		animator.SetInteger ("health", health);
		// A block at 0 stops blocking hits until it is repaired or brought back.
		GetComponent<Collider2D> ().enabled = health > 0;
	}

	public virtual void RepairBlock ()
	{
		health = 100;
		UpdateHealth ();
	}

	/// <summary>
	/// Repairs a damaged block between waves when the funds cover the maintenance panel's price,
	/// (100 - health) x day, and returns what was spent. A destroyed block is only rebuilt in the
	/// maintenance panel.
	/// </summary>
	public int WaveRepair ()
	{
		if (health > 0 && health < 100) {
			int cost = (100 - health) * LevelController.instance.currentDay;
			if (StatsTracker.instance.levelScore >= cost) {
				ActionController.instance.SpendFunds (cost);
				RepairBlock ();
				return cost;
			}
		}
		return 0;
	}
}
