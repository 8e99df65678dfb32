using UnityEngine;

public class SimpleRoid : MonoBehaviour
{
	public int scoreValue;

	protected Animator animator;
	protected bool stillExists = true;
	
	//sound effects
	public AudioClip[] boomSounds;
	protected AudioSource audioSource;
	
	protected Rigidbody2D rb2D;
	protected Collider2D myCollider;
	public float roidAngle;
	
	void Start ()
	{		
		animator = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		rb2D = GetComponent<Rigidbody2D>();
		myCollider = GetComponent<CircleCollider2D>();
		
		// Every roid adds one here, including the children of a split, so split fragments count
		// toward the total as well.
		StatsTracker.instance.totalRoids++; //counting roids for stats
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Bullet" && stillExists)
		{
			ActionController.instance.LevelGainScore(scoreValue);
			StatsTracker.instance.roidsDestroyed++;
			BlowUp();
		}
		if (other.tag == "City" && stillExists)
		{
			ActionController.instance.LevelLoseScore(scoreValue);
			// Hits on cities, turrets and the ground pass false, so a big roid that lands does not
			// split.
			BlowUp(false);
		}
		if (other.tag == "Turret" && stillExists)
		{
			ActionController.instance.LevelLoseScore(scoreValue);
			BlowUp(false);
		}
		if (other.tag == "LaserBolt" && stillExists)
		{
			BlowUp();
			StatsTracker.instance.roidsDestroyed++;
			ActionController.instance.LevelGainScore(scoreValue);
		}
		if (other.tag == "FlakShell" && stillExists)
		{
			BlowUp();
			StatsTracker.instance.roidsDestroyed++;
			ActionController.instance.LevelGainScore(scoreValue);
		}
		if (other.tag == "Flak" && stillExists)
		{
			BlowUp();
			StatsTracker.instance.roidsDestroyed++;
			ActionController.instance.LevelGainScore(scoreValue);
		}
		if (other.tag == "Ground" && stillExists)
		{
			ActionController.instance.LevelLoseScore(scoreValue);
			BlowUp(false);
		}
	}
	
	//normal roids will split into two new roids
	protected virtual void BlowUp(bool split = true)
	{
		// Assumes a FallingMotion component is present; without one this line throws.
		GetComponent<FallingMotion>().speed = 0f; //stop moving straight down
		animator.SetTrigger("explode"); //start explosion animation
		stillExists = false; //stop roid from moving
		myCollider.enabled = false; //turn off collider
		
		//play explosion sound randomly
		audioSource.clip = boomSounds[Random.Range(0, boomSounds.Length)];
		audioSource.Play();
	}
	
	void Update()
	{
		//check for end of exploson anim and delete
		if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("explosion_finished")) //check for animation finished
		{
			Destroy (this.gameObject);
		}
		
		//changes angle based on current angle variable
		rb2D.MoveRotation(roidAngle);
	}
	
	void OnDestroy()
	{
		// Runs on any destroy, scene unload included, so roidsLeft can drop without a kill;
		// LevelController must still exist at that point.
		LevelController.instance.roidsLeft--;
	}
}
