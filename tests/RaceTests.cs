/*
 * Runs the networked race scene: spawning, speed rules, hurdles, slowing ground, horse animation,
 * checkpoints and laps, the remote copy, camera, chariot, routes, the Rate App prompt,
 * achievements and orientation. Play.Ride starts the race, waits 3.1 s and then holds throttle and
 * a turn, so most tests begin while riding. Speeds are checked against 15 for normal riding, 20
 * after a boost and 10 when slowed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Joins the HorseMesh child names with commas, so two racers can be compared for the same
	/// horse look.
	/// </summary>
	static string Meshes(Timer racer)
	{
		return string.Join(",", racer.transform.Find("Superhorse").Find("HorseMesh").Cast<Transform>().Select(t => t.name));
	}

	[Fact]
	public void JoiningSpawnsTheLocalRacerAtItsSlotWithCameraAndInputAndSendsItsHorseToTheOtherClient()
	{
		Play.Start("Race");
		Host.Run(0.5f);
		var local = Play.Racer(true);
		var remote = Play.Racer(false);
		Assert.Equal(new Vector3(0, 0, 2), local.transform.position);
		Assert.Same(local.transform.Find("CameraTarget"), Host.Components<SmoothFollowMulti>()[0].target);
		Assert.True(local.GetComponent<ChrPlayerInput>().enabled);
		Assert.False(remote.GetComponent<ChrPlayerInput>().enabled);
		Assert.True(remote.rigidbody.isKinematic);
		// The local horse has three mesh parts, and the remote copy shows the same names.
		Assert.Equal(3, Meshes(local).Split(',').Length);
		Assert.Equal(Meshes(local), Meshes(remote));
		// A player who joins after another left gets an ID past the start positions.
		PhotonNetwork.player = new PhotonPlayer(3, "Player 3");
		PhotonNetwork.Instantiate("PlayerNetwork", Vector3.zero, Quaternion.identity, 0);
		Host.Run(0.1f);
		Assert.Equal(4, Host.Components<Timer>().Length);
	}

	[Fact]
	public void RiderAcceleratesToNormalSpeedTurnsBrakesAndCanAutoAccelerate()
	{
		var racer = Play.Ride(2f, 0);
		var controller = racer.GetComponent<ChrController>();
		// After 2 s of straight throttle the speed settles at 15, drawn as 15.0 with a 150-wide
		// bar under it.
		Assert.Equal(15f, controller.CurrentSpeed, 3);
		Assert.Contains("label [20,706 280x25] 15.0", Play.Screen);
		Assert.Contains("box [20,728 150x20]", Play.Screen);
		Host.Axis("Horizontal", 1);
		Host.Run(0.5f);
		Assert.InRange(racer.transform.eulerAngles.y, 5f, 30f);
		Host.Axis("Vertical", -1);
		Host.Run(0.5f);
		// Half a second of braking takes the speed from 15 to about 10.
		Assert.InRange(controller.CurrentSpeed, 9.5f, 10.5f);

		Host.Click(30, 30);
		Host.Run(0.1f);
		// The top-left button stores AutoAccelerate as 1. A new race with that setting reaches 15
		// without the Ride helper's throttle.
		Assert.Equal(1, PlayerPrefs.GetInt("AutoAccelerate"));
		Play.Start("Race");
		PlayerPrefs.SetInt("AutoAccelerate", 1);
		Host.Run(5f);
		Assert.Equal(15f, Play.Racer(true).GetComponent<ChrController>().CurrentSpeed, 3);
	}

	[Fact]
	public void BrakingSlowsAtTheCapAndAboveItTheSpeedEasesDown()
	{
		var racer = Play.Ride(2f, 0);
		var controller = racer.GetComponent<ChrController>();
		racer.SendMessage("ObstacleSuccess");
		Host.Run(1.5f);
		Assert.Equal(20f, controller.CurrentSpeed, 3);
		Host.Run(0.6f);
		Host.Axis("Vertical", -1);
		Host.Run(0.1f);
		// ObstacleSuccess lifts the speed to 20. Braking for 0.1 s then keeps it above 15, so
		// above normal speed it eases down instead of dropping.
		Assert.InRange(controller.CurrentSpeed, 15.01f, 19.9f);
		Host.Run(0.6f);
		Assert.InRange(controller.CurrentSpeed, 9f, 14f);
	}

	[Theory]
	[InlineData(false, 10, 10)]
	[InlineData(true, 15.5, 20)]
	public void HittingTheHurdleSlowsAndJumpingOverItBoosts(bool jump, float min, float max)
	{
		// Circling for 2.6 s brings the racer to the hurdle. Without a jump the speed drops to
		// exactly 10; with a Space jump it stays between 15.5 and 20.
		var racer = Play.Ride(2.6f);
		if (jump) Host.Key("Space");
		Host.Run(0.6f);
		Assert.InRange(racer.GetComponent<ChrController>().CurrentSpeed, min, max);
	}

	[Fact]
	public void SlowingGroundCapsTheSpeed()
	{
		var racer = Play.Ride(2f, 0);
		var mud = Host.Find("Mud").transform;
		mud.position = racer.transform.position + new Vector3(0, -0.49f, 10);
		mud.localScale = new Vector3(1, 1, 20);
		Host.Run(1.5f);
		// The mud's top is 0.49 below the racer and stretched 20 along z, and 1.5 s on it caps the
		// speed at 10.
		Assert.Equal(10f, racer.GetComponent<ChrController>().CurrentSpeed, 3);
	}

	[Fact]
	public void HorseAnimatesBySpeedAndJumpsWithARaisedColliderLoweredAfterwards()
	{
		var racer = Play.Ride(0, 0);
		var horse = racer.transform.Find("Superhorse").animation;
		var body = racer.transform.Find("Collider_Body");
		Host.Axis("Vertical", 0);
		Host.Run(0.1f);
		Assert.True(horse.IsPlaying("Idle1"));
		Host.Axis("Vertical", 1);
		Host.Run(1.5f);
		Assert.True(horse.IsPlaying("Gallop1"));
		Host.Key("Space");
		Host.Run(0.1f);
		Assert.True(horse.IsPlaying("Jump1"));
		// The jump lifts Collider_Body to 2.6. At 0.8 s it is partway down, and 0.5 s later it is
		// back at 1.35.
		Assert.Equal(2.6f, body.localPosition.y, 3);
		Host.Run(0.8f);
		Assert.InRange(body.localPosition.y, 1.4f, 2.5f);
		Host.Run(0.5f);
		Assert.Equal(1.35f, body.localPosition.y, 3);
		Assert.True(horse.IsPlaying("Gallop1"));
	}

	[Fact]
	public void TwoLapsOfCheckpointsRecordLapTimesProgressAndTheFinish()
	{
		var racer = Play.Ride(2.6f);
		Host.Key("Space");
		Host.Run(8f);
		Assert.Equal(2, racer.CheckpointID);
		Assert.InRange(racer.RaceProgress, 0.3f, 0.36f);
		Host.Run(20f);
		Assert.Equal(1f, racer.RaceProgress);
		Assert.InRange(racer.GetLapTime(0), 13f, 15.5f);
		Assert.InRange(racer.GetLapTime(1), 13f, 15.5f);
		var me = Global.l_players[0];
		Assert.Equal(racer.GetLapTime(0) + racer.GetLapTime(1), me.f_finishTime, 3);
		// The int cast truncates, so a 28.6 s finish reads 00:28. Two laps of 13 to 15.5 s each
		// always stay under a minute.
		Assert.Equal("00:" + (int)me.f_finishTime, me.s_formattedFinishTime);
		Assert.Equal(GameState.End, GameNetworkMgr.instance.CurrentGameState);
		Assert.Contains("Results", Play.Screen);
	}

	[Fact]
	public void CheckpointsCountOnlyInOrderAndTheFinishLineClosesALap()
	{
		var racer = Play.Ride(0.1f, 0);
		Host.Axis("Vertical", 0);
		// Only 1, 2, 3 and then the finish, 0, count. Each visit is 0.1 s on the marker and 0.1 s
		// away, so lap 0 of about 1.2 s covers the 0.1 s ride, five rounds and the first 0.1 s on
		// the finish.
		foreach (int checkpoint in new[] { 2, 1, 3, 2, 3, 0 })
		{
			racer.transform.position = Host.Find("Checkpoint" + checkpoint).transform.position;
			Host.Run(0.1f);
			racer.transform.position = new Vector3(100, 0, 100);
			Host.Run(0.1f);
		}
		Assert.Equal(0, racer.CheckpointID);
		Assert.InRange(racer.GetLapTime(0), 1.1f, 1.3f);
		Assert.InRange(racer.GetLapTime(1), 0.1f, 0.3f);
	}

	[Fact]
	public void SecondClientCopyFollowsTheStreamAndGetsJumpLapTimesAndFinish()
	{
		var racer = Play.Ride(2.6f);
		var copy = Play.Racer(false);
		Host.Key("Space");
		Host.Run(0.1f);
		// The copy on the other client starts the jump within 0.1 s. It then stays within 5 m of
		// the racer and matches its checkpoint and progress.
		Assert.True(copy.transform.Find("Superhorse").animation.IsPlaying("Jump1"));
		Host.Run(3f);
		Assert.InRange((copy.transform.position - racer.transform.position).magnitude, 0f, 5f);
		Assert.Equal(racer.CheckpointID, copy.CheckpointID);
		Assert.Equal(racer.RaceProgress, copy.RaceProgress, 1);
		Host.Run(30f);
		Assert.Equal(racer.GetLapTime(0), copy.GetLapTime(0));
		Assert.Equal(racer.GetLapTime(1), copy.GetLapTime(1));
		Assert.All(Global.l_players, p => Assert.True(p.f_finishTime > 20));
	}

	[Fact]
	public void RemoteHorseSetupGivesUpAfterItsTimeOut()
	{
		Play.Start("Race");
		// With Superhorse renamed to Pony before the first run, the remote horse setup cannot
		// complete, and exactly one timeout warning is logged within 12 s.
		GameNetworkMgr.instance.playerPrefab.transform.Find("Superhorse").name = "Pony";
		Host.Run(0.1f);
		Host.Components<PlayerNetwork>().First(p => !p.IsLocalPlayer).EventSetHorseType("Superhorse01");
		Host.Run(12f);
		Assert.Single(Host.log, "Warning: TimeOut on horse setup");
	}

	[Fact]
	public void CameraRisesAndWidensWithSpeedAndDropsUnderARoof()
	{
		var racer = Play.Ride(0, 0);
		var cam = Host.Find("Main Camera").transform;
		Host.Axis("Vertical", 0);
		Host.Run(3f);
		Assert.Equal(4f, cam.position.y, 1);
		Assert.Equal(40f, cam.camera.fieldOfView, 1);
		// Standing still, the camera sits at height 4 with a 40-degree view. A roof 3.25 above the
		// racer pulls it down to about 2.85; at full speed the view widens to 45.
		Host.Find("Roof").transform.position = racer.transform.position + new Vector3(0, 3.25f, 0);
		Host.Run(3f);
		Assert.InRange(cam.position.y, 2.8f, 2.9f);
		Host.Axis("Vertical", 1);
		Host.Run(4f);
		Assert.Equal(45f, cam.camera.fieldOfView, 1);
		// Without a CameraTarget child the camera follows the racer itself.
		Play.Start("Race");
		GameNetworkMgr.instance.playerPrefab.transform.Find("CameraTarget").name = "Target";
		Host.Run(3f);
		cam = Host.Find("Main Camera").transform;
		Assert.Same(Play.Racer(true).transform, cam.GetComponent<SmoothFollowMulti>().target);
		Assert.Equal(40f, cam.camera.fieldOfView, 0);
	}

	[Fact]
	public void ChariotPitchesToTheGroundItsWheelTurnsAndThePivotSitsBetweenGroundedPoints()
	{
		var racer = Play.Ride(0, 0).transform;
		var chariot = racer.Find("Chariot");
		Host.Axis("Vertical", 0);
		Host.Run(0.1f);
		Assert.Equal(0f, chariot.TransformDirection(Vector3.forward).y, 2);
		var bump = Host.Find("Mud").transform;
		bump.position = chariot.TransformPoint(0, 0, -2.5f) + new Vector3(0, -0.2f, 0);
		var front = racer.Find("FrontPoint");
		Host.Run(0.3f);
		// A bump 2.5 m behind and 0.2 down tilts the chariot's forward axis to a y of about -0.3.
		Assert.InRange(-chariot.TransformDirection(Vector3.forward).y, 0.25f, 0.35f);
		bump.position = front.position + new Vector3(0, -0.3f, 0);
		Host.Run(0.3f);
		Assert.Equal(0.2f, front.position.y, 2);
		Assert.Equal((front.position + racer.Find("RearPoint").position) / 2, racer.Find("Pivot").position);
		var wheel = chariot.Find("Wheel");
		var turn = wheel.localRotation;
		Host.Axis("Vertical", 1);
		Host.Run(0.5f);
		Assert.NotEqual(turn, wheel.localRotation);
		// Over open ground the rear tilts down no further than 30 degrees.
		Host.Find("Ground").SetActive(false);
		bump.gameObject.SetActive(false);
		Host.Run(0.1f);
		// A forward y of 0.5 is sin 30°.
		Assert.Equal(0.5f, chariot.TransformDirection(Vector3.forward).y, 2);
	}

	[Fact]
	public void OnlyTheSavedRouteIsActiveAndTheChoiceWrapsAround()
	{
		Host.Reset();
		Play.Start("Race");
		PlayerPrefs.SetInt("SelectedRoute", 1);
		// The scene is loaded again because Play.Start loaded it before SelectedRoute was set to
		// 1.
		Host.Load("Race");
		Assert.False(Host.Find("RouteA").activeSelf);
		Assert.True(Host.Find("RouteB").activeSelf);
		var selector = Host.Find("Routes").GetComponent<RouteSelector>();
		selector.SelectedRoute = 2;
		// Setting 2 stores 0 and -1 stores 1, so the choice wraps at both ends.
		Assert.Equal(0, PlayerPrefs.GetInt("SelectedRoute"));
		selector.SelectedRoute = -1;
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedRoute"));
	}

	[Fact]
	public void ReviewPromptOpensEveryThirdCallUntilRated()
	{
		Play.Start("Race");
		Host.Run(0.1f);
		var handler = Host.Find("ReviewHandler");
		for (int i = 1; i <= 6; i++)
		{
			handler.SendMessage("ShowReviewDialog");
			Host.Run(0.1f);
			// Only the third of six calls opens the centred window at (1024 - 500) / 2 = 262. The
			// click at (300, 500) inside it stores the rating, and later calls show nothing.
			Assert.Equal(i == 3, Play.Screen.Contains("window [262,234 500x300] Rate App"));
			if (i == 3) Host.Click(300, 500);
			Host.Run(0.1f);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("VersionRated_1.0"));
	}

	[Fact]
	public void AchievementsUnlockAfterSignInAndShow()
	{
		Play.Start("Race");
		var gpg = Host.Find("GPGHandler");
		gpg.SendMessage("ReportAchievement", "artery_smc_ac_01");
		Host.Run(1.6f);
		Assert.Contains("GPG -- authenticationSucceededEvent: Player", Host.log);
		gpg.SendMessage("ReportAchievement", "artery_smc_ac_02");
		gpg.SendMessage("OpenAchievements");
		Host.Run(0.1f);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_02", Play.Screen);
		// The achievement reported before sign-in finishes is not listed; only the one reported
		// afterwards appears.
		Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_01", Play.Screen);
	}

	[Fact]
	public void ScreenTurnsToLandscapeUnlessItIsAlreadyAndTheLightIsSteady()
	{
		Play.Start("Race");
		Host.Run(0.1f);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.Equal(0.2f, Host.Find("Light").GetComponent<Light>().intensity);
		Host.Reset();
		Scenes.Register();
		Input.deviceOrientation = DeviceOrientation.LandscapeRight;
		Host.Load("Race");
		// With the device already in LandscapeRight, a fresh load leaves the orientation Unknown.
		Assert.Equal(ScreenOrientation.Unknown, Screen.orientation);
	}
}
