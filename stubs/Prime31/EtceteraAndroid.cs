// Stand-in for Prime31's EtceteraAndroid plug-in: the review dialog, drawn as a GUI window.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void askForReviewNow(string title, string message, bool isTest)
	{
		var dialog = new GameObject("ReviewDialog").AddComponent<PluginWindow>();
		dialog.title = title;
		dialog.lines = new[] { message };
		dialog.buttons = new[] { "Rate it now", "Remind me later", "Don't ask again" };
		dialog.answers = new System.Action[] { EtceteraAndroidManager.RaiseOpenMarket, EtceteraAndroidManager.RaiseRemindMeLater, EtceteraAndroidManager.RaiseDontAskAgain };
	}
}
