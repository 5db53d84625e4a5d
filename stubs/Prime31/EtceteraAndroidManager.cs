// Stand-in for Prime31's EtceteraAndroidManager: the review dialog's three answers as events.
using System;

public static class EtceteraAndroidManager
{
	public static event Action askForReviewWillOpenMarketEvent, askForReviewRemindMeLaterEvent, askForReviewDontAskAgainEvent;
	internal static void RaiseOpenMarket() { askForReviewWillOpenMarketEvent?.Invoke(); }
	internal static void RaiseRemindMeLater() { askForReviewRemindMeLaterEvent?.Invoke(); }
	internal static void RaiseDontAskAgain() { askForReviewDontAskAgainEvent?.Invoke(); }
}
