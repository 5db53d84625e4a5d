/// <summary>
/// Phases GameNetworkMgr moves through, from waiting to the shown results.
/// </summary>
public enum GameState { Waiting, Countdown, Race, End }
