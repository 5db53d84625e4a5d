/*
 * Each frame, spins tr_wheel about its x axis in proportion to how far this object moved along its
 * own y axis. The wheel's rendered height times pi is used as one full turn.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
	public Transform tr_wheel;
	
	private Transform tr;
	private Vector3 v_lastPosition;
	private float f_c;
	private float f_traveled;
	
	private void Start()
	{
		tr = transform;
		tr.position = tr_wheel.position;
		v_lastPosition = tr.position;
		f_c = tr_wheel.GetComponentInChildren<Renderer>().bounds.size.y * Mathf.PI;
	}
	
	private void Update()
	{
		f_traveled = tr.InverseTransformPoint(v_lastPosition).y;
		tr_wheel.Rotate(f_traveled / f_c * 360f, 0f, 0f);
		v_lastPosition = tr.position;
	}
}
