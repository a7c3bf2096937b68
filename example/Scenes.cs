// The scenes the game's scripts run in, built in code in place of the engine's scene files: the
// splash, the menu ("LM_Menu") and the levels (by number). Placeholder art is blank.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Load compares names against this, and Program prints it for level 0.
	/// </summary>
	public const string Menu = "LM_Menu";

	// How many scenes have been loaded, so a host can tell when a new one came.
	public static int loads;

	// Clears the scene and builds the one asked for: "Splash", "LM_Menu" or a level number.
	public static void Load(string name)
	{
		// The old scene is cleared first. Clearing requestedLevel keeps Follow from reloading the
		// same scene on the next frame.
		Host.Clear();
		loads++;
		Application.requestedLevel = null;
		// Reset on every load, so a script that changed it sees 31 again after the next load.
		Application.levelCount = 31;
		int level;
		// Only the exact menu name builds the menu. Any integer string, "0" and negatives
		// included, builds a level. Any other name, such as "Splash" or a typo, builds the splash.
		if (name == Menu)
		{
			Application.loadedLevel = 0;
			BuildMenu();
		}
		else if (int.TryParse(name, out level))
		{
			Application.loadedLevel = level;
			BuildLevel(level);
		}
		else
		{
			Application.loadedLevel = 0;
			// The splash scene is this one object, with SplashScreen as its only script.
			new GameObject("SplashScreen").AddComponent<SplashScreen>();
		}
	}

	// Loads the scene a script asked for, if any.
	public static void Follow()
	{
		if (Application.requestedLevel != null)
			Load(Application.requestedLevel);
	}

	// Runs frames of 1/50 s, each first loading the scene a script asked for, if any; false once
	// the game has quit.
	public static bool Run(int frames)
	{
		// Quit is checked before each frame. Because Follow runs before Frame, a scene requested
		// during one frame is in place when the next one starts. Run(0) only reports whether the
		// game still runs.
		for (int i = 0; i < frames && !Application.quitRequested; i++)
		{
			Follow();
			Host.Frame();
		}
		return !Application.quitRequested;
	}

	// The object of that name, active or not; null where there is none.
	public static GameObject Any(string name)
	{
		// Returns the first match in Host.Objects order. Names repeat in these scenes ("Label",
		// "Background", "Text"), and only the first of those can be found.
		return System.Array.Find(Host.Objects(), go => go.name == name);
	}

	// The widget kit's click: an active object whose collider, if it has one, is enabled.
	public static bool Click(GameObject go)
	{
		// An object with no collider at all counts as clickable. A disabled collider, such as
		// LoadCollider's, refuses the click.
		if (go == null || !go.active || (go.collider != null && !go.collider.enabled))
			return false;
		// SendMessage reaches every component with an OnClick, such as a check box that flips its
		// state.
		go.SendMessage("OnClick");
		return true;
	}

	static GameObject Obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		// Without a parent, the object stays at the scene root.
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static GameObject With<T>(string name, GameObject parent) where T : Component, new()
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<T>();
		return go;
	}

	static GameObject Label(string name, GameObject parent, string text)
	{
		GameObject go = With<UILabel>(name, parent);
		go.GetComponent<UILabel>().text = text;
		return go;
	}

	static GameObject Button(string name, GameObject parent)
	{
		// The collider makes the button clickable and lets Click honour its enabled flag.
		GameObject go = With<BoxCollider>(name, parent);
		go.AddComponent<UIButtonKeys>();
		return go;
	}

	static GameObject CheckBox(string name, GameObject parent)
	{
		GameObject go = With<BoxCollider>(name, parent);
		// Each box starts unchecked, overriding UICheckbox's default of true.
		go.AddComponent<UICheckbox>().isChecked = false;
		return go;
	}

	static void Slider(string name, GameObject parent, GameObject receiver)
	{
		UISlider slider = With<UISlider>(name, parent).GetComponent<UISlider>();
		slider.eventReceiver = receiver;
		// The message name is derived from the object's name. MusicVolumeSlider sends
		// MusicVolumeSliderChanged to its receiver with the new value.
		slider.functionName = name + "Changed";
	}

	static void Input(string name, GameObject parent)
	{
		// The typed text lives in a child "Label", which is where Program's type command writes
		// through GetComponentInChildren.
		Label("Label", With<UIInput>(name, parent), string.Empty);
	}

	static Material Material(string name)
	{
		// Each marble and skin gets its own material from the shader named "Toon/Lighted", with a
		// thin black outline.
		Material m = new Material(Shader.Find("Toon/Lighted"));
		m.name = name;
		m.SetFloat("_Outline", 0.002f);
		m.SetColor("_OutlineColor", Color.black);
		return m;
	}

	static Material[] Skins(string marble)
	{
		List<Material> list = new List<Material>();
		// Builds five skins per marble, named, for example, PaperSkin0 to PaperSkin4.
		for (int i = 0; i < 5; i++)
			list.Add(Material(marble + "Skin" + i));
		return list.ToArray();
	}

	static GameObject Marble(string name, Vector3 position, Material material)
	{
		GameObject go = Obj(name, null);
		go.transform.position = position;
		// The 2x2x2 box collider gives the marble a body that can be hit, with the given material
		// as its look.
		go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		go.AddComponent<Renderer>().material = material;
		return go;
	}

	static void BuildMenu()
	{
		// The menu marbles' Glow reads the pause flag from MainGame, so the menu holds one too.
		new GameObject("MainGame").AddComponent<MainGame>();

		// Program's send command looks the camera up by the name "Main Camera". It carries the
		// menu script, the high-score helper and the menu's four sounds.
		GameObject cam = Obj("Main Camera", null);
		cam.AddComponent<Camera>();
		MainMenuScript menu = cam.AddComponent<MainMenuScript>();
		cam.AddComponent<HighscoreInputHelper>();
		menu.m_MenuSong = cam.AddComponent<AudioSource>();
		menu.m_UnlockLevelsSound = cam.AddComponent<AudioSource>();
		menu.m_ChapterChangeSound = cam.AddComponent<AudioSource>();
		menu.m_SplashScreenSound = cam.AddComponent<AudioSource>();
		menu.m_CameraStartPos = new Vector3(0, 0, -10);
		menu.m_CameraFlyToPos = new Vector3(0, 0, -5);
		cam.transform.position = menu.m_CameraStartPos;
		menu.m_GuiSkin = new GUISkin();
		menu.m_LargeFont = new Font();
		// One blank texture is shared by all four fields in this chained assignment.
		menu.m_LostMarblesLogo = menu.m_OptionsBG = menu.m_SelectionArrowLeft = menu.m_SelectionArrowRight = new Texture2D();
		menu.m_LockTexture = new Texture2D();
		menu.m_LevelThumbnails = new Texture[] { new Texture2D() };
		menu.m_PaperMaterials = Skins("Paper");
		menu.m_RubberMaterials = Skins("Rubber");
		menu.m_MetalMaterials = Skins("Metal");
		menu.m_SkinLockedMaterial = Material("BlackTransparent");

		// Metal in the middle of the view, paper to its left and rubber to its right.
		menu.m_PaperMarble = Marble("Paper Marble", new Vector3(-3, 0, 0), menu.m_PaperMaterials[0]);
		menu.m_RubberMarble = Marble("Rubber Marble", new Vector3(3, 0, 0), menu.m_RubberMaterials[0]);
		menu.m_MetalMarble = Marble("Metal Marble", Vector3.zero, menu.m_MetalMaterials[0]);
		foreach (GameObject marble in new[] { menu.m_PaperMarble, menu.m_RubberMarble, menu.m_MetalMarble })
			marble.AddComponent<Glow>();

		foreach (string scenery in new[] { "SkyDome", "_GameTilesGreen", "_CubeBoxRotating", "_GameTilesBlue", "_CubeBoxDusk", "_GameTilesBrown" })
			Obj(scenery, null);
		// Both flocks are told apart by the "Bird" tag rather than by name.
		Obj("BirdFlock1", null).tag = "Bird";
		Obj("BirdFlock2", null).tag = "Bird";

		// The widgets stand well away from the marbles, out of the skin menu's rays.
		GameObject ui = Obj("UI Root", null);
		ui.transform.position = new Vector3(0, 1000, 0);
		// The loading sprite starts fully transparent.
		With<UISlicedSprite>("_loading", ui).GetComponent<UISlicedSprite>().alpha = 0;

		GameObject splash = Obj("_Splash", ui);
		foreach (string intro in new[] { "Intro0", "Intro1", "IntroBinary", "IntroTakeover", "IntroBEffect", "IntroTEffect", "IntroBG" })
			With<UISlicedSprite>(intro, splash);

		GameObject scores = Obj("_HighScoreScreen", ui);
		CheckBox("FindMyScoreCheckBox", scores);
		Label("LevelLabel", scores, string.Empty);
		foreach (string sort in new[] { "TimeSortLabel", "DistanceSortLabel", "SpeedSortLabel" })
			Label(sort, scores, "^").GetComponent<UILabel>().alpha = 0;
		// _ScoreContents is the template row that MySQLManager.Update_HighScoreTable clones. Its
		// five label names must match the FindChild lookups there.
		GameObject row = Obj("_ScoreContents", Obj("_ScoreTable", scores));
		foreach (string column in new[] { "RankLabel", "NameLabel", "TimeLabel", "DistanceLabel", "SpeedLabel" })
			Label(column, row, string.Empty);

		GameObject main = Obj("UIMainMenu", ui);
		foreach (string button in new[] { "PlayButton", "OptionsButton", "ExitButton", "NormalModeButton", "HCModeButton" })
			Button(button, main);
		With<BoxCollider>("ModeSelectCollider", main);
		With<UISlicedSprite>("SlicedSprite (modeSelectBG)", main);
		Label("HCModeDetails", main, "Hardcore");
		GameObject create = Obj("CreateUser", main);
		foreach (string input in new[] { "Create_Username", "Create_Password", "Create_PasswordConfirm" })
			Input(input, create);
		Label("LastUserCreateError", create, string.Empty);
		GameObject login = Obj("LoginUser", main);
		Input("Login_Username", login);
		Input("Login_Password", login);
		Label("LastLoginError", login, string.Empty);
		Button("Login_CancelBtn", login);
		GameObject before = Obj("BeforeUser", main);
		Button("LoginUserBtn", before);
		Button("NewUserBtn", before);
		GameObject active = Obj("ActiveUser", main);
		Button("LogoutUserBtn", active);
		GameObject news = Obj("_TableContents", Obj("_NewsTable", active));
		Label("NewsTitleLabel", news, string.Empty);
		Label("NewsTextLabel", news, string.Empty);

		GameObject levels = Obj("UILevelSelect", ui);
		// Nesting is panel, then grid, then button. Only LevelButton01 is built, with its load
		// sprite, labels and glows.
		GameObject button01 = Obj("LevelButton01", With<UIGrid>("LevelSelectGrid", With<UIDraggablePanel>("UIPanel (Level Grid)", levels)));
		// The load sprite also gets a collider, so it can be clicked.
		With<UISlicedSprite>("LoadLevelButton", button01).AddComponent<BoxCollider>();
		foreach (string label in new[] { "LabelLevelName", "LabelLevelTime", "LabelLevelParTime" })
			Label(label, button01, string.Empty);
		With<UISlicedSprite>("LevelButtonGlow", button01);
		With<UISlicedSprite>("LevelButtonGlowWhite", button01);
		With<UIScrollBar>("UIPanel (Scroll Bar)", levels);
		With<UITiledSprite>("TitleGlowColor", levels);
		With<UITiledSprite>("BackgroundColor", levels);
		Label("ChapterTitle", levels, "Chapter 1: Rolling Solo");
		Label("Label_UnlockLevels", levels, string.Empty);
		foreach (string button in new[] { "ChapterBackButton", "ChapterForwardButton", "XboxLBSelect", "XboxRBSelect" })
			With<BoxCollider>(button, levels);
		With<UISlicedSprite>("LevelLoadFade", levels);
		With<UISlicedSprite>("LevelLoadIcon", levels);
		// The load collider starts disabled, so Click refuses it until a script enables it.
		With<BoxCollider>("LoadCollider", levels).GetComponent<BoxCollider>().enabled = false;
		CheckBox("EnableTipsCheckBox", levels);

		GameObject options = Obj("UIOptionsMenu", ui);
		GameObject panel = Obj("OptionsPanel", options);
		foreach (string tab in new[] { "AudioTabButton", "VideoTabButton", "ControlsTabButton" })
			With<UISlicedSprite>("Background", With<BoxCollider>(tab, panel));
		GameObject audio = Obj("AudioElements", panel);
		foreach (string slider in new[] { "MusicVolumeSlider", "SoundVolumeSlider", "MenuMusicVolumeSlider", "MenuSoundVolumeSlider" })
			Slider(slider, audio, cam);
		GameObject video = Obj("VideoElements", panel);
		Label("ResolutionLabel", video, string.Empty);
		Label("AAQualityLabel", video, string.Empty);
		foreach (string button in new[] { "ResolutionBackButton", "ResolutionForwardButton", "AAQualityBackButton", "AAQualityForwardButton" })
			With<BoxCollider>(button, video);
		CheckBox("FullscreenCheckBox", video);
		CheckBox("VsyncCheckBox", video);
		Slider("BrightnessSlider", video, cam);
		GameObject controls = Obj("ControlsElements", panel);
		foreach (string box in new[] { "LockCursorCheckBox", "HoldMouseCheckBox", "InvertVertCheckBox", "InvertHorCheckBox" })
			CheckBox(box, controls);
		Slider("HorSensSlider", controls, cam);
		Slider("VertSensSlider", controls, cam);
		Label("CreditsLabel", Obj("UICreditsMenu", ui), "Credits");

		GameObject skins = Obj("SkinUnlockDetails", Obj("UISkinsMenu", ui));
		Label("labelHowToUnlock1", skins, "Unlocked from the start");
		// Three stages times three marbles gives nine labels, from labelHowToUnlockMetal3 to
		// labelHowToUnlockPaper5.
		for (int i = 3; i < 6; i++)
			foreach (string marble in new[] { "Metal", "Rubber", "Paper" })
				Label("labelHowToUnlock" + marble + i, skins, string.Empty);
		Label("labelSkinStatus", skins, string.Empty);
		Label("labelWhatSkin", skins, string.Empty);

		GameObject updater = Obj("UIGameUpdater", ui);
		foreach (string label in new[] { "FileSizeLabel", "DLNowLabel", "newVersionLabel", "DlProgressLabel", "DlProgressLabel2" })
			Label(label, updater, string.Empty);
		Button("DownloadButton", updater);
		Button("CancelButton", updater);
		With<UISlicedSprite>("DlProgressIcon", updater);
	}

	// MainGame with the three marbles and the follow camera; level 1 also holds its tip boxes.
	static void BuildLevel(int level)
	{
		GameObject mainGameObject = new GameObject("MainGame");
		MainGame mainGame = mainGameObject.AddComponent<MainGame>();
		// A child named trapDoorOpen with an AudioSource, the kind of child MainGame's Awake looks
		// for when it fills m_2DSoundEffects.
		Obj("trapDoorOpen", mainGameObject).AddComponent<AudioSource>();
		mainGame.m_MenuGUISkin = new GUISkin();
		mainGame.m_MarbleFollowCam = With<Camera>("MarbleFollowCam", null);
		// The follow camera sits 5 up and 10 back from the origin, behind the marbles at y 1.
		mainGame.m_MarbleFollowCam.transform.position = new Vector3(0, 5, -10);
		mainGame.m_PaperMarble = Marble("Paper Marble", new Vector3(-3, 1, 0), Material("Paper"));
		mainGame.m_RubberMarble = Marble("Rubber Marble", new Vector3(0, 1, 0), Material("Rubber"));
		mainGame.m_MetalMarble = Marble("Metal Marble", new Vector3(3, 1, 0), Material("Metal"));
		foreach (GameObject marble in new[] { mainGame.m_PaperMarble, mainGame.m_RubberMarble, mainGame.m_MetalMarble })
		{
			// Unlike the menu's marbles, the level's marbles get physics bodies and
			// CapMarbleVelocity.
			marble.AddComponent<Rigidbody>();
			marble.AddComponent<CapMarbleVelocity>();
		}
		// The rubber marble is selected at the start. Program's enter, stay and exit commands act
		// on the selected marble.
		mainGame.m_SelectedMarble = mainGame.m_RubberMarble;

		if (level == 1)
		{
			// The rubber marble carries the level 1 tutorial script.
			mainGame.m_RubberMarble.AddComponent<RubberTutorial1>();
			foreach (string box in new[] { "WelcomeBox", "CamBox", "EndBox" })
				Label("Text", Obj(box, null), box);
			Obj("Endpoint", null).transform.position = new Vector3(0, 0, 100);
			foreach (string zone in new[] { "ShowMoveControls", "ShowCamControls", "ShowEndGoal" })
				With<BoxCollider>(zone, null);
		}
	}
}
