/*
 * Freezes scaled time, swaps in the unpause button and records paused for the P key.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
	public GameObject unpauseBtn;
	
	public void Pause ()
	{
		Time.timeScale = 0;
		gameObject.SetActive (false);
		unpauseBtn.SetActive (true);
		ActionController.instance.paused = true;
	}
}
