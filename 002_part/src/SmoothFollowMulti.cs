using UnityEngine;

/*
Added automatic height adjust if something comes between target and camera
*/

public class SmoothFollowMulti : MonoBehaviour
{

	public Transform target;
	public float distance = 10.0f;
	public float minFOV = 40.0f;
	public float maxFOV = 50.0f;
	public float FOVdamping = 2;
	public float rotationDamping = 3.0f;
	public float heightDamping = 2.0f;
	public float minHeight = 1.5f;
	public float maxHeight = 2.5f;
	
	// Those are private because they are calculated when game starts
	private float wantedFOV;
	private float currentFOV;
	
	private float wantedRotationAngle;
	private float currentRotationAngle;
	private float curHeight;
	private float wantedHeight;
	private float currentHeight;
	
	private Transform tr;
	private Camera myCam;
	
	private bool wasSetup;
	
	private ChrController myController;

	void  Start()
	{
		tr = transform;
		myCam = camera;
		currentFOV = myCam.fieldOfView;
		
		wasSetup = false;
	}

	void Setup()
	{
		wasSetup = true;
		// Setup runs lazily on the first LateUpdate with a target. The ChrController sits on the
		// target's parent, or on the target itself when it has none.
		myController = (target.parent != null ? target.parent : target).GetComponent<ChrController>();
	}
	
	void LateUpdate()
	{
		if(target == null)
			return;
		
		if(!wasSetup)
			Setup();
		
		// according to character speed, Set height to min or max
		curHeight = maxHeight - myController.SpeedPercent * (maxHeight - minHeight);
		
		// Check for any obstruction in the height curve
		RaycastHit hit;
		// The ray is cast straight up from the target, only as far as the wanted height. Anything
		// it hits lowers the height to 90% of the clearance, e.g. a hit at 2.0 gives 1.8.
		if(Physics.Raycast(target.position, Vector3.up, out hit, curHeight))
		{
			curHeight = hit.distance * 0.9f;
		}
		
		// Calculate the current rotation angles
		wantedRotationAngle = target.eulerAngles.y;
		wantedHeight = target.position.y + curHeight;

		currentRotationAngle = tr.eulerAngles.y;
		currentHeight = tr.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		tr.position = target.position;
		// This places the camera distance meters behind the target along the damped yaw. Height is
		// overwritten below, so only x and z are kept from this step.
		tr.position -= currentRotation * Vector3.forward * distance;
		
		// SPEED BASED LOGIC
		// According to character speed, lerp both height and fov;
		
		wantedFOV = minFOV + myController.SpeedPercent * (maxFOV - minFOV);
		// With SpeedPercent between 0 and 1, the FOV eases toward a value from minFOV to maxFOV.
		// With the defaults, 0.5 gives 45.
		currentFOV = Mathf.Lerp(currentFOV, wantedFOV, FOVdamping * Time.deltaTime);
		myCam.fieldOfView = currentFOV;
		
		// Apply the current height, keeping x and z from the new position
		Vector3 newPos = tr.position;
		// currentHeight was damped from the camera's height before it was moved, so it lags behind
		// sudden height changes of the target.
		newPos.y = currentHeight;
		tr.position = newPos;

		// Always look at the target
		tr.LookAt(target);
	}
}
