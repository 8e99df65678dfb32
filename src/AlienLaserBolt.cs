using UnityEngine;

public class AlienLaserBolt : MonoBehaviour 
{
	float landingRange;
	float landingY;

	public int scoreValue = 20;

	/// <summary>
	/// speed is the Lerp fraction per second, so every flight takes about 3.3 s at 0.3, whatever
	/// the distance.
	/// </summary>
	public float speed = 0.3f; 		//speed of rocket in units/second (between 1.0 and 0.0)

	Vector2 startLoc;			//to hold the spawn x,y
	Vector2 endLoc;				//to hold the target x,y
	float currentPos = 0;		//representing Lerp position between start and end. 
	
	bool stillExists = true; 

	Rigidbody2D rb2D;


	// Use this for initialization
	void Start () {

		landingRange = 7.5f;
		landingY = -4.6f;

		//Get rigidbody component
		rb2D = GetComponent<Rigidbody2D> ();	
		
		//Initial position:
		startLoc = new Vector2 (transform.position.x, transform.position.y);
		// The bolt lands at a random x within ±7.5, at y -4.6.
		endLoc = new Vector2 (Random.Range (-landingRange, landingRange), landingY);
		
		//Rotate character to face the direction of movement:
		Vector2 dir = endLoc - startLoc;
		float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg - 180;
		rb2D.MoveRotation (angle);	

	}
	
	void Update () 
	{
		//add to the current position (over seconds)
		currentPos += Time.deltaTime * speed; 
		if (stillExists)
			transform.position = Vector3.Lerp (startLoc, endLoc, currentPos);
	}


	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.tag == "Bullet" && stillExists) {

		} 
		// A hit on a city, turret or ground each costs the player half of scoreValue, e.g. 10 for
		// 20.
		if (other.tag == "City" && stillExists) {
			ActionController.instance.LevelLoseScore (scoreValue);
			BlowUp ();
		}
		if (other.tag == "Turret" && stillExists) {
			ActionController.instance.LevelLoseScore (scoreValue);
			BlowUp ();
		}
		if (other.tag == "LaserBolt" && stillExists) {

		}
		if (other.tag == "FlakShell" && stillExists) {

		}
		if (other.tag == "Flak" && stillExists) {

		}

		if (other.tag == "Ground" && stillExists) {
			ActionController.instance.LevelLoseScore (scoreValue);
			BlowUp ();
		}
	}

	
	void BlowUp ()
	{
		Destroy (gameObject);
	}
}
