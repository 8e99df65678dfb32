using UnityEngine;

public class AlienShooter : MonoBehaviour
{
	public GameObject gunLoc;
	public GameObject alienLaserBolt;
	public AudioClip[] boomSounds;

	Collider2D[] myColliders;
	CircleCollider2D myCollider2;
	Animator animator;
	AudioSource audioSource;

	float fireDelay;

	public int scoreValue = 40;

	public float spawnY = 4.5f;
	public float spawnX = 8.5f;
	public float speed = 0.07f; 		//speed of object in units/second

	/// <summary>
	/// fireRate is the number of seconds between shots, not shots per second.
	/// </summary>
	public float fireRate = 2;

	Vector2 startLoc;			//to hold the spawn x,y
	Vector2 endLoc;				//to hold the target x,y
	float currentPos = 0;		//representing Lerp position between start and end. 
	
	bool stillExists = true; 

	void Start ()
	{
		//Set initial firing delay
		fireDelay = Time.time + fireRate;
		
		animator = GetComponent<Animator> ();
		audioSource = GetComponent<AudioSource> ();
		myColliders = GetComponents<BoxCollider2D> ();
		myCollider2 = GetComponent<CircleCollider2D> ();

		//choose a start side for x axis, and flip it around
		float ran = Random.Range (-1, 1);
		if (ran < 0) {
			spawnX = -spawnX;
		}
		startLoc = new Vector2 (spawnX, spawnY);

		endLoc = new Vector2 (-spawnX, spawnY);

		transform.position = startLoc;
	}
	
	void Update () {
		//add to the current position (over seconds)
		currentPos += Time.deltaTime * speed; 

		//make sure it's still alive
		if (stillExists)
			transform.position = Vector3.Lerp (startLoc, endLoc, currentPos);


		// Runs when the explosion animation ends or when the crossing completes. Destroy is
		// deferred, so the rest of Update still runs this frame.
		if (animator.GetCurrentAnimatorStateInfo (0).shortNameHash == Animator.StringToHash ("explosion_finished") || currentPos >= 1) {
			Destroy (gameObject);
			// The counter is only touched while a LevelController instance is live.
			if (LevelController.instance) {
				LevelController.instance.shootersLeft--;
			}
		}

		// Only a living ship fires. Each bolt then picks its own random landing spot.
		if (Time.time >= fireDelay && stillExists) {
			Instantiate (alienLaserBolt, gunLoc.transform.position, Quaternion.identity);
			fireDelay = Time.time + fireRate;
		}

	}

	void BlowUp ()
	{
		//Turn off colliders
		foreach (BoxCollider2D col in myColliders) {
			col.enabled = false;
		}
		myCollider2.enabled = false;
		
		//Animate explosion
		animator.SetTrigger ("explode");

		//Flag it so shouldn't be doing anything
		stillExists = false;

		//Audio
		audioSource.clip = boomSounds [Random.Range (0, boomSounds.Length)];
		audioSource.Play ();

		StatsTracker.instance.shootersDestroyed++;
	}

	/// <summary>
	/// After BlowUp, stillExists and the disabled colliders keep later hits from scoring again.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Bullet" && stillExists) {
			ActionController.instance.LevelGainScore (scoreValue);
			BlowUp ();
		}
		if (other.tag == "LaserBolt" && stillExists) {
			BlowUp ();
			ActionController.instance.LevelGainScore (scoreValue);
		}
		if (other.tag == "FlakShell" && stillExists) {
			BlowUp ();
			ActionController.instance.LevelGainScore (scoreValue);
		}
		if (other.tag == "Flak" && stillExists) {
			BlowUp ();
			ActionController.instance.LevelGainScore (scoreValue);
		}
	}
}
