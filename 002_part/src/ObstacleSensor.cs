/*
 * Forwards trigger hits to the assigned controller: Obstacle tags slow it, and ObstacleEvade tags
 * boost it. Without an assigned controller, the first trigger deactivates this sensor.
 */
using UnityEngine;

public class ObstacleSensor : MonoBehaviour
{
	private bool b_localPlayer;
	private ChrController o_myController;

	public ChrController MyController
	{
		set
		{
			o_myController = value;
			b_localPlayer = true;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if ( !b_localPlayer )
		{
			gameObject.SetActive(false);
			return;
		}
		
		if ( other.tag == "Obstacle" )
		{
			o_myController.ObstacleFailed();
		}
		else if ( other.tag == "ObstacleEvade" )
		{
			o_myController.ObstacleSuccess();
		}
	}
}
