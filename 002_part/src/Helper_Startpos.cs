using UnityEngine;

public class Helper_Startpos : MonoBehaviour
{
	// Visualisiert die Platzierungspunkte auf dem Fahrweg im Editor
	private void OnDrawGizmos()
	{
		Gizmos.DrawSphere(transform.position, 0.5f);
	}
}
