/*
 * Checks the title menu's language flags, the load and save slot menus and the level loader. Tests
 * set PlayerPrefs slot keys, click screen points and read the drawn GUI, where each line reads
 * kind [x,y wxh] text. The comments below trace those rectangles.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void ChoosingAFlagPlaysTheButtonThenSwitchesMenuProfileAndDictionary()
	{
		Play.Start("TitleMenu");
		Host.Run(0.1f);
		// Both flags lie on the row at y 560: x 380 picks French, and ChooseEnglish clicks x 100.
		// The language changes only after the button sound, so it is still English at 0.1 s.
		Host.Click(380, 560);
		Host.Run(0.1f);
		Assert.Equal("english", profile.language);
		Host.Run(0.4f);
		Assert.Equal("french", profile.language);
		Assert.Equal("french", dictionary.s_language);
		Assert.Contains("[sound] Button", Host.log);
		Assert.True(Host.Find("MainMenu").activeSelf && Host.Find("profile").activeSelf && Host.Find("MusicCenter").activeSelf);
		Assert.False(Host.Find("LanguageMenu").activeSelf);
	}

	[Fact]
	public void LoadMenuListsPlayTimeAndCharacterAndLoadsTheChosenSlotIntoTheFarm()
	{
		Play.Start("TitleMenu");
		foreach (var (key, value) in new[] { ("i_seconds2", "7500"), ("s_character2", "Boy"), ("s_season2", "Winter"), ("s_weather2", "Snow") })
			PlayerPrefs.SetString(key, value);
		Play.ChooseEnglish();
		Host.Find("LoadMenu").SetActive(true);
		Host.Run(0.1f);
		// Slot 2 holds 7500 s, shown as 02:05: 7500 / 3600 gives 2 hours, and the remaining 300 s
		// are 5 minutes. The 530-wide rows start at x 247, which centres them on 1024, and sit at
		// y 274, 354 and 434 for slots 0 to 2.
		Assert.Contains("button [247,434 530x70] 02:05", Play.Screen);
		Assert.Contains("image [331,434 64x64] Boy", Play.Screen);
		Assert.Contains("button(off) [247,274 530x70] Empty", Play.Screen);
		// y 460 falls in the slot 2 row, which runs from 434 to 504; one extra second may be
		// counted after the load.
		Host.Click(500, 460);
		Host.Run(2f);
		Assert.Equal("Farm_ios", Application.loadedLevelName);
		Assert.Equal("Winter", profile.s_season);
		Assert.InRange(profile.i_seconds, 7500, 7501);
	}

	[Fact]
	public void CharacterMenuSlotStartsANewGameAndThePauseMenuSavesIntoASlot()
	{
		Play.Start("TitleMenu");
		Play.ChooseEnglish();
		Host.Find("SaveMenu").SetActive(true);
		Host.Run(0.1f);
		// y 300 is in the slot 0 row. From the title menu this starts a new game instead of
		// saving, so i_seconds0 is never written.
		Host.Click(500, 300);
		Host.Run(0.5f);
		Assert.Contains("New Game.", Host.log);
		Assert.True(profile.b_newGame);
		Host.Run(1.5f);
		Assert.Equal("Stable_ios", Application.loadedLevelName);
		Assert.False(PlayerPrefs.HasKey("i_seconds0"));

		Application.LoadLevel("Farm_ios");
		Host.Run(0.1f);
		profile.b_ready = false;
		profile.i_seconds = 3725;
		Host.Find("SaveMenu").SetActive(true);
		Host.Run(0.1f);
		Host.Click(500, 380);
		Host.Run(0.5f);
		// y 380 picked slot 1, which stores the seconds and the character as strings.
		Assert.Equal("3725", PlayerPrefs.GetString("i_seconds1"));
		Assert.Equal("Girl", PlayerPrefs.GetString("s_character1"));
		Assert.True(Host.Find("PauseMenu").activeSelf);
		Assert.False(Host.Find("SaveMenu").activeSelf);
	}

	[Theory]
	[InlineData(768, 274, 354, 434)]
	[InlineData(640, 225, 295, 365)]
	public void SlotsShowHoursAndMinutesWholeHoursIncludedAndOnlyFilledSlotsLoad(int height, int first, int second, int third)
	{
		Play.Start("TitleMenu");
		PlayerPrefs.SetString("i_seconds0", "3600");
		PlayerPrefs.SetString("i_seconds1", "59");
		Play.ChooseEnglish();
		UnityEngine.Screen.height = height;
		Host.Find("MainMenu").SetActive(false);
		Host.Find("LoadMenu").SetActive(true);
		Host.Run(0.1f);
		// 3600 s shows as 01:00 and 59 s as 00:00, so part of a minute is dropped. The rows step
		// 80 pixels at height 768 and 70 at height 640.
		Assert.Contains("button [247," + first + " 530x70] 01:00", Play.Screen);
		Assert.Contains("button [247," + second + " 530x70] 00:00", Play.Screen);
		Assert.Contains("button(off) [247," + third + " 530x70] Empty", Play.Screen);
		// A click on an empty slot falls through to the full-screen back button.
		Host.Click(500, third + 10);
		Host.Run(0.1f);
		Assert.True(Host.Find("MainMenu").activeSelf);
		Assert.False(Host.Find("LoadMenu").activeSelf);
	}

	[Fact]
	public void LoaderFadesShowsATipLoadsTheIosSceneAndItsTutorialCallsBackOnClose()
	{
		Play.Start("Stable_ios");
		Host.Run(3.1f);
		profile.b_tutorial = profile.b_newGame = true;
		Host.Find("LevelLoader").SendMessage("LoadLevelName", "Stable");
		Host.Run(0.5f);
		// Before the level switches, the loader covers the full 1024x768 screen in black.
		Assert.Contains("texture [0,0 1024x768] Black", Play.Screen);
		Host.Run(1f);
		Assert.Equal("Stable_ios", Application.loadedLevelName);
		Assert.Equal("Stable", profile.currentBuilding);
		Assert.Contains("texture [32,64 960x640] LoadingScreen", Play.Screen);
		// The tip label is centred at (1024 - 900) / 2 = 62 and must hold translated text, never
		// the raw LoadingTip_ key.
		Assert.Matches(@"label \[62,666 900x95\] [A-Z][a-z]", Play.Screen);
		Assert.DoesNotContain("LoadingTip_", Play.Screen);
		var horseSelect = new GameObject("HorseSelect").AddComponent<Receiver>();
		Host.Run(2f);
		// The window is centred at (1024 - 600) / 2 = 212 and (768 - 500) / 2 = 134. The click at
		// y 584, near its bottom, closes it, and HorseSelect then gets ShowCounter.
		Assert.Contains("window [212,134 600x500] Stable", Play.Screen);
		Assert.Contains("A well groomed horse", Play.Screen);
		Host.Click(512, 584);
		Host.Run(0.1f);
		Assert.Equal(new[] { "ShowCounter" }, horseSelect.got);
		Assert.False(profile.b_newGame);
		Assert.DoesNotContain("window", Play.Screen);
	}

	[Fact]
	public void LoaderAddsIosButNotToTheTitleAndShowsTheFarmTutorialOnce()
	{
		Play.Start("Farm_ios");
		Host.Run(3.1f);
		var loader = Host.Find("LevelLoader");
		for (int i = 0; i < 2; i++)
		{
			profile.b_tutorial = true;
			loader.SendMessage("LoadLevelName", "Farm");
			Host.Run(4f);
			Assert.Equal("Farm_ios", Application.loadedLevelName);
			// The Farm tutorial window appears on the first load only, though b_tutorial is set
			// before each load.
			Assert.Equal(i == 0, Play.Screen.Contains("window [212,134 600x500] Farm"));
			Host.Click(512, 584);
		}
		loader.SendMessage("LoadLevelName", "TitleMenu");
		Host.Run(1.1f);
		// TitleMenu gets no _ios suffix.
		Assert.Equal("TitleMenu", Application.loadedLevelName);
	}
}
