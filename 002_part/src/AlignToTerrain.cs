/*
 * Every 0.2 s, casts a ray straight down through the point's starting spot, taken relative to its
 * parent, and snaps the point onto the hit. A FrontPoint with an assigned controller also reports
 * entering and leaving SlowingSurface ground.
 */
using UnityEngine;

public class AlignToTerrain : MonoBehaviour
{
	public float f_length = 1f;
	
	private Transform tr;
	private Transform trParent;
	private Vector3 v_originalPosition;
	
	private bool b_localPlayer;
	private bool b_slowed;
	private LayerMask layerMask;
	private ChrController o_myController;
	
	public ChrController MyController
	{
		set
		{
			o_myController = value;
			b_localPlayer = true;
		}
	}

	private void Start()
	{
		tr = transform;
		trParent = tr.parent;
		v_originalPosition = tr.localPosition;
		// Bit mask 1 selects only layer 0.
		layerMask = 1;
		
		InvokeRepeating("Update_", 0.2f, 0.2f);
	}

	private void Update_()
	{
		RaycastHit hit;
		// The ray starts f_length above that spot and reaches f_length below it. A miss leaves the
		// point where it was.
		if ( Physics.Raycast(trParent.TransformPoint(v_originalPosition) + Vector3.up * f_length, -Vector3.up, out hit, f_length * 2, layerMask) )
		{
			tr.position = hit.point;
			
			if ( name == "FrontPoint" && b_localPlayer )
			{
				if ( hit.transform.tag == "SlowingSurface" && !b_slowed )
				{
					b_slowed = true;
					o_myController.EnterSlowingSurface();
				}
				else if ( hit.transform.tag != "SlowingSurface" && b_slowed )
				{
					b_slowed = false;
					o_myController.LeaveSlowingSurface();
				}
			}
		}
	}
}
