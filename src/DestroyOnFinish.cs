using UnityEngine;

public class DestroyOnFinish : MonoBehaviour
{
	Animator animator;

	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Removes the object once base layer 0 enters the state named "finished".
		if (animator.GetCurrentAnimatorStateInfo (0).shortNameHash == Animator.StringToHash ("finished")) {

			Destroy (gameObject);
		}
	}
}
