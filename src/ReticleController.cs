using UnityEngine;

/// <summary>
/// The aiming reticle: each frame an arrow key is held, it moves reticleSpeed units that way.
/// </summary>
public class ReticleController : MonoBehaviour
{
	void Update ()
	{
		float speed = GameController.instance.reticleSpeed;

		if (Input.GetKey (KeyCode.LeftArrow)) {
			transform.position = transform.position + new Vector3 (-speed, 0, 0);
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			transform.position = transform.position + new Vector3 (speed, 0, 0);
		}
		if (Input.GetKey (KeyCode.UpArrow)) {
			transform.position = transform.position + new Vector3 (0, speed, 0);
		}
		if (Input.GetKey (KeyCode.DownArrow)) {
			transform.position = transform.position + new Vector3 (0, -speed, 0);
		}
	}
}
