/// <summary>
/// A timer's state: None, Counting or Ended.
/// </summary>
public enum TimerState { None, Counting, Ended }
