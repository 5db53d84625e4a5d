/*
 * Turns the keyboard axes into the ChrController's moveInput each frame during a race, and zeroes
 * it at other times. Space starts a jump on the assigned HorseAnim. The controller stays disabled
 * from Awake until this component is enabled.
 */
using UnityEngine;

public class ChrPlayerInput : MonoBehaviour
{
	private bool autoAccelerate;
	private ChrController controller;
	
	// Dämpfung der Drehung
	public float f_maxTurnDampening = 0.5f;
	private float f_turnDampening;
	
	private HorseAnim o_myHorseAnim;

	public HorseAnim MyHorseAnim
	{
		set { o_myHorseAnim = value; }
	}

	private void Awake()
	{
		controller = GetComponent<ChrController>();
		
		if ( controller == null )
		{
			Destroy(this);
			return;
		}
		
		controller.enabled = false;
		autoAccelerate = PlayerPrefs.GetInt("AutoAccelerate") == 1;
	}
	
	private void OnEnable()
	{
		controller.enabled = true;
	}
	
	private void Update()
	{
		if ( GameNetworkMgr.instance.CurrentGameState != GameState.Race )
        {
			controller.moveInput = Vector3.zero;
            return;
        }
		
		// Dämpfung der Richtung / des Drehens abhängig von der Geschwindigkeit
		f_turnDampening = 1f - controller.SpeedPercent * f_maxTurnDampening;
		
		// Steering shrinks with speed: at SpeedPercent 1 with the default 0.5 maximum, horizontal
		// input is halved. With auto accelerate on, forward input is always 1.
		controller.moveInput = new Vector3
		(
            Input.GetAxis("Horizontal") * f_turnDampening,
            0,
            autoAccelerate ? 1 : Input.GetAxis("Vertical")
        );
		
		// MyHorseAnim must be set before Space is pressed in a race.
		if ( Input.GetKeyDown(KeyCode.Space) && o_myHorseAnim.State != HorseAnimState.Jump )
		{
			o_myHorseAnim.SetState(HorseAnimState.Jump);
		}
	}
}
