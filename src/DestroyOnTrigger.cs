/*
 * Destroys any object that enters this trigger, whatever its tag or type.
 */
using UnityEngine;

public class DestroyOnTrigger : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D other)
	{
		Destroy (other.gameObject);
	}
}
