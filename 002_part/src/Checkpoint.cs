/*
 * Marks one track checkpoint as a box trigger linked to the next one and draws it in the editor.
 * It also holds the position, length and direction values that Track fills in when it orders the
 * checkpoints.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Checkpoint : MonoBehaviour
{
	public bool isFinishLine;
	public Checkpoint next;
	
	internal Transform tr;
	internal float position;
	internal float length;
	internal Vector3 direction;
	internal Collider _collider;
	
	void Awake()
	{
		tr = transform;
		_collider = collider;
	}
	
	void OnDrawGizmos()
	{	
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.color = (isFinishLine ? Color.blue : Color.cyan) * 0.65f;
		BoxCollider box = collider as BoxCollider;
		Gizmos.DrawCube(box.center, box.size);
		Gizmos.matrix = Matrix4x4.identity;
		Gizmos.color = Color.cyan * 0.65f;
		if(next != null) Gizmos.DrawLine(transform.position, next.transform.position);
	}
}
