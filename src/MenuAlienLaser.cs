/*
 * Moves a menu projectile in a straight line from where it spawned to a random point on the
 * landing line, then destroys itself. Start fixes both ends and the rotation once. Update adds
 * speed times deltaTime to currentPos and lerps along the line. Example: at speed 0.6 it arrives
 * after about 1.67 seconds, when BlowUp runs.
 */
using UnityEngine;

public class MenuAlienLaser : MonoBehaviour {

    public int scoreValue = 20;
    public float speed = 0.6f;
    private float landingRange;  //The maximum x dimension for landing zones
    private float landingY;  // The Y level of landing
    private bool stillExists = true;

    private Vector2 startLoc;
    private Vector2 endLoc;

    private float currentPos;
    private Rigidbody2D rb2D;
    // Use this for initialization
    void Start () {
        landingRange = 7.5f;
        landingY = -4.6f;
        

        rb2D = GetComponent<Rigidbody2D>();

 
        startLoc = new Vector2(transform.position.x, transform.position.y);
        // The landing point lies anywhere from x -7.5 to 7.5 at height -4.6.
        endLoc = new Vector2(Random.Range(-landingRange, landingRange), landingY);

        Vector2 dir = endLoc - startLoc;
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 180;
        rb2D.MoveRotation(angle);


    }

    // Update is called once per frame
    void Update () {
        currentPos += Time.deltaTime * speed;


        if (stillExists)
        {
            transform.position = Vector3.Lerp(startLoc, endLoc, currentPos);
        }
        if (currentPos >= 1)
        {
            BlowUp();
        }

    }


    void BlowUp(){
        Destroy(gameObject);
    }


}
