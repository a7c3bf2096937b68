// Jobs 1 to 6, 10 and 11: the splash and the menu, as the example runs them.
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from Play.Restart or Play.Menu, so saved settings and static fields from
/// earlier tests do not carry over. Play.Menu(false) restarts without wiping, so settings written
/// just before it must be read back by the menu.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Buttons are looked up by a two-digit name, so level 3 is LevelButton03 and level 30 is
	/// LevelButton30.
	/// </summary>
	static GameObject Button(int level) { return Scenes.Any(string.Format("LevelButton{0:00}", level)); }

	static Transform Part(int level, string part) { return Button(level).transform.FindChild(part); }

	[Fact]
	public void Splash_WaitsItsTimer_ThenAsksForTheMenu()
	{
		Play.Restart();
		Scenes.Load("Splash");
		// After 98 frames no scene has been requested, and by frame 102 the menu scene has, which
		// pins the splash's switch into that four-frame window.
		Play.Frames(98);
		Assert.Null(Application.requestedLevel);
		Play.Frames(4);
		Assert.Equal("LM_Menu", Application.requestedLevel);
		Scenes.Follow();
		Assert.NotNull(Play.Camera().GetComponent<MainMenuScript>());
	}

	[Fact]
	public void MenuStart_WritesDefaults_FadesTheIntro_ThenShowsTheMenuAndTheGrid()
	{
		Play.Restart();
		Scenes.Load(Scenes.Menu);
		// At 150 frames the intro is still showing, yet the defaults are already saved and
		// applied: tips on, 1280 wide, 720 high, 2x anti-aliasing and brightness 0.5.
		Play.Frames(150);
		Assert.True(Scenes.Any("_Splash").active);
		Assert.False(Scenes.Any("UIMainMenu").active);
		Assert.Equal(1, PlayerPrefs.GetInt("EnableTips"));
		Assert.Equal(1280, PlayerPrefs.GetInt("ScreenWidth"));
		Assert.Equal(720, Screen.height);
		Assert.Equal(2, QualitySettings.antiAliasing);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Brightness"));
		// By 240 frames in all the intro is gone, and the main menu, its pre-login part and the
		// camera's first audio source are live. Play.Menu waits the same 240 frames.
		Play.Frames(90);
		Assert.False(Scenes.Any("_Splash").active);
		Assert.True(Scenes.Any("UIMainMenu").active && Scenes.Any("BeforeUser").active);
		Assert.True(Play.Camera().GetComponents<AudioSource>()[0].isPlaying);
		// All 30 buttons exist, even though only chapter one's are shown later.
		for (int level = 1; level <= 30; level++)
			Assert.NotNull(Button(level));
		Assert.Equal("Hello World", Part(1, "LabelLevelName").GetComponent<UILabel>().text);
		// Level 1's par of 11.5 seconds is formatted as 00:11.50, and with no saved time its best
		// reads None. Level 30 shows empty time labels but still its name.
		Assert.Equal("Par Time: 00:11.50", Part(1, "LabelLevelParTime").GetComponent<UILabel>().text);
		Assert.Equal("Best: None", Part(1, "LabelLevelTime").GetComponent<UILabel>().text);
		Assert.Equal(string.Empty, Part(30, "LabelLevelTime").GetComponent<UILabel>().text);
		Assert.Equal(string.Empty, Part(30, "LabelLevelParTime").GetComponent<UILabel>().text);
		Assert.Equal("Order of Operations", Part(30, "LabelLevelName").GetComponent<UILabel>().text);
	}

	[Fact]
	public void MenuStart_LaterStartsReadTheSettingsBack()
	{
		// The first Play.Menu wipes and writes defaults, and the values set after it replace them.
		// Play.Menu(false) then starts again without wiping, so the menu has to read them back.
		Play.Menu();
		PlayerPrefs.SetInt("EnableTips", 0);
		PlayerPrefs.SetFloat("Brightness", 1f);
		PlayerPrefs.SetInt("ScreenWidth", 1920);
		PlayerPrefs.SetInt("ScreenHeight", 1080);
		PlayerPrefs.SetInt("Vsync", 0);
		PlayerPrefs.SetInt("AAQuality", 8);
		PlayerPrefs.SetInt("InvertCamVert", 1);
		PlayerPrefs.SetFloat("CameraSensX", 0.9f);
		PlayerPrefs.SetFloat("MenuMusicVolume", 0.5f);
		PlayerPrefs.SetInt("MetalSkinIndex", 1);
		PlayerPrefs.SetFloat("Level1Time", 11f);
		PlayerPrefs.SetFloat("Level2Time", 75.25f);
		PlayerPrefs.SetInt("Level2Unlocked", 1);
		MainMenuScript menu = Play.Menu(false);
		Assert.False(MainMenuScript.m_bTipBoxesEnabled);
		// Brightness 1 gives an ambient red of 100/255, about 0.392, so ambient light scales
		// brightness by 100/255.
		Assert.Equal(100f / 255f, RenderSettings.ambientLight.r, 4);
		Assert.Equal(1920, Screen.width);
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(8, QualitySettings.antiAliasing);
		Assert.True(MainMenuScript.m_bInvertCamVertical);
		Assert.Equal(0.9f, MainMenuScript.m_fCameraXSensitivity);
		Assert.Equal(0.5f, menu.m_MenuSong.volume);
		// MetalSkinIndex 1 puts the second metal material on the metal marble.
		Assert.Same(menu.m_MetalMaterials[1], menu.m_MetalMarble.renderer.material);
		UILabel best1 = Part(1, "LabelLevelTime").GetComponent<UILabel>(), best2 = Part(2, "LabelLevelTime").GetComponent<UILabel>();
		// Level 1's 11.00 is under the 11.50 par asserted above and shows green. Level 2's 75.25
		// seconds shows as 01:15.25, in red.
		Assert.Equal("Best: 00:11.00", best1.text);
		Assert.Equal(Color.green, best1.color);
		Assert.Equal("Best: 01:15.25", best2.text);
		Assert.Equal(Color.red, best2.color);
	}

	/// <summary>
	/// 75.25 is 1 minute and 15.25 seconds, so 01:15.25, and 605 is 10 minutes and 5 seconds, so
	/// 10:05.00. Minutes and seconds pad to two digits and hundredths always show.
	/// </summary>
	[Theory]
	[InlineData(11.5f, "00:11.50")]
	[InlineData(75.25f, "01:15.25")]
	[InlineData(9.6f, "00:09.60")]
	[InlineData(605f, "10:05.00")]
	public void FormatLevelTime_GivesMinutesSecondsAndHundredths(float time, string text)
	{
		Assert.Equal(text, MainMenuScript.FormatLevelTime(time));
	}

	[Fact]
	public void LevelSelect_PlayOpensChapterOne_ChaptersStep_ClickAsksForTheLevel_BackReturns()
	{
		Play.Menu();
		// Level 12 is unlocked after the menu started but before the level select opens, which the
		// click on level 12 below relies on.
		PlayerPrefs.SetInt("Level12Unlocked", 1);
		Play.Send("ShowModeSelection");
		Assert.True(Scenes.Any("NormalModeButton").active && Scenes.Any("HCModeButton").active);
		Play.Send("NormalModeClicked");
		Assert.True(Scenes.Any("UILevelSelect").active);
		Assert.False(Scenes.Any("UIMainMenu").active);
		// Chapter 1 shows buttons 1 to 10 only.
		Assert.Equal("Chapter 1: Rolling Solo", Play.Label("ChapterTitle").text);
		Assert.True(Button(10).active);
		Assert.False(Button(11).active);

		// Forward moves to chapter 2, which shows buttons 11 to 20, a back button, its own glow
		// colour and the _CubeBoxDusk backdrop.
		Assert.True(Scenes.Click(Scenes.Any("ChapterForwardButton")));
		Assert.Equal("Chapter 2: Dynamic Duos", Play.Label("ChapterTitle").text);
		Assert.Equal(new Color(1f, 156f / 255f, 158f / 255f, 211f / 255f), Scenes.Any("TitleGlowColor").GetComponent<UITiledSprite>().color);
		Assert.True(Button(11).active && Button(20).active && Scenes.Any("ChapterBackButton").active);
		Assert.False(Button(10).active || Button(21).active);
		Assert.True(Scenes.Any("_CubeBoxDusk").active);
		// The right bumper steps forward as the button did. On chapter 3, with buttons 21 to 30,
		// the forward button is expected hidden.
		Input.buttonsDown.Add("XboxRightBumper");
		Play.Frames(1);
		Assert.Equal("Chapter 3: Together at Last", Play.Label("ChapterTitle").text);
		Assert.True(Button(30).active);
		Assert.False(Button(20).active || Scenes.Any("ChapterForwardButton").active);
		Input.buttonsDown.Add("XboxLeftBumper");
		Play.Frames(1);
		Assert.Equal("Chapter 2: Dynamic Duos", Play.Label("ChapterTitle").text);

		// Clicking unlocked level 12 requests scene 12 and starts the load fade, which reads 0.63
		// alpha right after the click.
		Assert.True(Scenes.Click(Part(12, "LoadLevelButton").gameObject));
		Assert.Equal("12", Application.requestedLevel);
		Assert.Equal(0.63f, Scenes.Any("LevelLoadFade").GetComponent<UISlicedSprite>().alpha, 3);
		Application.requestedLevel = null;

		Play.Send("LeaveLevelSelect");
		Assert.True(Scenes.Any("UIMainMenu").active);
		Assert.False(Scenes.Any("UILevelSelect").active);
	}

	[Fact]
	public void LevelSelect_HardcoreKeepsItsOwnUnlocks_LockedLevelsTakeNoClick_TheStickSkipsThem()
	{
		Play.Menu();
		// Hardcore keeps separate unlock keys: Level3UnlockedHC opens level 3 there, while
		// Level2Unlocked opens level 2 only in normal mode.
		PlayerPrefs.SetInt("Level3UnlockedHC", 1);
		PlayerPrefs.SetInt("Level2Unlocked", 1);
		Play.Send("HCModeClicked");
		// A locked level shows its lock, half-faded art and no par time. Its click returns false
		// and no level is requested.
		Assert.True(Part(2, "LockTexture").GetComponent<UITexture>().enabled);
		Assert.Equal(0.5f, Part(2, "LoadLevelButton").FindChild("Texture").GetComponent<UITexture>().alpha);
		Assert.Equal(string.Empty, Part(2, "LabelLevelParTime").GetComponent<UILabel>().text);
		Assert.False(Scenes.Click(Part(2, "LoadLevelButton").gameObject));
		Assert.Null(Application.requestedLevel);
		Assert.False(Part(3, "LockTexture").GetComponent<UITexture>().enabled);

		// Selection starts on level 1. Two frames with the stick held right end on level 3, past
		// the locked level 2.
		Assert.Same(Part(1, "LoadLevelButton").gameObject, UICamera.selectedObject);
		Input.axes["Xbox_LeftStick_Hor"] = 1f;
		Play.Frames(2);
		Assert.Same(Part(3, "LoadLevelButton").gameObject, UICamera.selectedObject);

		Play.Send("LeaveLevelSelect");
		Play.Send("NormalModeClicked");
		// The same level 2 is open in normal mode, and its click requests scene 2.
		Assert.False(Part(2, "LockTexture").GetComponent<UITexture>().enabled);
		Assert.True(Scenes.Click(Part(2, "LoadLevelButton").gameObject));
		Assert.Equal("2", Application.requestedLevel);
	}

	[Fact]
	public void LevelSelect_HoverLightsAButton_AndCtrlUUnlocksEveryLevel()
	{
		Play.Menu();
		Play.Send("NormalModeClicked");
		// Hovering level 4 for 10 frames turns off its white glow and brings its coloured glow to
		// full alpha, while level 1 keeps its white glow. Ending the hover turns the white glow
		// back on at once.
		Part(4, "LoadLevelButton").gameObject.SendMessage("OnHover", true);
		Play.Frames(10);
		Assert.False(Part(4, "LevelButtonGlowWhite").GetComponent<UISlicedSprite>().enabled);
		Assert.True(Part(1, "LevelButtonGlowWhite").GetComponent<UISlicedSprite>().enabled);
		Assert.Equal(1f, Part(4, "LevelButtonGlow").GetComponent<UISlicedSprite>().alpha);
		Part(4, "LoadLevelButton").gameObject.SendMessage("OnHover", false);
		Assert.True(Part(4, "LevelButtonGlowWhite").GetComponent<UISlicedSprite>().enabled);

		Play.Send("LeaveLevelSelect");
		// Level 9 is locked again first, so one frame with Ctrl and U down is seen setting it to 1
		// and playing the unlock sound.
		PlayerPrefs.SetInt("Level9Unlocked", 0);
		Input.keysDown.Add(KeyCode.LeftControl);
		Input.keysDown.Add(KeyCode.U);
		Play.Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Level9Unlocked"));
		Assert.True(Play.Camera().GetComponent<MainMenuScript>().m_UnlockLevelsSound.isPlaying);
	}

	[Fact]
	public void Options_ShowSavedStates_SwitchTabs_SaveEachSetting_ApplyVideo_AndCredits()
	{
		// The two wipes and Play.Menu(false) leave only defaults plus HideCursor=1, so the options
		// are checked against known saved values.
		PlayerPrefs.DeleteAll();
		Play.Menu();
		PlayerPrefs.SetInt("HideCursor", 1);
		Play.Menu(false);
		Play.Send("OptionsButtonClicked");
		// The options open on the audio tab, with the default 1280x720 and 2x MSAA labels and the
		// saved cursor setting shown as checked.
		Assert.True(Scenes.Any("AudioElements").active);
		Assert.False(Scenes.Any("VideoElements").active);
		Assert.Equal("1280x720", Play.Label("ResolutionLabel").text);
		Assert.Equal("2x MSAA", Play.Label("AAQualityLabel").text);
		Assert.True(Scenes.Any("LockCursorCheckBox").GetComponent<UICheckbox>().isChecked);
		// Each slider writes its value to its own key as soon as it moves.
		foreach (string[] pair in new[] { new[] { "MusicVolumeSlider", "MusicVolume" }, new[] { "SoundVolumeSlider", "EffectsVolume" },
			new[] { "MenuMusicVolumeSlider", "MenuMusicVolume" }, new[] { "MenuSoundVolumeSlider", "MenuEffectsVolume" } })
		{
			Scenes.Any(pair[0]).GetComponent<UISlider>().sliderValue = 0.25f;
			Assert.Equal(0.25f, PlayerPrefs.GetFloat(pair[1]));
		}

		Assert.True(Scenes.Click(Scenes.Any("ControlsTabButton")));
		Assert.True(Scenes.Any("ControlsElements").active);
		Assert.Equal("Selected_Tab", Scenes.Any("ControlsTabButton").GetComponentInChildren<UISlicedSprite>().spriteName);
		// Each checkbox click flips its key between 0 and 1 whatever it held before, so HideCursor
		// goes from 1 to 0.
		foreach (string[] pair in new[] { new[] { "LockCursorCheckBox", "HideCursor" }, new[] { "HoldMouseCheckBox", "HoldMouseCam" },
			new[] { "InvertVertCheckBox", "InvertCamVert" }, new[] { "InvertHorCheckBox", "InvertCamHor" } })
		{
			int before = PlayerPrefs.GetInt(pair[1]);
			Assert.True(Scenes.Click(Scenes.Any(pair[0])));
			Assert.Equal(1 - before, PlayerPrefs.GetInt(pair[1]));
		}
		foreach (string[] pair in new[] { new[] { "HorSensSlider", "CameraSensX" }, new[] { "VertSensSlider", "CameraSensY" } })
		{
			Scenes.Any(pair[0]).GetComponent<UISlider>().sliderValue = 0.25f;
			Assert.Equal(0.25f, PlayerPrefs.GetFloat(pair[1]));
		}

		Assert.True(Scenes.Click(Scenes.Any("VideoTabButton")));
		// Brightness 0.75 saves at once and sets ambient green to 0.75 × 100/255, about 0.294,
		// with no apply needed.
		Scenes.Any("BrightnessSlider").GetComponent<UISlider>().sliderValue = 0.75f;
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("Brightness"));
		Assert.Equal(0.75f * 100f / 255f, RenderSettings.ambientLight.g, 4);
		// Resolution, anti-aliasing, fullscreen and vsync clicks only change the controls.
		// ApplyVideoChanges then sets and saves 1920x1080 fullscreen with vsync off and 4x MSAA,
		// one step on from 2x.
		Scenes.Click(Scenes.Any("ResolutionForwardButton"));
		Assert.Equal("1920x1080", Play.Label("ResolutionLabel").text);
		Scenes.Click(Scenes.Any("AAQualityForwardButton"));
		Scenes.Click(Scenes.Any("FullscreenCheckBox"));
		Scenes.Click(Scenes.Any("VsyncCheckBox"));
		Play.Send("ApplyVideoChanges");
		Assert.Equal(1920, Screen.width);
		Assert.True(Screen.fullScreen);
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(4, QualitySettings.antiAliasing);
		Assert.Equal(1080, PlayerPrefs.GetInt("ScreenHeight"));
		Assert.Equal(1, PlayerPrefs.GetInt("FullScreen"));
		Assert.Equal(0, PlayerPrefs.GetInt("Vsync"));

		// Credits replace the options panel, and leaving credits brings the panel back.
		Play.Send("Credits_EnterClicked");
		Assert.True(Scenes.Any("UICreditsMenu").active);
		Assert.False(Scenes.Any("OptionsPanel").active);
		Play.Send("Credits_ExitClicked");
		Assert.False(Scenes.Any("UICreditsMenu").active);
		Assert.True(Scenes.Any("OptionsPanel").active);
	}

	[Fact]
	public void Options_ResolutionAndAACycle_LeavingDropsAnUnappliedResolution_AndSlidersSaveOnlyOnTheOptionsScreen()
	{
		Play.Menu();
		// Before the options screen opens, moving a slider leaves the saved volume at its default
		// of 1.
		Scenes.Any("MusicVolumeSlider").GetComponent<UISlider>().sliderValue = 0.3f;
		Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
		Play.Send("OptionsButtonClicked");
		Scenes.Click(Scenes.Any("VideoTabButton"));
		// Resolution cycles 1280x720, 1920x1080, 1024x768 and wraps to 1280x720, and back from
		// 1280x720 gives 1024x768. Anti-aliasing wraps the same way over 2x, 4x and 8x.
		string[] forward = { "1920x1080", "1024x768", "1280x720" };
		foreach (string text in forward)
		{
			Scenes.Click(Scenes.Any("ResolutionForwardButton"));
			Assert.Equal(text, Play.Label("ResolutionLabel").text);
		}
		Scenes.Click(Scenes.Any("ResolutionBackButton"));
		Assert.Equal("1024x768", Play.Label("ResolutionLabel").text);
		foreach (string text in new[] { "4x MSAA", "8x MSAA", "2x MSAA" })
		{
			Scenes.Click(Scenes.Any("AAQualityForwardButton"));
			Assert.Equal(text, Play.Label("AAQualityLabel").text);
		}
		Scenes.Click(Scenes.Any("AAQualityBackButton"));
		Assert.Equal("8x MSAA", Play.Label("AAQualityLabel").text);

		// Leaving without applying keeps the screen at 1280. On return the label starts again from
		// the applied 1280x720, not the 1024x768 left showing.
		Play.Send("LeaveOptionsMenu");
		Assert.Equal(1280, Screen.width);
		Play.Send("OptionsButtonClicked");
		Scenes.Click(Scenes.Any("VideoTabButton"));
		Assert.Equal("1280x720", Play.Label("ResolutionLabel").text);
		Scenes.Click(Scenes.Any("ResolutionForwardButton"));
		Assert.Equal("1920x1080", Play.Label("ResolutionLabel").text);
	}

	[Fact]
	public void LevelSelect_TipsCheckboxSavesItsSetting()
	{
		Play.Menu();
		Play.Send("NormalModeClicked");
		// One frame after opening the level select, the tips box shows the default setting.
		// Clicking it saves 0 and clears the static flag at once.
		Play.Frames(1);
		Assert.True(Scenes.Any("EnableTipsCheckBox").GetComponent<UICheckbox>().isChecked);
		Assert.True(Scenes.Click(Scenes.Any("EnableTipsCheckBox")));
		Assert.Equal(0, PlayerPrefs.GetInt("EnableTips"));
		Assert.False(MainMenuScript.m_bTipBoxesEnabled);
	}

	[Fact]
	public void Exit_Quits()
	{
		Play.Menu();
		Play.Send("ExitButtonClicked");
		// After the exit message, running one more frame is expected to report false.
		Assert.False(Scenes.Run(1));
	}
}

public class SkinTests
{
	/// <summary>
	/// Point aims the mouse at x on row 360, half the 720-pixel height, adds Mouse X movement,
	/// optionally presses, and runs one frame.
	/// </summary>
	static void Point(float x, bool click = false)
	{
		Input.mousePosition = new Vector3(x, 360, 0);
		Input.axes["Mouse X"] = 1f;
		Input.mouseDown = click;
		Play.Frames(1);
	}

	[Fact]
	public void Skins_UnlockOnEntering_GlowAndNameWhenPointedAt_ClickCycles_LeavingRestores()
	{
		MainMenuScript menu = Play.Menu();
		// Times for levels 1 to 10 are saved before entering, and entering the skins screen
		// unlocks MetalSkin2. After 60 frames the camera is expected near z -5.
		for (int level = 1; level <= 10; level++)
			PlayerPrefs.SetFloat("Level" + level + "Time", 60f);
		Play.Send("MarbleSkinsClicked");
		Assert.Equal(1, PlayerPrefs.GetInt("MetalSkin2"));
		Assert.True(Scenes.Any("UISkinsMenu").active);
		Play.Frames(60);
		Assert.Equal(-5f, Play.Camera().transform.position.z, 1);

		// x 640 is the centre of the 1280-wide screen, where the metal marble is picked: it glows
		// and its name and status show.
		Point(640);
		Assert.True(menu.m_MetalMarble.GetComponent<Glow>().hilite);
		Assert.Equal("Skin: Metal", Play.Label("labelWhatSkin").text);
		Assert.Equal("UNLOCKED", Play.Label("labelSkinStatus").text);
		// Clicks cycle Metal, Smooth Metal and Rivets. The next skin has no unlock saved, so it
		// shows LOCKED in red with the locked material.
		Point(640, true);
		Assert.Equal("Skin: Smooth Metal", Play.Label("labelWhatSkin").text);
		Point(640, true);
		Assert.Equal("Skin: Rivets", Play.Label("labelWhatSkin").text);
		Assert.Same(menu.m_MetalMaterials[2], menu.m_MetalMarble.renderer.material);
		Point(640, true);
		Assert.Equal("LOCKED", Play.Label("labelSkinStatus").text);
		Assert.Equal(Color.red, Play.Label("labelSkinStatus").color);
		Assert.Same(menu.m_SkinLockedMaterial, menu.m_MetalMarble.renderer.material);

		// Pointing at x 172 moves the glow to the paper marble and clears it from the metal one.
		Point(172);
		Assert.True(menu.m_PaperMarble.GetComponent<Glow>().hilite);
		Assert.False(menu.m_MetalMarble.GetComponent<Glow>().hilite);
		Assert.Equal("Skin: Paper", Play.Label("labelWhatSkin").text);

		// Leaving puts back Rivets, the last unlocked metal skin picked rather than the locked
		// preview, and clears the glow.
		Play.Send("LeaveMarbleSkinsMenu");
		Assert.Same(menu.m_MetalMaterials[2], menu.m_MetalMarble.renderer.material);
		Assert.False(menu.m_PaperMarble.GetComponent<Glow>().hilite);
		Assert.True(Scenes.Any("UIMainMenu").active);
	}

	[Fact]
	public void Skins_TheStickSteps_AndSelectCycles()
	{
		MainMenuScript menu = Play.Menu();
		Play.Send("MarbleSkinsClicked");
		// Each frame with the stick held right moves the highlight one marble: metal first, then
		// paper.
		Input.axes["Xbox_LeftStick_Hor"] = 1f;
		Play.Frames(1);
		Assert.True(menu.m_MetalMarble.GetComponent<Glow>().hilite);
		Input.axes["Xbox_LeftStick_Hor"] = 1f;
		Play.Frames(1);
		Assert.True(menu.m_PaperMarble.GetComponent<Glow>().hilite);
		Assert.Equal("Skin: Paper", Play.Label("labelWhatSkin").text);
		// A frame passes before MenuItemSelect, which cycles the highlighted paper marble to
		// Orange Paper and saves index 1.
		Play.Frames(1);
		Input.buttonsDown.Add("MenuItemSelect");
		Play.Frames(1);
		Assert.Equal("Skin: Orange Paper", Play.Label("labelWhatSkin").text);
		Assert.Equal(1, PlayerPrefs.GetInt("PaperSkinIndex"));
	}

	[Fact]
	public void CheckSkinUnlockStatus_UnlocksEachSkinByItsRule()
	{
		Play.Menu();
		// With no times saved, nothing unlocks and the call returns false.
		Assert.False(MainMenuScript.CheckSkinUnlockStatus());
		for (int level = 1; level <= 30; level++)
			PlayerPrefs.SetFloat("Level" + level + "Time", 1000f);
		// With times saved for all 30 levels, the first call unlocks tier 2 of all three skins and
		// returns true, and the second finds nothing new and returns false. Tiers 3 and 4 stay
		// locked at 1000 seconds each.
		Assert.True(MainMenuScript.CheckSkinUnlockStatus());
		Assert.False(MainMenuScript.CheckSkinUnlockStatus());
		foreach (string skin in new[] { "MetalSkin2", "PaperSkin2", "RubberSkin2" })
			Assert.Equal(1, PlayerPrefs.GetInt(skin));
		foreach (string skin in new[] { "MetalSkin3", "PaperSkin3", "RubberSkin3", "MetalSkin4", "PaperSkin4", "RubberSkin4" })
			Assert.Equal(0, PlayerPrefs.GetInt(skin));

		// With all times at 5 except level 15 at 56, and hardcore levels 11 and 21 opened, four
		// more skins unlock, while PaperSkin3 and RubberSkin4 stay locked.
		for (int level = 1; level <= 30; level++)
			PlayerPrefs.SetFloat("Level" + level + "Time", 5f);
		PlayerPrefs.SetFloat("Level15Time", 56f);
		PlayerPrefs.SetInt("Level11UnlockedHC", 1);
		PlayerPrefs.SetInt("Level21UnlockedHC", 1);
		Assert.True(MainMenuScript.CheckSkinUnlockStatus());
		foreach (string skin in new[] { "MetalSkin3", "RubberSkin3", "MetalSkin4", "PaperSkin4" })
			Assert.Equal(1, PlayerPrefs.GetInt(skin));
		Assert.Equal(0, PlayerPrefs.GetInt("PaperSkin3"));
		Assert.Equal(0, PlayerPrefs.GetInt("RubberSkin4"));

		// Level 30 loaded with hardcore mode active is what unlocks RubberSkin4 here.
		Application.loadedLevel = 30;
		MainMenuScript.m_bHardcoreModeActive = true;
		Assert.True(MainMenuScript.CheckSkinUnlockStatus());
		Assert.Equal(1, PlayerPrefs.GetInt("RubberSkin4"));
	}
}
