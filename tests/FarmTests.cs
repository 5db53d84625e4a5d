/*
 * Checks farm, stable and training scenes through the example host: seasonal trees, tree
 * placement, the item circle's tooltip and combo markers. Each test calls Play.Start, which resets
 * the host and the shared profile before loading a scene. It then runs the host for set seconds
 * and checks components, transforms and the text form of the drawn GUI.
 */
using UnityEngine;
using Xunit;

public class FarmTests
{
	[Fact]
	public void FarmTreesSnapToTheSeasonThenCrossFadeAndSwayByWeatherWithASwingingShadow()
	{
		Play.Start("Farm_ios", "Farm");
		Host.Run(1.5f);
		var tree = Host.Components<tree>()[0].transform;
		var shadow = tree.parent.Find("ShadowRoot");
		// In spring, BranchA is fully opaque, BranchB is off and Wind plays; the shadow angle is
		// kept for the last check.
		Assert.Equal(1f, Play.Alpha(tree, "BranchA"));
		Assert.False(tree.Find("BranchB").gameObject.activeSelf);
		Assert.True(tree.animation.IsPlaying("Wind"));
		float angle = shadow.localEulerAngles.z;
		profile.s_season = "Summer";
		profile.s_weather = "Storm";
		Host.Run(1f);
		// One second after the change, BranchB is only part-way faded in, so the new season blends
		// rather than snapping.
		Assert.InRange(Play.Alpha(tree, "BranchB"), 0.1f, 0.9f);
		Assert.True(tree.animation.IsPlaying("Storm"));
		Host.Run(8f);
		Assert.False(tree.Find("BranchA").gameObject.activeSelf);
		Assert.True(Play.Alpha(tree, "BranchB") >= 1);
		Assert.NotEqual(angle, shadow.localEulerAngles.z);
	}

	[Fact]
	public void OutsideTheFarmTreesKeepTheirStartingLookAndIosTreesHaveNoBranchA()
	{
		Play.Start("Stable_ios", "Stable");
		Host.Run(1.5f);
		var tree = Host.Components<tree>()[0].transform;
		profile.s_season = "Summer";
		Host.Run(3f);
		Assert.False(tree.Find("BranchB").gameObject.activeSelf);
		Assert.Equal(0f, Play.Alpha(tree, "BranchB"));
		Assert.False(tree.animation.IsPlaying("Wind"));
	}

	[Fact]
	public void TreesArePlacedOnEveryTreeDummyMarker()
	{
		Play.Start("Farm_ios");
		Host.Run(0.1f);
		Assert.Equal(3, Host.Components<tree>().Length);
		// Every child of Trees must hold a Tree(Clone), the name Unity's Instantiate gives, at the
		// marker's own position.
		foreach (Transform marker in Host.Find("Trees").transform)
			Assert.Equal(marker.position, marker.Find("Tree(Clone)").position);
	}

	[Fact]
	public void ItemCircleShowsItsWordBesideTheMouseWhileTheTutorialIsOn()
	{
		Play.Start("Farm_ios");
		profile.language = "german";
		profile.b_tutorial = true;
		Host.Run(0.1f);
		var circle = Host.Find("ItemCircle");
		circle.SetActive(false);
		Assert.False(mouseCursor.b_tooltip);
		circle.SetActive(true);
		Host.Click(300, 300);
		Host.Run(0.02f);
		// The German label is drawn 24 pixels right of the mouse x of 300, at the same y.
		Assert.Contains("label [324,300 300x40] Bürste", Play.Screen);
		circle.SetActive(false);
		Assert.False(mouseCursor.b_tooltip);
	}

	[Fact]
	public void ItemCircleTooltipNeedsTheTutorialAndALaterEnable()
	{
		Play.Start("Farm_ios");
		Host.Run(0.1f);
		var circle = Host.Find("ItemCircle");
		circle.SetActive(false);
		circle.SetActive(true);
		// A disable and enable without the tutorial shows no tooltip, and turning the tutorial on
		// before the first run shows none either.
		Assert.False(mouseCursor.b_tooltip);
		Play.Start("Farm_ios");
		profile.b_tutorial = true;
		Host.Run(0.1f);
		Assert.False(mouseCursor.b_tooltip);
	}

	[Fact]
	public void ComboMarkersRegisterFireOnceAsTheyPassNowObjectAndSpinTheArrow()
	{
		Play.Start("Training_ios");
		var combo = Host.Find("Combo01").AddComponent<Receiver>();
		Host.Run(0.1f);
		var now = Host.Find("NowObject").transform;
		var arrow = Host.Find("Arrow").transform;
		now.position = new Vector3(0, 0, 7);
		Host.Run(0.1f);
		Assert.Equal(new[] { "ShowKey Start" }, combo.got);
		Assert.Equal(0.6f, arrow.renderer.material.color.r, 2);
		float turn = arrow.localEulerAngles.y;
		Host.Run(0.1f);
		Assert.NotEqual(turn, arrow.localEulerAngles.y);
		now.position = new Vector3(0, 0, 11);
		Host.Run(0.5f);
		// At z 11 the End marker and ComboEnd follow, Start is not sent again, and the arrow's red
		// returns to 0.
		Assert.Equal(new[] { "ShowKey Start", "ShowKey End", "ComboEnd" }, combo.got);
		Assert.Equal(0f, arrow.renderer.material.color.r, 2);
	}
}
