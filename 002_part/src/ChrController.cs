using UnityEngine;

public class ChrController : MonoBehaviour
{
	[System.NonSerialized]
	public Vector3 moveInput;
	
	private Transform tr_this;
	private Rigidbody rb_this;
	private float currentSpeed;
	private float currentMaxSpeed;
	
	public Animation a_horse;
	
	// Vorwärts
	public float accel = 10.0f;
	public float slowedSpeed = 10.0f;
	public float normalSpeed = 15.0f;
	public float acceleratedSpeed = 20.0f;
	public float slowedTime = 2.0f;
	public float acceleratedTime = 2.0f;
	public float snappyness = 50.0f;

	// Drehung
	public float turningSpeed = 2.0f;
	public float turningSmoothing = 0.3f;
	
	private ChrControl en_control = ChrControl.LocalPlayer;
	
	public float minAnimSpeed = 1f;
	public float maxAnimSpeed = 2f;
	
	public float CurrentSpeed { get { return currentSpeed; } }
	/// <summary>
	/// Maps speed from 0 at slowedSpeed to 1 at acceleratedSpeed, with defaults 10 to 20. A speed
	/// of 15 gives 0.5. It is never negative but can go above 1.
	/// </summary>
	public float SpeedPercent { get { return Mathf.Max( ( currentSpeed - slowedSpeed ) / ( acceleratedSpeed - slowedSpeed ), 0f); } }
	
	private void Start()
	{
		tr_this = transform;
		rb_this = rigidbody;
		
		rb_this.interpolation = RigidbodyInterpolation.Interpolate;
		currentMaxSpeed = normalSpeed;
	}
	
	private void FixedUpdate()
	{
		// en_control is only ever set to LocalPlayer here, so this check never returns early.
		if (en_control != ChrControl.LocalPlayer)
		{
			return;
		}
		
		if ( moveInput.z != 0 ) // acceleration is based on input ( v ) and can be deactivated with 0
		{
			if ( currentSpeed <= currentMaxSpeed )
			{
				// Speed only ever rises up to the current cap. A negative input lowers it toward
				// zero, also from the cap itself, so the horse never goes backwards.
				currentSpeed = Mathf.Clamp(currentSpeed + (accel * Time.deltaTime * Mathf.Sign(moveInput.z)), 0, currentMaxSpeed);
			}
			else if ( currentSpeed > currentMaxSpeed )
			{
				// After the cap drops, for example after a boost ends, speed eases down toward the
				// new cap rather than snapping to it, whichever way the input points.
				currentSpeed = Mathf.Clamp(currentSpeed - (accel * Time.deltaTime), currentMaxSpeed, acceleratedSpeed);
			}
		}
		else // decceleration is not based on input
		{
			// Without input, speed decays by 2% per physics step.
			currentSpeed *= 0.98f;
		}
		
		Vector3 v_forwardDirection = new Vector3(0, 0, (currentSpeed == 0 ? 0 : 1));
		v_forwardDirection = tr_this.TransformDirection(v_forwardDirection);
		v_forwardDirection.Normalize();
		
		Vector3 v_targetVelocity = v_forwardDirection * currentSpeed;
		// The force pushes velocity toward the target. It ignores vertical velocity when gravity
		// is on, and the extra -10 presses the horse to the ground.
		Vector3 v_force = v_targetVelocity - rb_this.velocity;
        if (rb_this.useGravity)
        {
            v_force.y = 0;
        }
        rb_this.AddForce(v_force * snappyness + Vector3.up * -10, ForceMode.Acceleration);
        
		// Turning ---------

		if ( moveInput.x != 0 )
		{
			float f_angularRotation = moveInput.x * turningSpeed;
			rb_this.angularVelocity = Vector3.up * f_angularRotation * turningSmoothing;
		}
		else
		{
			rb_this.angularVelocity = Vector3.zero;
		}
		
		// Gallop playback speed scales with SpeedPercent, from minAnimSpeed up to maxAnimSpeed.
		a_horse["Gallop1"].speed = minAnimSpeed + SpeedPercent * ( maxAnimSpeed - minAnimSpeed );
	}
	
	// speed bar in pixel
	private void OnGUI()
	{
		if ( GameNetworkMgr.instance.CurrentGameState != GameState.Race )
        {
            return;
        }
		
		GUI.BeginGroup(new Rect(15, Screen.height - 65, 310, 50));
		GUI.Box(new Rect(0, 0, 310, 50), string.Empty);
		GUI.Label(new Rect(5, 3, 280, 25), currentSpeed.ToString(".0")); // text
		// The bar is 10 pixels per unit of speed, so speed 20 gives 200 px.
		GUI.Box(new Rect(5, 25, currentSpeed*10, 20), string.Empty); // speed bar
		GUI.Box(new Rect(5, 25, currentSpeed*10, 20), string.Empty);
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Each call restarts the reset timer, so repeated boosts extend the boost rather than ending
	/// early.
	/// </summary>
	public void ObstacleSuccess()
	{
		currentMaxSpeed = acceleratedSpeed;
		
		if ( IsInvoking("ResetSpeed") )
		{
			CancelInvoke("ResetSpeed");
		}
		
		Invoke("ResetSpeed", acceleratedTime);
	}
	
	/// <summary>
	/// Speed is clamped down right away, since FixedUpdate only lowers it gradually.
	/// </summary>
	public void ObstacleFailed()
	{
		currentMaxSpeed = slowedSpeed;
		
		if ( currentSpeed > currentMaxSpeed )
		{
			currentSpeed = currentMaxSpeed;
		}
		
		if ( IsInvoking("ResetSpeed") )
		{
			CancelInvoke("ResetSpeed");
		}
		
		Invoke("ResetSpeed", slowedTime);
	}
	
	/// <summary>
	/// This is separate from the invoke timers, so a pending ResetSpeed can lift this cap early,
	/// and leaving the surface can end a boost.
	/// </summary>
	public void EnterSlowingSurface()
	{
		currentMaxSpeed = slowedSpeed;
	}
	
	public void LeaveSlowingSurface()
	{
		currentMaxSpeed = normalSpeed;
	}
	
	// Nach Ablauf der Zeiten (invoke) stellt man die alte Geschwindigkeit wieder her
	private void ResetSpeed()
	{
		currentMaxSpeed = normalSpeed;
	}
}
