/*
 * Tracks one racer's laps in a networked race. StartTimer resets state and freezes the rigidbody;
 * Update unfreezes it and runs the clock once the game state is Race; checkpoint triggers advance
 * the laps. In Local mode the racer detects its own checkpoints and reports lap times and its
 * finish through PlayerNetwork. Remote copies get lap times through SetRemoteLapTime and return
 * whatever RaceProgress was last set to. Lap times are stored as cumulative values and turned into
 * per-lap durations for display.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
	private Transform tr;
	private TimerState state;
	private int currentLap;
	private float[] lapTimes;
	private float timeStarted;
	private float timer;
	private float _raceProgress;
	
	private Checkpoint checkpoint;
	private int _checkpointID;
	public int CheckpointID
	{
		get { return _checkpointID; }
		set
		{
			_checkpointID = value;
			// Wraps the index, so incrementing past the last checkpoint gives 0, which Track fills
			// with the finish line when one is marked.
			_checkpointID %= Track.Instance.checkpoints.Length;
			checkpoint = Track.Instance.checkpoints[_checkpointID];
		}
	}
	
	private PlayerNetwork myPlayerNetwork;
	public PlayerNetwork MyPlayerNetwork
	{
		get { return myPlayerNetwork; }
		set
		{
			myPlayerNetwork = value;
			this.name = "Player_" + myPlayerNetwork.PlayerName;
		}
	}
	
	private bool b_playerFrozen;
	
	private TimerMode _mode;
	public TimerMode Mode
	{
		get { return _mode; }
		set { _mode = value; }
	}
	
	public float CurrentPosition
	{
		get
		{
			if(Mode == TimerMode.Local)
			{
				return checkpoint.position + (checkpoint.length - (checkpoint.next.tr.position - tr.position).magnitude);
			}
			else
			{
				return 0;
			}
		}
	}
	
	public float RaceProgress
	{
		get
		{
			if(Mode == TimerMode.Local)
			{
				switch(state)
				{
				case TimerState.None:
					_raceProgress = 0f;
					break;
				case TimerState.Counting:
					// currentLap is 0-based here. Example: 3 laps of 300 m, at lap index 1 and 150
					// m, gives (300 + 150) / 900 = 0.5.
					_raceProgress = (currentLap * Track.Instance.length + this.CurrentPosition) / (Track.Instance.laps * Track.Instance.length);
					break;
				case TimerState.Ended:
					_raceProgress = 1f;
					break;
				}
			}
			
			return _raceProgress;
		}
		set { _raceProgress = value; }
	}
	
	void Awake()
	{
		tr = transform;
	}
	
	void OnFreezePlayer()
	{
		// Rotation is locked on all axes and position on X and Z, which leaves only vertical
		// movement while held at the start.
		this.rigidbody.constraints = 
			RigidbodyConstraints.FreezeRotationX | 
			RigidbodyConstraints.FreezeRotationY | 
			RigidbodyConstraints.FreezeRotationZ | 
			RigidbodyConstraints.FreezePositionX | 
			RigidbodyConstraints.FreezePositionZ;
		
		b_playerFrozen = true;
	}
	
	void OnUnfreezePlayer()
	{
		this.rigidbody.constraints = 
			RigidbodyConstraints.FreezeRotationX | 
			RigidbodyConstraints.FreezeRotationZ;
		
	}
	
	public void StartTimer()
	{
		Debug.Log("StartTimer");
		
		OnFreezePlayer();
		
		timer = 0f; 
		state = TimerState.Counting; 
		currentLap = 0; 
		lapTimes = new float[Track.Instance.laps]; 
		timeStarted = 0f; 
		CheckpointID = 0;
	}
	
	void Update()
	{
		// The clock and the unfreeze both wait until GameNetworkMgr reports GameState.Race, and
		// the unfreeze happens only on the first such frame.
		if(state == TimerState.Counting && GameNetworkMgr.instance.CurrentGameState == GameState.Race)
		{
			if(b_playerFrozen)
			{
				b_playerFrozen = false;
				OnUnfreezePlayer();
			}
			
			this.timer += Time.deltaTime;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(state == TimerState.Counting && Mode == TimerMode.Local)
		{
			if(other == checkpoint.next._collider)
			{
				// After this, checkpoint is the one just crossed, so the finish-line test below
				// applies to it.
				CheckpointID++;
				if(checkpoint.isFinishLine)
				{
					// timer is cumulative, so each entry holds the race time at the end of that
					// lap, not the lap's duration.
					SetLapTime(currentLap, timer);
					currentLap++;
					if(currentLap == lapTimes.Length) // Ended
					{
						currentLap--;
						state = TimerState.Ended;
						GameNetworkMgr.instance.OnSetStatus(PlayerNetwork_Status.HORSE_END_RACE);
						
						myPlayerNetwork.EventHorseFinished(timer);
					}
				}
			}
		}
	}
	
	public float GetLapTime(int ai_lap)
	{
		// Example: with lapTimes {40, 85, 0}, currentLap 2 and timer 100, lap 2 gives 100 - 85 =
		// 15, lap 1 gives 85 - 40 = 45, and lap 0 gives 40 - 0 = 40.
		float currentLapTime = (lapTimes[ai_lap] == 0 && ai_lap == currentLap) ? timer : lapTimes[ai_lap];
		float previousLapTime = (ai_lap == 0) ? timeStarted : lapTimes[ai_lap-1]; 
		return currentLapTime - previousLapTime;
	}
		
	private void SetLapTime(int ai_lap, float af_time)
	{
		if(Mode == TimerMode.Local)
		{
			lapTimes[ai_lap] = af_time;
			myPlayerNetwork.EventSetLapTime(ai_lap, af_time);
		}
	}
	
	/// <summary>
	/// For remote racers, each received time advances the lap, and the race ends when the last
	/// entry is filled.
	/// </summary>
	public void SetRemoteLapTime(int ai_lap, float af_time)
	{
		lapTimes[ai_lap] = af_time;
		currentLap++;
		if(currentLap == lapTimes.Length)
		{
			currentLap--;
			state = TimerState.Ended;
		}
	}
	
	private static int drawPos;
	private static int drawedFrame = 0;
	private void OnGUI()
	{
		if(state != TimerState.Counting)
			return;
		
		if(drawedFrame != Time.frameCount)
		{
			if(Event.current.type == EventType.Repaint)	
			{
				drawedFrame = Time.frameCount;
				drawPos = 0;
			}
		}
		
		if(Track.Instance && checkpoint)
		{
			// draw race progress
			DrawRaceProgress(new Rect(0, drawPos * 25 + 20, 550, 20));
			drawPos++;
		}
	}
	
	public void DrawRaceProgress(Rect ar_rect)
	{
		// Set name box
		GUI.Box(new Rect(ar_rect.x, ar_rect.y, 100, ar_rect.height), 
			myPlayerNetwork.PlayerName);
		
		// shift right and expand race progress box
		ar_rect.x += 100;
		ar_rect.width -= 100;
		
		// Draw laps
		float f_wLap = 1.0f / Track.Instance.laps;
		for(int i = 0; i < Track.Instance.laps; i++)
		{
			GUI.Box(new Rect(ar_rect.x+(i*ar_rect.width*f_wLap), ar_rect.y, ar_rect.width*f_wLap, ar_rect.height), 
				Global.TimeFromValueMinSec(GetLapTime(i)));
		}
				
		// draw overal progress
		GUI.Box(new Rect(ar_rect.x, ar_rect.y, ar_rect.width*this.RaceProgress, ar_rect.height), string.Empty);
	}	

	void OnDrawGizmos()
	{
		if(checkpoint)
		{
			Gizmos.DrawSphere(checkpoint.transform.position, 0.5f);
		}
	}
}
