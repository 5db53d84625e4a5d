using UnityEngine;
using System.Collections;

/// <summary>
/// One instance per networked player. Start spawns the visible player object, and the observed
/// stream keeps its position, rotation and race progress in sync.
/// </summary>
public class PlayerNetwork : Photon.MonoBehaviour
{
	private bool b_initialized = false;
	private Transform tr_followedObject;
	private Timer timer;
	internal HorseMulti horseSetup;
	internal HorseAnim horseAnim;
	internal ChrPlayerInput playerInput;
	internal PhotonPlayer player;
	internal int myID;
	private string s_playerName;
	
	private bool firstSync = true;
	private Vector3 correctPlayerPos = Vector3.zero;
	private Quaternion correctPlayerRot = Quaternion.identity;
	
	public bool IsLocalPlayer
	{
		get { return photonView.isMine; }
	}
	
	public string PlayerName
	{
		get { return s_playerName; }
	}
	
	private void Start()
	{
		// Photon player IDs start at 1, so ID 1 takes start slot 0. An ID larger than the number
		// of start positions wraps around to the first slots.
		player = photonView.owner;
		myID = player.ID;
		s_playerName = player.name;
		
		// Appends the view ID and player name so each instance is told apart in the hierarchy.
		name += photonView.viewID + "_" + s_playerName;
		
		Global.l_players.Add( new SMCMultiPlayer(player) );
		
		Transform tr_start = GameNetworkMgr.instance.tr_startPositions[(myID-1) % GameNetworkMgr.instance.tr_startPositions.Length];
		GameObject go_player = Instantiate(GameNetworkMgr.instance.playerPrefab, 
										tr_start.position, 
										tr_start.rotation)
							as GameObject;
		
		PlayerSetup playerSetup = go_player.GetComponent<PlayerSetup>();
		playerSetup.Initialize(this);
		
		tr_followedObject = go_player.transform;
		timer = tr_followedObject.GetComponent<Timer>();
		
		// check for Observed Object Components
		if ( timer != null )
		{
			b_initialized = true;
			timer.Mode = IsLocalPlayer ? TimerMode.Local : TimerMode.Remote;
			timer.MyPlayerNetwork = this;
		}
		else
		{
			Debug.LogWarning("Timer component not found on followed object. This component turned off.", this);
			enabled = false;
		}
		
		// Only the local player gets the obstacle and ground sensors wired to a controller. Remote
		// copies leave them unset, so they never change speed.
		foreach ( Transform child in go_player.transform )
		{
			if ( child.name == "Superhorse" )
			{
				horseSetup = child.GetComponent<HorseMulti>();
				horseAnim = child.GetComponent<HorseAnim>();
			}
			else if ( child.name == "Collider_Body" && IsLocalPlayer )
			{
				child.GetChild(0).GetComponent<ObstacleSensor>().MyController = go_player.GetComponent<ChrController>();
			}
			else if ( child.name == "FrontPoint" && IsLocalPlayer )
			{
				child.GetComponent<AlignToTerrain>().MyController = go_player.GetComponent<ChrController>();
			}
		}
		
		if ( horseSetup != null )
		{
			horseSetup.myPlayerNetwork = this;
			horseSetup.Init();
		}
		else
		{
			Debug.LogWarning("HorseSetup component not found on followed object.", this);
		}
		
		if ( horseAnim != null && IsLocalPlayer )
		{
			playerInput = go_player.GetComponent<ChrPlayerInput>();
			playerInput.MyHorseAnim = horseAnim;
			horseAnim.MyPlayerNetwork = this;
		}
	}
	
	/// <summary>
	/// Writes and reads must stay in the same order and with the same types: position, rotation,
	/// progress times 100, checkpoint ID.
	/// </summary>
	private void OnPhotonSerializeView( PhotonStream stream, PhotonMessageInfo info )
	{
		if ( b_initialized )
		{
			if ( stream.isWriting )
			{
				stream.SendNext(tr_followedObject.position);
				stream.SendNext(tr_followedObject.rotation);
				// Progress is sent scaled by 100, so 0.42 goes out as 42 and the reader divides it
				// back.
				stream.SendNext(timer.RaceProgress * 100f);
				stream.SendNext(timer.CheckpointID);
			}
			else
			{
				correctPlayerPos = (Vector3)stream.ReceiveNext();
				correctPlayerRot = (Quaternion)stream.ReceiveNext();
				timer.RaceProgress = (float)stream.ReceiveNext() / 100;
				timer.CheckpointID = (int)stream.ReceiveNext();
				
				// The first packet snaps the remote horse into place. Later packets are smoothed
				// in Update, so the horse does not glide in from its spawn point.
				if ( firstSync )
				{
					tr_followedObject.position = correctPlayerPos;
					tr_followedObject.rotation = correctPlayerRot;
					firstSync = false;
				}
			}
		}
	}
	
	private void Update()
	{
		if ( b_initialized && !IsLocalPlayer )
		{
			// Each frame closes about deltaTime*5 of the remaining gap. At 60 fps that is roughly
			// 8% of the distance per frame.
			tr_followedObject.position = Vector3.Lerp(tr_followedObject.position, correctPlayerPos, Time.deltaTime * 5);
			tr_followedObject.rotation = Quaternion.Lerp(tr_followedObject.rotation, correctPlayerRot, Time.deltaTime * 5);
		}
	}
	
	/// <summary>
	/// Each of these RPCs is called locally by the owner, which forwards it to Others. Remote
	/// copies receive it and apply it.
	/// </summary>
	[RPC]
	public void EventSetHorseType(string as_type)
	{
		// If the local player (me) calls this RPC send the signal to update the remote player(s)
		// If the remote player is calling this RPC call it localy on the remote player object
		if ( IsLocalPlayer )
		{
			photonView.RPC("EventSetHorseType", PhotonTargets.Others, as_type);
		}
		else
		{
			// The RPC can arrive before Start has found HorseMulti, so the setup waits for it.
			StartCoroutine( WaitForHorseSetup(as_type) );
		}
	}
	
	private IEnumerator WaitForHorseSetup( string as_type )
	{
		float f_timeOut = 0f;
		// After 10 s without horseSetup it warns once and gives up.
		while ( !horseSetup )
		{
			f_timeOut += 0.1f;
			yield return new WaitForSeconds(0.1f);
			
			if ( f_timeOut > 10f )
			{
				Debug.LogWarning("TimeOut on horse setup");
				yield break;
			}
		}
		
		horseSetup.Setup(as_type);
	}
	
	[RPC]
	public void EventSetLapTime(int ai_lap, float af_time)
	{
		// If the local player (me) calls this RPC send the signal to update the remote player(s)
		// If the remote player is calling this RPC call it localy on the remote player object
		if ( IsLocalPlayer )
		{
			photonView.RPC("EventSetLapTime", PhotonTargets.Others, ai_lap, af_time);
		}
		else
		{
			timer.SetRemoteLapTime(ai_lap, af_time);
		}
	}
	
	[RPC]
	public void EventHorseJump()
	{
		// If the local player (me) calls this RPC send the signal to update the remote player(s)
		// If the remote player is calling this RPC call it localy on the remote player object
		if ( IsLocalPlayer )
		{
			photonView.RPC("EventHorseJump", PhotonTargets.Others);
		}
		else
		{
			horseAnim.SetState( HorseAnimState.Jump );
		}
	}
	
	[RPC]
	public void EventHorseFinished(float af_finishTime)
	{
		// If the local player (me) calls this RPC send the signal to update the remote player(s)
		// If the remote player is calling this RPC call it localy on the remote player object
		if ( IsLocalPlayer )
		{
			// The owner records its own finish time before telling the others, so every client's
			// player list holds the same value.
			for ( int i = 0; i < Global.l_players.Count; i++ )
			{
				if ( Global.l_players[i].o_player == player )
				{
					Global.l_players[i].f_finishTime = af_finishTime;
					Global.l_players[i].s_formattedFinishTime = Global.TimeFromValueMinSec(af_finishTime);
				}
			}
			
			photonView.RPC("EventHorseFinished", PhotonTargets.Others, af_finishTime);
		}
		else
		{
			for ( int i = 0; i < Global.l_players.Count; i++ )
			{
				if ( Global.l_players[i].o_player == player )
				{
					Global.l_players[i].f_finishTime = af_finishTime;
					Global.l_players[i].s_formattedFinishTime = Global.TimeFromValueMinSec(af_finishTime);
				}
			}
		}
	}
}
