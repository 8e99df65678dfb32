/*
 * Silences all audio through AudioListener, swaps in the unmute button and records muted.
 */
using UnityEngine;

public class MuteButton : MonoBehaviour
{
	public GameObject unmuteBtn;

	public void Mute ()
	{
		AudioListener.volume = 0;
		gameObject.SetActive (false);
		unmuteBtn.SetActive (true);
		ActionController.instance.muted = true;
	}
}
