/// <summary>
/// Marks a timer as Local or Remote.
/// </summary>
public enum TimerMode { Local, Remote }
