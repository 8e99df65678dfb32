/*
 * Restores the normal time scale, shows the pause button again and clears paused.
 */
using UnityEngine;

public class UnPauseButton : MonoBehaviour
{
	public GameObject pauseBtn;
	
	public void UnPause ()
	{
		Time.timeScale = 1;
		pauseBtn.SetActive (true);
		gameObject.SetActive (false);
		ActionController.instance.paused = false;
	}
}
