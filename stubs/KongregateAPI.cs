// Stand-in for the game portal's statistics API: it reports each submission to the log and sends
// nothing anywhere.
using UnityEngine;

public class KongregateAPI : MonoBehaviour
{
	public void Submit (string statName, int value)
	{
		Debug.Log ("Statistic submitted: " + statName + " = " + value);
	}
}
