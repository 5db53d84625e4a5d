/*
 * Times one racer. Once a Track instance exists it resets lap state, then walks the linked
 * checkpoints on trigger hits, records lap times at the finish line and flags the finish after the
 * last lap. Only instances with isMine track checkpoints themselves; the others return the stored
 * f_currentPosition and f_raceProgress. Every instance draws a progress bar, stacked with the
 * others through shared static row counters, and the owning instance also draws a stats panel.
 */
using UnityEngine;
using System.Collections;

public class Competitior : MonoBehaviour
{
	public GameObject[] go_eventListener;
	
	internal bool isMine;
	internal bool started;
	internal bool finished;
	
	internal bool paused;
	
	internal int lap;
	internal float totalTime;
	internal float lapTime;
	internal float lastLapTime;
	internal float checkpointTime;
	internal float[] lapTimes;
	
	private Checkpoint curChk;
	private Collider nextCollider;
	
	private Transform tr;
	
	internal float f_currentPosition, f_raceProgress;
	
	void Awake()
	{
		tr = transform;
	}
	
	IEnumerator Start()
	{	
		Debug.Log("Competitor start.");
		// Track.Instance is assigned in Track.Start, which may run after this Start, so the reset
		// waits frame by frame until checkpoints exist.
		while(Track.Instance == null)
		{
			yield return null;
		}
		Reset_();
		started = true;
	}
	
	void Update()
	{
		if(started && !finished && !paused)
		{
			totalTime += Time.deltaTime;
			lapTime += Time.deltaTime;
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Only the collider of the checkpoint after the current one counts, so checkpoints must be
		// crossed in order and re-entering the current one does nothing.
		if(isMine && started && !finished && other == nextCollider)
		{
			curChk = curChk.next;
			nextCollider = curChk.next.collider;
			if(curChk.isFinishLine)
			{
				lastLapTime = lapTime;
				lapTimes[lap-1] = lapTime;
				
				// notify event listener/s
				foreach(GameObject cur in go_eventListener)
				{
					cur.SendMessage("OnLapFinished", SendMessageOptions.DontRequireReceiver);
				}
				
				lapTime = 0;
				// lap is 1-based. After the final lap it is held at Track.Instance.laps, so the
				// display never shows more than the lap count.
				lap++;
				if(lap > Track.Instance.laps)
				{
					lap = Track.Instance.laps;
					finished = true;
				}
			}
			else
			{
				checkpointTime = lapTime;
			}
		}
	}
	
	/// <summary>
	/// Gives the distance along the track as the current checkpoint's start offset plus the part of
	/// its segment already covered. Example: position 100, segment length 20 and 5 m left to the
	/// next checkpoint give 100 + (20 - 5) = 115.
	/// </summary>
	private float CurrentPosition()
	{
		if(isMine)
			return curChk.position + (curChk.length - (curChk.next.tr.position - tr.position).magnitude);
		else
			return f_currentPosition;
	}
	
	public float RaceProgress()
	{
		if(isMine)
		{
			if(!started)
			{
				return 0;
			}
			else
			{
				if(!finished)
				{
					// Completed laps plus the current distance, divided by the whole race
					// distance. Example: 3 laps of 300 m, on lap 2 at 150 m, gives (300 + 150) /
					// 900 = 0.5.
					return ((lap-1) * Track.Instance.length + CurrentPosition()) / (Track.Instance.laps * Track.Instance.length);
				}
				else
				{
					return 1;
				}
			}
		}
		else
		{
			return f_raceProgress;
		}
	}

	private void Reset_()
	{
		Debug.Log("reset");
		curChk = Track.Instance.checkpoints[0];
		nextCollider = curChk.next.collider;
		
		started = false;
		finished = false;
		
		lap = 1;
		totalTime = 0;
		lapTime = 0;
		lastLapTime = 0;
		checkpointTime = 0;
		
		// inizialize lapTimes
		lapTimes = new float[Track.Instance.laps];
	}

	private void OnLapFinished(int lap, float time)
	{
		this.lap = lap;
		lapTimes[lap-1] = time;
		Debug.Log(string.Format("onLapFinished lap: {0} time: {1:0.00}", lap, time));
	}
	
	private static int drawPos;
	private static int drawedFrame = 0;
	private void OnGUI()
	{
		// drawPos is shared by all instances. It resets on the first Repaint of each frame, and
		// each instance then takes the next 25-pixel row.
		if(drawedFrame != Time.frameCount)
		{
			if(Event.current.type == EventType.Repaint)	
			{
				drawedFrame = Time.frameCount;
				drawPos = 0;
			}
		}
		
		if(Track.Instance && curChk)
		{
			// draw race progress
			DrawRaceProgress(new Rect(0, drawPos * 25 + 20, 550, 20));
			drawPos++;
			
			// draw stats
			if(isMine)
			{
				DrawStats(new Rect(Screen.width-200, 0, 200, 300));
			}
		}
	}
	
	public void DrawStats(Rect ar_rect)
	{
		GUI.Box(ar_rect, string.Empty);
		GUILayout.BeginArea(ar_rect);
	
		GUILayout.Label(string.Format("Laps {0}/{1}", lap, Track.Instance.laps));
		GUILayout.Label(string.Format("Time: {0:0.000}", FmtTime(totalTime))); 
		GUILayout.Label(string.Format("Lap time: {0:0.000}", FmtTime(lapTime)));
		GUILayout.Label(string.Format("Last lap time: {0:0.000}", FmtTime(lastLapTime)));
		GUILayout.Label(string.Format("Checkpoint time: {0:0.000}", FmtTime(checkpointTime)));

		GUILayout.Label("-----------------");
		
		for(int i = 0; i < lapTimes.Length; i++)
		{
			if(lapTimes[i] > 0)
			{
				GUILayout.Label(string.Format("Lap {0}: {1:0.000}", i + 1, FmtTime(lapTimes[i])));
			}
		}

		GUILayout.EndArea();	
	}
	
	public void DrawRaceProgress(Rect ar_rect)
	{
		// Set name box
		GUI.Box(new Rect(ar_rect.x, ar_rect.y, 100, ar_rect.height), "name");
		
		// shift right and expand race progress box
		ar_rect.x += 100;
		ar_rect.width -= 100;
		
		// Draw laps
		float f_wLap = 1.0f / Track.Instance.laps;
		for(int i = 0; i < Track.Instance.laps; i++)
		{
			GUI.Box(new Rect(ar_rect.x+(i*ar_rect.width*f_wLap), ar_rect.y, ar_rect.width*f_wLap, ar_rect.height), 
				(lapTimes[i] > 0) ? FmtTime(lapTimes[i]) : string.Empty);
		}
				
		// draw overal progress
		GUI.Box(new Rect(ar_rect.x, ar_rect.y, ar_rect.width*this.RaceProgress(), ar_rect.height), string.Empty);
	}	
	
	void OnDrawGizmos()
	{
		if(curChk)
		{
			Gizmos.DrawSphere(curChk.transform.position, 0.5f);
		}
	}
	
	/// <summary>
	/// Formats seconds as minutes:seconds with two decimals, so 65.25 becomes "01:05.25"; zero or
	/// negative times show a dash pattern.
	/// </summary>
	string FmtTime(float t)
	{
		string _t = "--:--:--";
		if(t > 0)
		{
			float sec = Mathf.Repeat(t, 60);
			int minut = Mathf.FloorToInt((t / 60));
			_t = string.Empty + minut.ToString("d2") + ":" + ((sec < 10) ? "0" : string.Empty) + sec.ToString("f2");
		}
		return _t;
	}
}
