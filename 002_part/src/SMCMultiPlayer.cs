/// <summary>
/// One racer's entry in Global.l_players: its Photon player and finish time.
/// </summary>
public class SMCMultiPlayer
{
	public PhotonPlayer o_player;
	public float f_finishTime;
	public string s_formattedFinishTime = string.Empty;
	
	public SMCMultiPlayer(PhotonPlayer player)
	{
		o_player = player;
	}
}
