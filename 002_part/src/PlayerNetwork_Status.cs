/// <summary>
/// Player status sent to GameNetworkMgr, which ends the race on HORSE_END_RACE.
/// </summary>
public enum PlayerNetwork_Status { HORSE_END_RACE }
