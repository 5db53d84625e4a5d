using UnityEngine;

public class PlayerSetup : MonoBehaviour
{
	public MonoBehaviour playerControl;
	public MonoBehaviour aiControl;
	
	/// <summary>
	/// The overload with no arguments takes the AI and no-owner path below.
	/// </summary>
	public void Initialize()
	{
		Initialize( null );
	}
	
	/// <summary>
	/// A null PlayerNetwork means an AI racer. Only the master client simulates it, and everyone
	/// else keeps it kinematic.
	/// </summary>
	public void Initialize( PlayerNetwork pn )
	{
		if ( pn != null )
		{
			if ( pn.photonView.isMine )
			{ // Wenn das Objekt dem Client gehört (man selbst)
				SmoothFollowMulti cameraScript = FindObjectOfType( typeof(SmoothFollowMulti) ) as SmoothFollowMulti;
				if ( cameraScript )
				{
					Transform target = transform.FindChild("CameraTarget");
					if ( target != null )
					{
						cameraScript.target = target;
					}
					else
					{
						cameraScript.target = transform;
					}
				}
				
				// Scripte einstellen
				playerControl.enabled = true;
				aiControl.enabled = false;
			}
			else
			{ // Wenn das Objekt dem Client NICHT gehört
				// Remote copies are kinematic so local physics does not fight the synced position.
				rigidbody.isKinematic = true;
				
				// Scripte einstellen
				playerControl.enabled = false;
				aiControl.enabled = false;
			}
		}
		else
		{
			if ( PhotonNetwork.isMasterClient )
			{ // Server, der die KI ausführt
				
				// Scripte einstellen
				playerControl.enabled = false;
				aiControl.enabled = true;
			}
			else
			{
				rigidbody.isKinematic = true;
				
				// Scripte einstellen
				playerControl.enabled = false;
				aiControl.enabled = false;
			}
		}
		
		// Every client starts its own timer, whoever owns the object.
		Timer timer = GetComponent<Timer>();
		if ( timer )
		{
			timer.StartTimer();
		}
	}
}
