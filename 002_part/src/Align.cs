using UnityEngine;

// Align Pivot Point of Object based on two given Points.
public class Align : MonoBehaviour
{
	// The ChrFront and ChrRear.
	public Transform tr_front;
	public Transform tr_rear;

	private Transform tr;

	void Start()
	{
		tr = transform;
	}

	/// <summary>
	/// Puts the pivot midway between the front and rear points. The first rotation supplies an up
	/// vector, and LookAt then turns the object toward the front point.
	/// </summary>
	void Update()
	{
		tr.position = ( tr_front.position + tr_rear.position ) / 2f;
		
		// Creating a "virtual forward" for the rotation
		Vector3 v_forward = tr_rear.position - tr_front.position;
		
		// Rotating the object so it is at the point where our points are and so its forward vector points to the other point
		tr.rotation = Quaternion.LookRotation(v_forward);
		tr.LookAt(tr_front, tr.up);
	}
}
