using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene of the example host on a clean engine and game state.
static class Play
{
	public static void Start(string scene, string building = "")
	{
		Host.Reset();
		Scenes.Register();
		profile.language = "english";
		profile.currentBuilding = building;
		profile.b_tutorial = profile.b_newGame = profile.b_ready = false;
		profile.s_season = "Spring";
		profile.s_weather = "Sunny";
		profile.i_seconds = 0;
		dictionary.s_language = "";
		mouseCursor.SetTooltip(false, "");
		Host.Load(scene);
	}

	public static string Screen { get { return Host.ScreenText(); } }

	public static void ChooseEnglish() { Host.Run(0.1f); Host.Click(100, 560); Host.Run(0.5f); }

	public static Timer Racer(bool local) { return Host.Components<Timer>().First(t => (t.Mode == TimerMode.Local) == local); }

	// Starts the race and rides in a circle for the given seconds.
	public static Timer Ride(float seconds, float turn = 1)
	{
		Start("Race");
		Host.Run(3.1f);
		Host.Axis("Vertical", 1);
		Host.Axis("Horizontal", turn);
		Host.Run(seconds);
		return Racer(true);
	}

	public static float Alpha(Transform tree, string part) { return tree.Find(part).renderer.material.color.a; }
}

// Receives the messages that the game's missing scripts would.
public class Receiver : MonoBehaviour
{
	public List<string> got = new List<string>();
	void ShowCounter() { got.Add("ShowCounter"); }
	void ShowKey(GameObject key) { got.Add("ShowKey " + key.name); }
	void ComboEnd() { got.Add("ComboEnd"); }
}
