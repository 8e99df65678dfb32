/*
 * Restores full audio volume, swaps back to the mute button and clears muted.
 */
using UnityEngine;

public class UnMuteButton : MonoBehaviour
{
	public GameObject muteBtn;
	
	public void UnMute ()
	{
		AudioListener.volume = 1;
		muteBtn.SetActive (true);
		gameObject.SetActive (false);
		ActionController.instance.muted = false;
	}
}
