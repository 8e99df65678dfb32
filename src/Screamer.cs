/*
 * Drops a screamer bomb from its spawn point to a random spot on the ground line and handles what
 * it hits. Start fixes the path, Update moves the bomb along it until BlowUp freezes it, and the
 * object destroys itself once the explosion animation ends.
 */
using UnityEngine;

public class Screamer : MonoBehaviour
{
	public int scoreValue;
	
	float speed;
	Animator animator;
	bool stillExists = true;
	
	//sound effects
	public AudioClip[] boomSounds;
	AudioSource audioSource;
	
	Collider2D myCollider;
	Collider2D myCollider2;
	
	public float roidAngle;
	
	float landingRange;
	float landingY;
	Vector2 startLoc;
	Vector2 endLoc;
	float currentPos;
	
	void Start ()
	{		
		landingRange = 7.5f;
		landingY = -4.6f;
		
		animator = GetComponent<Animator>();
		audioSource = GetComponent<AudioSource>();
		myCollider = GetComponent<CircleCollider2D>();
		myCollider2 = GetComponent<EdgeCollider2D>();
		
		// A random speed of 0.1 to 0.3 sets the travel time: at 0.2 the fraction reaches 1 after 5
		// seconds.
		speed = Random.Range(0.1f, 0.3f);
		startLoc = new Vector2(transform.position.x, transform.position.y);
		endLoc = new Vector2(Random.Range(-landingRange, landingRange), landingY);

	}
	
	void Update ()
	{	
		//lerp itself towards ground
		currentPos += Time.deltaTime * speed;
		if (stillExists)
		{
			// Lerp clamps the fraction at 1, so the bomb rests at endLoc until something triggers
			// it.
			transform.position = Vector3.Lerp(startLoc, endLoc, currentPos);
		}
		
		//check for end of exploson anim and delete
		if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("explosion_finished")) //check for animation finished
		{
			Destroy (this.gameObject);
		}
	}
	
	void BlowUp()
	{
		animator.SetTrigger("explode"); //start explosion animation
		stillExists = false; //stop roid from moving
		// Turning off both colliders stops further hits on the exploding bomb.
		myCollider.enabled = false; //turn off collider
		myCollider2.enabled = false;
		
		//play explosion sound randomly
		audioSource.clip = boomSounds[Random.Range(0, boomSounds.Length)];
		audioSource.Play();
		
		LevelController.instance.screamersLeft--;
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		// The stillExists test lets only the first destroying hit count, even when several
		// overlap.
		if (other.tag == "Bullet" && stillExists)
		{
			ActionController.instance.LevelGainScore(scoreValue);
			StatsTracker.instance.screamersDestroyed++;
			BlowUp();
		}
		// A city hit costs score but doesn't blow the bomb up, so it keeps falling and can hit
		// more cities.
		if (other.tag == "City" && stillExists)
		{
			ActionController.instance.LevelLoseScore(scoreValue);
		}
		if (other.tag == "Turret" && stillExists)
		{
			ActionController.instance.LevelLoseScore(scoreValue);
			BlowUp();
		}
		if (other.tag == "LaserBolt" && stillExists)
		{
			BlowUp();
			ActionController.instance.LevelGainScore(scoreValue);
			StatsTracker.instance.screamersDestroyed++;
		}
		if (other.tag == "FlakShell" && stillExists)
		{
			BlowUp();
			ActionController.instance.LevelGainScore(scoreValue);
			StatsTracker.instance.screamersDestroyed++;
		}
		if (other.tag == "Flak" && stillExists)
		{
			BlowUp();
			ActionController.instance.LevelGainScore(scoreValue);
			StatsTracker.instance.screamersDestroyed++;
		}
		if (other.tag == "Ground" && stillExists)
		{
			ActionController.instance.LevelLoseScore(scoreValue);
			BlowUp();
		}
	}
}
