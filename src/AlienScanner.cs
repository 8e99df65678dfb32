using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlienScanner : MonoBehaviour
{

	public AudioClip[] boomSounds;
	public GameObject beam;
	BoxCollider2D beamCollider;

	Collider2D[] myColliders;
	CircleCollider2D myCollider2;
	Animator animator;
	AudioSource audioSource;

	public int scoreValue = 40;

	public float spawnY = 4f;
	public float spawnX = 8.5f;
	/// <summary>
	/// At 0.07 per second, one pass across takes about 14.3 s.
	/// </summary>
	public float speed = 0.07f; 		//speed of object in units/second


	Vector2 startLoc;			//to hold the spawn x,y
	Vector2 endLoc;				//to hold the target x,y
	float currentPos = 0;		//representing Lerp position between start and end. 
	
	bool stillExists = true; 
	bool stillShooting = true;
	bool stillMoving = true;
	
	int pass = 1;

	void Start ()
	{
		animator = GetComponent<Animator> ();
		audioSource = GetComponent<AudioSource> ();
		myColliders = GetComponents<BoxCollider2D> ();
		myCollider2 = GetComponent<CircleCollider2D> ();
		
		beamCollider = beam.GetComponent<BoxCollider2D> ();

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
		if (stillMoving) {
			currentPos += Time.deltaTime * speed; 
		}

		//Reset position three times before stopping movement
		if (currentPos >= 1 && pass <= 3) {
			pass++;
			currentPos = 0;
			spawnY -= 2.1f;

			startLoc = new Vector2 (spawnX, spawnY);
			endLoc = new Vector2 (-spawnX, spawnY);
			if (pass == 4) {
				//sort of a hack to shoot down but this works fine
				animator.SetTrigger ("finalrun");//Beam toggled active in update
			}
			
		}



		//make sure it's still alive
		if (stillExists && stillMoving)
			transform.position = Vector3.Lerp (startLoc, endLoc, currentPos);


		//when it's off the planet
		if (currentPos >= 1 && pass == 4) {
			// This exit and the explosion path below both decrement scannersLeft.
			LevelController.instance.scannersLeft -= 1;
			Destroy (gameObject);
		}

		// The beam is re-enabled each frame of the final pass until BeamHit or BlowUp clears stillShooting.
		if (pass == 4 && stillShooting) {
			beam.SetActive (true);
		}
		
		if (animator.GetCurrentAnimatorStateInfo (0).shortNameHash == Animator.StringToHash ("explosion_finished")) {
			LevelController.instance.scannersLeft -= 1;
			Destroy (gameObject);
		}

	}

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
	
	/// <summary>
	/// Disabling colliders together with stillExists stops a second projectile from scoring the
	/// same scanner again.
	/// </summary>
	void BlowUp ()
	{
		//Turn off colliders
		foreach (BoxCollider2D col in myColliders) {
			col.enabled = false ;
		}
		myCollider2.enabled = false;
		beamCollider.enabled = false;
		
		//Animate explosion
		animator.SetTrigger ("explode");
		
		//Flag it so shouldn't be doing anything
		stillExists = false;
		stillShooting = false;
		
		//Audio
		audioSource.clip = boomSounds [Random.Range (0, boomSounds.Length)];
		audioSource.Play ();
		
		StatsTracker.instance.scannersDestroyed++;
	}

	/// <summary>
	/// The beam collider is switched off so that each scanner's beam lands at most one hit.
	/// </summary>
	public void BeamHit ()
	{
		//Disable more damage from beam
		stillShooting = false;
		beamCollider.enabled = false;
		//Hold "position" then continue
		StartCoroutine (HoldPosition ());
	}
	
	IEnumerator HoldPosition ()
	{
		// It keeps moving 0.13 s, halts 0.8 s, then hides the beam. These are scaled seconds, so
		// pause extends them.
		yield return new WaitForSeconds (0.13f);
		stillMoving = false;
		yield return new WaitForSeconds (0.8f);
		stillMoving = true;
		beam.SetActive (false);
	}
}
