using UnityEngine;
using System.Collections;

public class BigRoid : SimpleRoid
{
	//assigned variables in editor
	public GameObject smallRoid;
	
	protected override void BlowUp(bool split = true)
	{
		base.BlowUp(true);
		
		//spawn two small roids
		if (split)
		{
			// The split is delayed by a coroutine on this object, so it only runs if the object
			// still exists after the pause; Update destroys it once the explosion animation
			// finishes.
			StartCoroutine(SpawnSmallRoids(2));
		}
	}
	
	IEnumerator SpawnSmallRoids(int max)
	{
		yield return new WaitForSeconds(0.2f); //mmm dramatic pause
		
		//create two new roids at this roids location
		for (int i = 1; i <= max; i++)
		{
			Vector2 roidDrop = new Vector2(transform.position.x, transform.position.y);
			GameObject newRoid = Instantiate(smallRoid, roidDrop, Quaternion.identity) as GameObject;
			//assign one random roid direction 
			SimpleRoid sr = newRoid.GetComponent<SimpleRoid>();
			sr.roidAngle = Random.Range(-40, 40);
			
			// Each child raises the count here, and its own OnDestroy lowers it again.
			LevelController.instance.roidsLeft++; //add roid to count
		}
	}
}
