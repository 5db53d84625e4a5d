// Stand-in for Prime31's PlayGameServices plug-in (Google Play Games): signing in always succeeds,
// unlocked achievement ids are kept, and showAchievements lists them in a GUI window.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	static List<string> unlocked = new List<string>();

	static PlayGameServices() { Host.OnReset += unlocked.Clear; }

	public static void init(string clientID, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews) { }
	public static void authenticate() { GPGManager.RaiseAuthenticationSucceeded("Player"); }
	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) { if (!unlocked.Contains(achievementId)) unlocked.Add(achievementId); }
	public static void showAchievements()
	{
		var window = new GameObject("AchievementsWindow").AddComponent<PluginWindow>();
		window.title = "Achievements";
		window.lines = unlocked.ToArray();
		window.buttons = new[] { "Close" };
		window.answers = new System.Action[] { () => { } };
	}
}
