/*
 * Picks idle, walk or run cross-fades from the horse's forward speed, measured from its position
 * change each frame, and plays jumps on request. While a jump runs, this speed-based switching
 * pauses. A jump raises the sibling Collider_Body to v_bodyHigh, waits for the jump clip's length,
 * then eases the collider back to v_bodyLow and returns to Run. A jump started on the local player
 * is also sent to the network through PlayerNetwork.
 */
using UnityEngine;
using System.Collections;

public class HorseAnim : MonoBehaviour
{
	private HorseAnimState en_state;
	private PlayerNetwork myPlayerNetwork;
	public string s_idleAnim;
	public string s_walkAnim;
	public string s_runAnim;
	public string s_jumpAnim;
	// Niedrigste Geschwindigkeit in m/s oder km/h bei der die Pferde in den Gang oder vom Gang in den Galopp wechseln
	public float f_walkSpeed = 2f;
	public float f_runSpeed = 5f;
	private float f_speed;
	private Transform tr;
	private Animation anim;
	
	private Vector3 lastPos;
	private Vector3 lastRot;
	
	private Transform tr_bodyCollider;
	private float f_jumpTimer;
	private Vector3 v_bodyLow = new Vector3(0, 1.35f, 0);
	private Vector3 v_bodyHigh = new Vector3(0, 2.6f, 0);

	public HorseAnimState State { get { return en_state; } }
	
	public PlayerNetwork MyPlayerNetwork
	{
		set { myPlayerNetwork = value; }
	}

	private void Start()
	{
		tr = transform;
		anim = animation;
		
		lastPos = tr.position;
		lastRot = tr.rotation.eulerAngles;
		
		// Collider_Body is looked up among the parent's children, so it sits beside this object.
		// Jump relies on finding it here.
		foreach ( Transform child in transform.parent )
		{
			if ( child.name == "Collider_Body" )
			{
				tr_bodyCollider = child;
				break;
			}
		}
	}

	
	private void Update()
	{
		if ( en_state == HorseAnimState.Jump )
		{
			return;
		}
		
		Vector3 v = (tr.position - lastPos) / Time.deltaTime;
		// Berechnung Speed
		f_speed = tr.InverseTransformDirection(v).z;
		
		if ( f_speed > f_runSpeed )
		{ // runnig animation
			SetState(HorseAnimState.Run);
		}
		else if ( f_speed > f_walkSpeed || Mathf.Abs(tr.rotation.eulerAngles.y - lastRot.y) > 1 )
		{ // walk animation
			SetState(HorseAnimState.Walk);
		}
		else
		{ //Idle animation
			SetState(HorseAnimState.Idle);
		}
		
		lastPos = tr.position;
		lastRot = tr.rotation.eulerAngles;
	}
	
	public void SetState(HorseAnimState newState)
	{
		switch ( newState )
		{
		case HorseAnimState.Idle:
			anim.CrossFade(s_idleAnim);
			break;
		case HorseAnimState.Walk:
			anim.CrossFade(s_walkAnim);
			break;
		case HorseAnimState.Run:
			anim.CrossFade(s_runAnim);
			break;
		case HorseAnimState.Jump:
			anim.CrossFade(s_jumpAnim, 0.5f);
			
			StartCoroutine(Jump());
			
			// Inform the other player about the jump
			if ( myPlayerNetwork != null && myPlayerNetwork.IsLocalPlayer )
			{
				myPlayerNetwork.EventHorseJump();
			}
			
			break;
		}
		
		en_state = newState;
	}
	
	private IEnumerator Jump()
	{
		CancelInvoke("LowerCollider");
		tr_bodyCollider.localPosition = v_bodyHigh;
		
		yield return new WaitForSeconds( anim[s_jumpAnim].length );
		
		// The collider comes down from the raised height over the next frames.
		f_jumpTimer = 1f;
		// Each call lowers f_jumpTimer by 0.06, so the collider reaches v_bodyLow on the 17th
		// call, about 0.32 s later. SetState(Run) clears the Jump state so that Update resumes
		// switching.
		InvokeRepeating("LowerCollider", 0f, 0.02f);
		SetState(HorseAnimState.Run);
	}
	
	private void LowerCollider()
	{
		f_jumpTimer -= 0.06f;
		tr_bodyCollider.localPosition = Vector3.Lerp(v_bodyLow, v_bodyHigh, f_jumpTimer);
		
		if ( f_jumpTimer <= 0f )
		{
			tr_bodyCollider.localPosition = v_bodyLow;
			CancelInvoke("LowerCollider");
		}
	}
}
