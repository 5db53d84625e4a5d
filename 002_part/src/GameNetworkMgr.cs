/*
 * Start connects to Photon, and joining the room spawns the local PlayerNetwork object and starts
 * the countdown coroutine, which sets the state to Race when it ends. OnSetStatus moves to End
 * when a player reports finishing, and OnGUI draws the countdown or the results from
 * Global.l_players, which Awake empties each time the scene starts.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The race's start: joins the room, spawns the local player's network object (which spawns the
/// racer), counts down into the race and shows the finish times when it ends.
/// </summary>
public class GameNetworkMgr : MonoBehaviour
{
	public static GameNetworkMgr instance;
	public GameObject playerPrefab;
	public Transform[] tr_startPositions;
	public float f_countdown = 3f;
	private GameState en_state = GameState.Waiting;
	private float f_count;
	
	public GameState CurrentGameState
	{
		get { return en_state; }
	}
	
	void Awake()
	{
		instance = this;
		Global.l_players.Clear();
	}
	
	void Start()
	{
		PhotonNetwork.ConnectUsingSettings("1.0");
	}
	
	void OnJoinedRoom()
	{
		PhotonNetwork.Instantiate("PlayerNetwork", Vector3.zero, Quaternion.identity, 0);
		StartCoroutine(Countdown());
	}
	
	IEnumerator Countdown()
	{
		en_state = GameState.Countdown;
		// With f_countdown 3, the label shows 3, 2 and 1 for a second each, and then the race
		// begins.
		for ( f_count = f_countdown; f_count > 0; f_count-- )
		{
			yield return new WaitForSeconds(1f);
		}
		en_state = GameState.Race;
	}
	
	public void OnSetStatus(PlayerNetwork_Status status)
	{
		if ( status == PlayerNetwork_Status.HORSE_END_RACE )
		{
			en_state = GameState.End;
		}
	}
	
	void OnGUI()
	{
		if ( en_state == GameState.Countdown )
		{
			GUI.Label(new Rect(Screen.width / 2 - 50, Screen.height / 2 - 25, 100, 50), f_count.ToString("0"));
		}
		else if ( en_state == GameState.End )
		{
			GUI.Box(new Rect(Screen.width / 2 - 150, 100, 300, 40 + Global.l_players.Count * 30), "Results");
			for ( int i = 0; i < Global.l_players.Count; i++ )
			{
				GUI.Label(new Rect(Screen.width / 2 - 140, 130 + i * 30, 280, 30), Global.l_players[i].o_player.name + "  " + Global.l_players[i].s_formattedFinishTime);
			}
		}
	}
}
