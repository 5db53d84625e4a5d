/*
 * Each LateUpdate, follows tr_position and eases yaw toward tr_rotation's yaw, then tilts the
 * chariot. Pitch starts at 30 degrees and drops one degree per step until a short downward ray
 * from the rear end hits something or pitch reaches -30.
 */
using UnityEngine;

public class ChariotAlign : MonoBehaviour
{
	public Transform tr_position;
	public Transform tr_rotation;
	public float f_rotationDamping = 1f;
	
	public float f_chariotLength = 2.5f;
	public float f_chariotHeight = 0.5f;
	
	private Transform tr;
	
	void Start()
	{
		tr = transform;
	}

	void LateUpdate()
	{
		tr.position = tr_position.position;
		tr.rotation = Quaternion.Euler( 0, Mathf.LerpAngle(tr.rotation.eulerAngles.y, tr_rotation.rotation.eulerAngles.y, f_rotationDamping * Time.deltaTime), 0 );
		
		int i = 0;
		bool b = false;
		Vector3 v;
		Vector3 temp = tr.localRotation.eulerAngles;
		temp.x = 30f;
		tr.localRotation = Quaternion.Euler(temp);
		
		for ( ; i < 100; i++ )
		{
			v = tr.TransformPoint(0, 0, -f_chariotLength);
			b = Physics.Raycast(v, Vector3.up * -1, f_chariotHeight);
			temp = tr.localRotation.eulerAngles;

			// Euler x comes back in 0..360, so values above 180 are shifted to negative; for
			// example, 340 becomes -20.
			if ( !b && (temp.x > 180 ? temp.x - 360 : temp.x) > -30 )
			{
				temp.x--;
				tr.localRotation = Quaternion.Euler(temp);
			}
			else
			{
				break;
			}
		}
	}
}
