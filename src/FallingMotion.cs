/*
 * Every physics step resets velocity to speed along local down.
 */
using UnityEngine;

public class FallingMotion : MonoBehaviour
{
	public float speed = 1f;
	
	void FixedUpdate ()
	{
		GetComponent<Rigidbody2D>().velocity = -transform.up * speed;
	}
}
