// Stand-in for Prime31's GPGManager: the Play Games sign-in events.
using System;

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent, authenticationFailedEvent;
	internal static void RaiseAuthenticationSucceeded(string player) { authenticationSucceededEvent?.Invoke(player); }
}
