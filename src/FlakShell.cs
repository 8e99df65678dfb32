using UnityEngine;

/// <summary>
/// Flak shell: flies from startLoc to endLoc at projectileSpeed units a second, then bursts into
/// flak there.
/// </summary>
public class FlakShell : MonoBehaviour
{
	public Vector2 startLoc;
	public Vector2 endLoc;
	public float projectileSpeed;
	public bool stillMoving;
	public GameObject flak;

	float distanceFlown;

	void Update ()
	{
		if (stillMoving) {
			distanceFlown += Time.deltaTime * projectileSpeed;
			float distance = (endLoc - startLoc).magnitude;
			if (distanceFlown >= distance) {
				stillMoving = false;
				Instantiate (flak, endLoc, Quaternion.identity);
				Destroy (gameObject);
			} else {
				transform.position = Vector3.Lerp (startLoc, endLoc, distanceFlown / distance);
			}
		}
	}
}
