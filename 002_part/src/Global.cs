using UnityEngine;
using System.Collections.Generic;

public class Global
{
	public static List<SMCMultiPlayer> l_players = new List<SMCMultiPlayer>();
	
	/// <summary>
	/// Whole minutes and seconds as "mm:ss", e.g. 75.5 s gives "01:15".
	/// </summary>
	public static string TimeFromValueMinSec(float af_value)
	{
		int i_seconds = Mathf.FloorToInt(af_value);
		return (i_seconds / 60).ToString("00") + ":" + (i_seconds % 60).ToString("00");
	}
}
