/*
 * Reloads the scene named Action, starting the game over.
 */
using UnityEngine;

public class RestartGameButton : MonoBehaviour
{
	public void RestartGame ()
	{
		Application.LoadLevel ("Action");
	}
}
