using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A city's power: while its power center stands, one power comes back every powerRechargeRate
/// seconds, up to maxPower.
/// </summary>
public class PowerController : MonoBehaviour
{
	public CityController cityController;
	public Text powerText;
	public int maxPower = 10;

	float nextCharge;

	void Start ()
	{
		nextCharge = Time.time + GameController.instance.powerRechargeRate;
		UpdateMeter ();
	}

	void Update ()
	{
		if (Time.time >= nextCharge) {
			nextCharge = Time.time + GameController.instance.powerRechargeRate;
			if (cityController.existingPowerCenter && cityController.powerLevel < maxPower) {
				cityController.powerLevel++;
				UpdateMeter ();
			}
		}
	}

	public void UpdateMeter ()
	{
		powerText.text = "Power: " + cityController.powerLevel;
	}
}
