/// <summary>
/// Control modes for a racer; only LocalPlayer is defined here.
/// </summary>
public enum ChrControl { LocalPlayer }
