using UnityEngine;

public class Track : MonoBehaviour
{
	private static Track _instance;
	public static Track Instance
	{
		get{ return _instance; }
	}
	
	public int laps = 3;
	internal Checkpoint[] checkpoints;
	internal float length;
	
	void Start()
	{
		// Only the first Track to start becomes the instance. Later ones just log a message.
		if(_instance == null)
		{
			_instance = this;
			Checkpoint[] chk = GetComponentsInChildren<Checkpoint>();
			checkpoints = new Checkpoint[chk.Length];
			
			//Start from the finish line checkpoint and order the checkpoints
			//by following each checkpoint's next reference.
			Checkpoint startChk = chk[0];
			// If no checkpoint is flagged as the finish line, ordering starts from whichever
			// checkpoint GetComponentsInChildren returned first.
			foreach(Checkpoint curChk in chk)
			{
				if(curChk.isFinishLine)
				{
					startChk = curChk;
					break;
				}
			}
			
			// Following next exactly chk.Length times assumes the loop visits every child
			// checkpoint once.
			for(int i = 0; i < chk.Length; i++)
			{
				checkpoints[i] = startChk;
				startChk = startChk.next;
			}
			
			// calculate track length:
			length = 0;
			
			int _n = 0;
			for(int i = 0; i < checkpoints.Length; i++)
			{
				// The last checkpoint measures back to the first one, so length is a full closed
				// lap.
				if (i+1 == checkpoints.Length)
					_n = 0;
				else
					_n = i+1;
				
				checkpoints[i].position = length;
				checkpoints[i].direction = checkpoints[_n].tr.position - checkpoints[i].tr.position;
				checkpoints[i].length = checkpoints[i].direction.magnitude;	// distance between this checkpoint and the next one in meters
				checkpoints[i].direction.Normalize();						// normalize vector to 1 meter long
				
				length += checkpoints[i].length;
			}
			
			Debug.Log("Track length: " + length.ToString("f2") + "m");
		}
		else
		{
			Debug.Log("Already have a Track instance!", gameObject);
		}
	}
}
