/*
 * Runs the main menu scene of a marble game. Start looks up the scene's NGUI widgets by name,
 * loads or seeds the settings and progress flags kept in PlayerPrefs, builds one level-select
 * button per scene index from 1 upward, and wires the click handlers. Update then runs the splash
 * fade, the version check and update download, mouse and controller input, and the login and news
 * polling done through the MySQLManager singleton. Screens are switched by activating and
 * deactivating GameObject trees, and static flags such as m_bOnMainMenu and m_bOnLevelSelectMenu
 * tell Update which screen is showing. Many fields are static so they outlive a reload of the
 * scene, and Start reads them to skip the splash, keep the login state and reopen level select.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The component sits on the menu camera object. Update moves transform.position between
/// m_CameraStartPos and m_CameraFlyToPos, and it casts mouse rays through the attached camera
/// component.
/// </summary>
public class MainMenuScript : MonoBehaviour {
	enum eMainMenuStates { USER_BEFORE, USER_LOGIN, USER_NEW, USER_ACTIVE, USER_LEADERBOARDS, LEVELSELECT, OPTIONS};

    /// <summary>
    /// When set, Start does not seed the per-skin keys and resets saved skin choices to index 0. It
    /// keeps hardcore level 1 locked and rewrites the normal unlocks to a fixed set of levels.
    /// MarbleSkinsClicked also skips CheckSkinUnlockStatus while this is set.
    /// </summary>
    public static bool g_bIsDemoVersion = false;
    bool m_bIsReviewVersion = false;

    /// <summary>
    /// Only one of these two flags picks a platform. The update label text and the download URL
    /// come from the Windows values when m_bOnWindows is set, and from the Mac values only when it
    /// is not.
    /// </summary>
    bool m_bOnWindows;
    bool m_bOnMac;

	eMainMenuStates nCurrMainMenuState = eMainMenuStates.USER_BEFORE;

	// UPDATE SYSTEM VARIABLES ====
	public static float g_fVersionNumber = 1.11f;
	public static bool m_bTipBoxesEnabled = true;

	public static bool m_bMouseLastMoved = false;
	public static bool m_bControllerLastMoved = false;

	/// <summary>
	/// The fields from here to the file-type strings are filled by Update from the update file.
	/// Each value is the text after the first space on its line.
	/// </summary>
	static float m_fReadVersionNumber = 1.0F;
	static int m_iWindowsFileSize = 0;
	static int m_iMacFileSize = 0;
	
	static string m_sWindowsUpdateURL = string.Empty;
	static string m_sMacUpdateURL = string.Empty;
	
	static string m_sWindowsFileType = string.Empty;
	static string m_sMacFileType = string.Empty;

    /// <summary>
    /// Static, so the version request runs at most once per run after a success. Start creates a
    /// new request only while this is false. A failed request (error set) leaves it false, so the
    /// next load of the menu scene asks again.
    /// </summary>
    static bool m_bVersionCheckedSuccessfully = false;
    /// <summary>
    /// Set only when the read version is greater than g_fVersionNumber. Together with
    /// m_bVersionCheckedSuccessfully, it makes the login and new-user buttons open the updater
    /// screen instead of their forms.
    /// </summary>
    public static bool m_bGameOutOfDate = false;

	/// <summary>
	/// Set by DownloadUpdateClicked. While it is set, Update shows the progress of m_GameUpdater
	/// and writes the downloaded bytes to disk once progress reaches 1.
	/// </summary>
	bool m_bAreDownloadingUpdate = false;

	WWW m_GameVersionChecker;
	WWW m_GameUpdater;

	public static string m_sUpdateData = string.Empty;
    // /UPDATE SYSTEM VARIABLES ====

	// SCENE REFERENCES ====
	public Texture2D m_LostMarblesLogo;
	public Texture2D m_OptionsBG;
	public GUISkin m_GuiSkin;
	public Font m_LargeFont;
	public Texture m_LockTexture;
	public Texture2D m_SelectionArrowRight;
	public Texture2D m_SelectionArrowLeft;

	/// <summary>
	/// Instance flags telling Update which sub-screen is up. While m_bOnMarbleSkinMenu is set,
	/// marble picking, spinning and the back key are handled. While m_bOnOptionsMenu is set, the
	/// slider handlers and the back button are live.
	/// </summary>
	bool m_bOnMarbleSkinMenu;
	bool m_bOnOptionsMenu;

	public GameObject m_PaperMarble;
	public GameObject m_RubberMarble;
	public GameObject m_MetalMarble;
	public Material m_SkinLockedMaterial;
	public Material[] m_RubberMaterials;
	public Material[] m_PaperMaterials;
	public Material[] m_MetalMaterials;

	/// <summary>
	/// At most one of these two flags is set at a time. MarbleSkinsClicked sets forward and
	/// LeaveMarbleSkinsMenu sets back, and Update eases the camera toward the matching position
	/// each frame.
	/// </summary>
	bool m_bCameraFlyForward;
	bool m_bCameraFlyBack;
	public Vector3 m_CameraStartPos;
	public Vector3 m_CameraFlyToPos;

	public AudioSource m_MenuSong;

	/// <summary>
	/// Glow components on the three marbles. Their hilite flag is switched on for the marble under
	/// the mouse, or for the one chosen with the controller.
	/// </summary>
	Glow m_PaperGlowScript;
	Glow m_RubberGlowScript;
	Glow m_MetalGlowScript;

	/// <summary>
	/// Remember which marble the controller is on. After the first controller frame on the skin
	/// menu exactly one of them is true. All three are cleared when the mouse ray hits nothing or
	/// the menu is left.
	/// </summary>
	bool m_bMetalHighlighted;
	bool m_bPaperHighlighted;
	bool m_bRubberHighlighted;

	/// <summary>
	/// Root objects of each screen. Start finds them by name before deactivating them, because
	/// GameObject.Find only returns active objects. A screen that is already hidden could not be
	/// found later.
	/// </summary>
	GameObject m_UISplashScreen;
	GameObject m_UIMainMenu;
	GameObject m_UISkinsMenu;
	GameObject m_UIOptionsMenu;
	GameObject m_UILevelSelect;
	GameObject m_UIGameUpdater;
	GameObject m_UICreditsMenu;
	GameObject m_UIOptionsPanel;
	GameObject m_UILeaderboards;

	GameObject m_UserCreateMenu;
	GameObject m_UserLoginMenu;
	GameObject m_UserBeforeMenu;
	GameObject m_UserActiveMenu;

	GameObject m_LoadLevelIcon;
	GameObject m_PlayButton;
	GameObject m_OptionsButton;
	GameObject m_ExitButton;
	GameObject m_LoginUserButton;
	GameObject m_NewUserButton;

	UILabel m_CurrentErrorLabel;

	/// <summary>
	/// The two on-screen chapter arrows and the matching controller prompt objects. SwitchChapter
	/// hides the back pair on chapter 1 and the forward pair on chapter 3.
	/// </summary>
	GameObject m_ChapterBackButton;
	GameObject m_ChapterForwardButton;
	GameObject m_ChapterBackButtonXbox;
	GameObject m_ChapterForwardButtonXbox;

	GameObject m_LevelButton;
	GameObject m_LevelSelectGrid;

	GameObject m_NewsListContents;
	GameObject m_NewsListTable;

	public Texture[] m_LevelThumbnails;

	GameObject m_AudioTabButton;
	GameObject m_VideoTabButton;
	GameObject m_ControlsTabButton;
	GameObject m_AudioElements;
	GameObject m_VideoElements;
	GameObject m_ControlsElements;

	/// <summary>
	/// Glow sprite of the level button currently hovered or selected. Update raises its alpha
	/// toward 1 each frame, and LoadLevelButtonHover clears it when the pointer leaves.
	/// </summary>
	UISlicedSprite m_CurrentGlow;
	UISlicedSprite m_LoadingIcon;

	GameObject m_DlProgressIcon;
	GameObject m_DlProgressLabel;
	GameObject m_DlProgressLabel2;

	public static Resolution m_CurrentResolution;

	GameObject m_SkyDome;
	GameObject m_GreenTiles;
	GameObject m_CubeBoxSpace;
	GameObject m_BlueTiles;
	GameObject m_CubeBoxDusk;
	GameObject m_BrownTiles;

	public AudioSource m_UnlockLevelsSound;
	public AudioSource m_ChapterChangeSound;
	public AudioSource m_SplashScreenSound;

	/// <summary>
	/// Which input field the Tab key moves to next in the create-user and login forms. Update sets
	/// it from the focused field, then advances it.
	/// </summary>
	int createTabCycle;

	GameObject m_LevelSelectPanel;
	GameObject m_LastLoginError;
	GameObject m_LastUserCreateError;

	GameObject m_Intro0;
	GameObject m_Intro1;
	GameObject m_IntroBinary;
	GameObject m_IntroTakeover;
	GameObject m_IntroBEffect;
	GameObject m_IntroTEffect;
	GameObject m_IntroBG;

	GameObject m_NormalModeButton;
	GameObject m_HCModeButton;
	GameObject m_ModeSelectBG;
	GameObject m_HCModeDetails;

	GameObject m_SkinDetails;
	GameObject m_SkinUnlockStatusLabel;
	GameObject m_CurrentSkinLabel;

	/// <summary>
	/// Instance flag, so the one-time scroll bar reset in Update happens once per load of the menu
	/// scene.
	/// </summary>
	bool bScrollBarSet;
	/// <summary>
	/// Volume the menu song had in the scene before any scaling. Start and Update multiply it by
	/// m_fGlobalMenuMusicVolume; for example, 0.8 × 0.5 plays the song at 0.4.
	/// </summary>
	float m_fOriginalSongVolume = 1.0F;

	/// <summary>
	/// Element i is the root of the button for level i + 1, which is also scene index i + 1.
	/// Element 0 is the scene's template button and the rest are clones added in order by Start.
	/// </summary>
	List<GameObject> m_LevelSelectButtons = new List<GameObject>();
	List<GameObject> m_UserNewsItems = new List<GameObject>();
	List<string> m_LevelNames = new List<string>();
	/// <summary>
	/// One scroll bar position per level button index, filled in Start. SwitchChapter,
	/// PlayGameClicked and the stick navigation look up the active button's index here to scroll it
	/// into view.
	/// </summary>
	List<float> m_ChapterScrollPosValues = new List<float>();
	List<GameObject> m_SkinDetailLabels = new List<GameObject>();
	/// <summary>
	/// Filled lazily with the objects tagged "Bird" the first time chapter 2 is shown. Chapters 1
	/// and 3 then deactivate them again.
	/// </summary>
	List<GameObject> m_BirdFlocks = new List<GameObject>();

	/// <summary>
	/// Latches that let one push of the stick past ±0.75 move only one step. Each latch is cleared
	/// when used and set again once the stick returns inside that threshold.
	/// </summary>
	bool bCanGoForward = true;
	bool bCanGoBack = true;
	// /SCENE REFERENCES ====
	
	// GENERAL VARIABLES ====
	public static float m_fGlobalMusicVolume = 1.0F;
	public static float m_fGlobalEffectsVolume = 0.8F;
	public static float m_fGlobalMenuMusicVolume = 1.0F;
	public static float m_fGlobalMenuEffectsVolume = 0.4F;
	
	public static float m_fCameraXSensitivity = 0.5F;
	public static float m_fCameraYSensitivity = 0.5F;
	
	public static bool m_bHideCursorIfWindowed = false;
	public static bool m_bHoldMouseForCameraMove = false;
	public static bool m_bInvertCamVertical = false;
	public static bool m_bInvertCamHorizontal = false;

	/// <summary>
	/// Static so they survive a scene reload. When Start sees m_bOnLevelSelectMenu still set, it
	/// calls PlayGameClicked to reopen level select.
	/// </summary>
	public static bool m_bOnMainMenu = true;
	public static bool m_bOnLevelSelectMenu = false;
    public static bool m_bHardcoreModeActive = false;
	
	public static int m_iMetalSkinIndex = 0;
	public static int m_iPaperSkinIndex = 0;
	public static int m_iRubberSkinIndex = 0;
    /// <summary>
    /// Chapter page, 1 to 3. It is static so level select reopens on the chapter last shown. Start
    /// and PlayGameClicked lower it by one and then call SwitchChapter(null), which raises it
    /// again, to reapply the current page.
    /// </summary>
    public static int m_iCurrentSelectScreenPage = 1;
	
	/// <summary>
	/// Static, so the first-time setup in PlayGameClicked (hiding chapters 2 and 3 and picking the
	/// first button) runs once per run.
	/// </summary>
	static bool m_bPlayButtonHit = false;
	
	/// <summary>
	/// Par time in seconds for level i at index i - 1. It is public static because
	/// CheckSkinUnlockStatus, which can be called without a menu instance, compares best times
	/// against it.
	/// </summary>
	public static List<float> m_LevelParTimes = new List<float>();
	/// <summary>
	/// Chapter sizes. With 10 each, button indices 0–9 are chapter 1, 10–19 chapter 2 and 20–29
	/// chapter 3, which are levels 1–10, 11–20 and 21–30.
	/// </summary>
	static int m_iLevelsInChapter1 = 10;
	static int m_iLevelsInChapter2 = 10;
	static int m_iLevelsInChapter3 = 10;
	
	/// <summary>
	/// Seconds of splash before the fade-out starts. Update counts it down with deltaTime divided
	/// by timeScale.
	/// </summary>
	public static float SplashTimer = 3.5F;
	/// <summary>
	/// Both flags are static so a reload of the menu skips the splash and restores the logged-in
	/// panel.
	/// </summary>
	static bool shownSplashScreen = false;
    static bool isLoggedIn = false;

	/// <summary>
	/// Both resolution lists are static and filled once per run. m_iCurrentResolutionIndex points
	/// into m_ResolutionsUserHas and is what the options label shows. m_iResolutionIndexGoingIn
	/// keeps the index from when options was opened or last applied.
	/// </summary>
	public static List<Resolution> m_ResolutionsWeSupport = new List<Resolution>();
	public static List<Resolution> m_ResolutionsUserHas = new List<Resolution>();
	public static float m_fCurrentBrightness = 0.5f;
	public static int m_iCurrentResolutionIndex = 0;
	public static int m_iResolutionIndexGoingIn = 0;

	/// <summary>
	/// Cleared on the first Start, so the stored vsync, antialiasing and resolution are applied
	/// once per run and not on each reload of the menu.
	/// </summary>
	static bool m_bFirstStart = true;
	/// <summary>
	/// Holds the "LoadLevelButton" child, not the button root. Its parent is the root found in
	/// m_LevelSelectButtons, which is how the code recovers the button index.
	/// </summary>
	static GameObject m_ActiveLevelButton = null;
    // /GENERAL VARIABLES ====

    void Start() {

        // COMMENT THESE LINES
        m_bOnWindows = true;
		// /COMMENT THESE LINES
		
		Screen.showCursor = true;
		Screen.lockCursor = false;
		
		// OPTIONS STUFF -----------
        m_LoadingIcon                   = GameObject.Find("_loading").GetComponent<UISlicedSprite>();
		// MAIN MENU STUFF ----------
        m_DlProgressIcon                = GameObject.Find("DlProgressIcon");
        m_DlProgressLabel               = GameObject.Find("DlProgressLabel");
        m_DlProgressLabel2              = GameObject.Find("DlProgressLabel2");
		m_UISplashScreen                = GameObject.Find("_Splash");

        m_UILeaderboards                = GameObject.Find("_HighScoreScreen");
        UIEventListener.Get(GameObject.Find("FindMyScoreCheckBox")).onClick += FindScoreClicked;
        // The leaderboard screen's checkbox is hooked up before the screen is hidden, so Find can
        // still reach it.
        m_UILeaderboards.SetActiveRecursively(false);
		
		// On the first run the splash sound plays and Update later fades the splash and starts the
		// song. On a later load the splash is hidden at once and the song starts here.
		if(!shownSplashScreen)
		{
			m_SplashScreenSound.Play ();
		}
		else
		{
			m_UISplashScreen.SetActiveRecursively(false);
			
			m_MenuSong.Play ();
		}
		
		// HACK ====
		m_ChapterScrollPosValues.Add (0.0F);
		m_ChapterScrollPosValues.Add (0.0F);
		
		m_ChapterScrollPosValues.Add (0.2491328F);
		m_ChapterScrollPosValues.Add (0.2491328F);
		
		m_ChapterScrollPosValues.Add (0.5054916F);
		m_ChapterScrollPosValues.Add (0.5054916F);
		
		m_ChapterScrollPosValues.Add (0.7618319F);
		m_ChapterScrollPosValues.Add (0.7618319F);
		
		m_ChapterScrollPosValues.Add (1.0F);
		m_ChapterScrollPosValues.Add (1.0F);
		
		m_ChapterScrollPosValues.Add (0.0F);
		m_ChapterScrollPosValues.Add (0.0F);
		
		m_ChapterScrollPosValues.Add (0.2491328F);
		m_ChapterScrollPosValues.Add (0.2491328F);
		
		m_ChapterScrollPosValues.Add (0.5054916F);
		m_ChapterScrollPosValues.Add (0.5054916F);
		
		m_ChapterScrollPosValues.Add (0.7618319F);
		m_ChapterScrollPosValues.Add (0.7618319F);
		
		m_ChapterScrollPosValues.Add (1.0F);
		m_ChapterScrollPosValues.Add (1.0F);
		
		m_ChapterScrollPosValues.Add (0.0F);
		m_ChapterScrollPosValues.Add (0.0F);
		
		m_ChapterScrollPosValues.Add (0.2491328F);
		m_ChapterScrollPosValues.Add (0.2491328F);
		
		m_ChapterScrollPosValues.Add (0.5054916F);
		m_ChapterScrollPosValues.Add (0.5054916F);
		
		m_ChapterScrollPosValues.Add (0.7618319F);
		m_ChapterScrollPosValues.Add (0.7618319F);
		
		m_ChapterScrollPosValues.Add (1.0F);
		m_ChapterScrollPosValues.Add (1.0F);
		// /HACK ===
		
		// Login GUI Elements -----------
        m_UserCreateMenu                = GameObject.Find("CreateUser");
        m_UserLoginMenu                 = GameObject.Find("LoginUser");
        m_UserBeforeMenu                = GameObject.Find("BeforeUser");
        m_UserActiveMenu                = GameObject.Find("ActiveUser");
		
		// INTRO STUFF -----------
        m_Intro0                        = GameObject.Find("Intro0");
        m_Intro1                        = GameObject.Find("Intro1");
        m_IntroBinary                   = GameObject.Find("IntroBinary");
        m_IntroTakeover                 = GameObject.Find("IntroTakeover");
        m_IntroBEffect                  = GameObject.Find("IntroBEffect");
        m_IntroTEffect                  = GameObject.Find("IntroTEffect");
        m_IntroBG                       = GameObject.Find("IntroBG");
		
		// LOGIN/UPDATE USER STATUS LABELS -----------
		m_LastLoginError 				= GameObject.Find("LastLoginError");
		m_LastLoginError.GetComponent<UILabel>().alpha = 0.0F;
        m_LastUserCreateError          	= GameObject.Find("LastUserCreateError");
		m_LastUserCreateError.GetComponent<UILabel>().alpha = 0.0F;
		
		// The static login flag picks which of the four user panels stays visible. Only the
		// active-user panel loads the news list.
		if(isLoggedIn)
		{
			m_UserCreateMenu.SetActiveRecursively(false);
			m_UserLoginMenu.SetActiveRecursively(false);
            m_UserBeforeMenu.SetActiveRecursively(false);
            m_UserActiveMenu.SetActiveRecursively(true);

            LoadNewsTable();
		}
		else
		{
            m_UserCreateMenu.SetActiveRecursively(false);
            m_UserLoginMenu.SetActiveRecursively(false);
            m_UserActiveMenu.SetActiveRecursively(false);
            m_UserBeforeMenu.SetActiveRecursively(true);
		}
		// /Login GUI Elements -----------

        m_LevelSelectPanel = GameObject.Find("UIPanel (Level Grid)");
        m_LevelSelectPanel.GetComponent<UIDraggablePanel>().Scroll(1.0F);
        // /MAIN MENU STUFF ----------
		
		// UPDATE SYSTEM STUFF ----------
		// check for update -----
        if (!m_bVersionCheckedSuccessfully)
        {
		    m_GameVersionChecker = new WWW("http://updates.example/LM/LM_Updates.txt");
        }
		// /check for update -----
		// /UPDATE SYSTEM STUFF ----------
		
		// SKIN MENU STUFF ---------
		QualitySettings.SetQualityLevel(5);
		
        // Chapter 1's sky and green tiles stay active. The other chapters' scenery is found first,
        // while still active, then hidden until SwitchChapter shows it.
        m_SkyDome                       = GameObject.Find("SkyDome");
		m_GreenTiles					= GameObject.Find ("_GameTilesGreen");

		m_CubeBoxSpace					= GameObject.Find ("_CubeBoxRotating");

		m_BlueTiles 					= GameObject.Find ("_GameTilesBlue");
		
		m_CubeBoxDusk					= GameObject.Find ("_CubeBoxDusk");
		m_BrownTiles 					= GameObject.Find ("_GameTilesBrown");
		
		m_CubeBoxSpace.SetActiveRecursively(false);
		m_BlueTiles.SetActiveRecursively(false);
		m_CubeBoxDusk.SetActiveRecursively(false);
		m_BrownTiles.SetActiveRecursively(false);
		// /SKIN MENU STUFF ---------
		
		// OPTIONS STUFF -----------
		// RESOLUTION LIST
		if(m_ResolutionsUserHas.Count == 0)
		{
			Resolution[] userResolutions = Screen.resolutions;
			
			for(int i = 0; i < userResolutions.Length; i++)
			{
				m_ResolutionsUserHas.Add(userResolutions[i]);
			}
		}

		// Resolution is a struct, so each Add stores a copy of r. Reusing the same variable for
		// all 17 entries is therefore safe to extend.
		if(m_ResolutionsWeSupport.Count == 0)
		{
			Resolution r = new Resolution();
			r.width = 1024;
			r.height = 768;
			m_ResolutionsWeSupport.Add(r);
			
			r.width = 1152;
			r.height = 864;
			m_ResolutionsWeSupport.Add(r);
			
			r.width = 1280;
			r.height = 720;
			m_ResolutionsWeSupport.Add(r);

			r.width = 1280;
			r.height = 768;
			m_ResolutionsWeSupport.Add(r);
			
			r.width = 1280;
			r.height = 800;
			m_ResolutionsWeSupport.Add(r);
			
			r.width = 1280;
			r.height = 960;
			m_ResolutionsWeSupport.Add(r);
			
			r.width = 1280;
			r.height = 1024;
			m_ResolutionsWeSupport.Add(r);
			
			r.width = 1360;
			r.height = 768;
			m_ResolutionsWeSupport.Add(r);
			
			r.width = 1366;
			r.height = 768;
			m_ResolutionsWeSupport.Add(r);
			
			r.width = 1400;
			r.height = 1050;
			m_ResolutionsWeSupport.Add(r);
			
			r.width = 1440;
			r.height = 900;
			m_ResolutionsWeSupport.Add(r);

			r.width = 1600;
			r.height = 900;
			m_ResolutionsWeSupport.Add(r);
			
			r.width = 1600;
			r.height = 1024;
			m_ResolutionsWeSupport.Add(r);

			r.width = 1600;
			r.height = 1200;
			m_ResolutionsWeSupport.Add(r);
			
			r.width = 1680;
			r.height = 1050;
			m_ResolutionsWeSupport.Add(r);

			r.width = 1920;
			r.height = 1080;
			m_ResolutionsWeSupport.Add(r);
			
			r.width = 1920;
			r.height = 1200;
			m_ResolutionsWeSupport.Add(r);
		}
			
		// RESOLUTION LIST
		UIEventListener.Get( GameObject.Find( "ResolutionBackButton" ) ).onClick += ChangeResolutionText;
		UIEventListener.Get( GameObject.Find( "ResolutionForwardButton" ) ).onClick += ChangeResolutionText;
		// AA QUALITY
		UIEventListener.Get( GameObject.Find( "AAQualityBackButton" ) ).onClick += ChangeAAQualityText;
		UIEventListener.Get( GameObject.Find( "AAQualityForwardButton" ) ).onClick += ChangeAAQualityText;
		// /OPTIONS STUFF -----------
		
		// LEVEL SELECTION MENU STUFF ------
		m_LevelNames.Add ("Hello World");
			m_LevelParTimes.Add (11.5F);
		m_LevelNames.Add ("Time to Bounce");
			m_LevelParTimes.Add (10.0F);
		m_LevelNames.Add ("Real Danger");
			m_LevelParTimes.Add (12.0F);
		m_LevelNames.Add ("Heating Up");
			m_LevelParTimes.Add (9.6F);
		m_LevelNames.Add ("Check Please");
			m_LevelParTimes.Add (22.0F);
		m_LevelNames.Add ("Getting Wet");
			m_LevelParTimes.Add (19.0F);
		m_LevelNames.Add ("The Little Guy");
			m_LevelParTimes.Add (25.0F);
		m_LevelNames.Add ("A Gentle Breeze");
			m_LevelParTimes.Add (50.0F);
		m_LevelNames.Add ("Ball of Steel");
			m_LevelParTimes.Add (35.0F);
		m_LevelNames.Add ("Balancing Act");
			m_LevelParTimes.Add (35.0F);
		
		m_LevelNames.Add ("Double Trouble");
			m_LevelParTimes.Add (85.0F);
		m_LevelNames.Add ("Now You See It");
			m_LevelParTimes.Add (55.0F);
		m_LevelNames.Add ("Above it All");
			m_LevelParTimes.Add (90.0F);
		m_LevelNames.Add ("Fatal Attraction");
			m_LevelParTimes.Add (90.0F);
		m_LevelNames.Add ("Flipping Mad");
			m_LevelParTimes.Add (55.0F);
		m_LevelNames.Add ("Quick Decisions");
			m_LevelParTimes.Add (100.0F);
		m_LevelNames.Add ("Wading Pool");
			m_LevelParTimes.Add (120.0F);
		m_LevelNames.Add ("Swing Swing");
			m_LevelParTimes.Add (75.0F);
		m_LevelNames.Add ("It's a Trap");
			m_LevelParTimes.Add (55.0F);
		m_LevelNames.Add ("Perfect Strangers");
			m_LevelParTimes.Add (60.0F);
		
		m_LevelNames.Add ("Shock Value");
			m_LevelParTimes.Add (105.0F);
		m_LevelNames.Add ("Mini Hops");
			m_LevelParTimes.Add (45.0F);
		m_LevelNames.Add ("Just a Hair");
			m_LevelParTimes.Add (105.0F);
		m_LevelNames.Add ("Deep End");
			m_LevelParTimes.Add (105.0F);
		m_LevelNames.Add ("Danger Zone");
			m_LevelParTimes.Add (150.0F);
		m_LevelNames.Add ("Helping Hand");
			m_LevelParTimes.Add (240.0F);
		m_LevelNames.Add ("Fan Maze");
			m_LevelParTimes.Add (165.0F);
		m_LevelNames.Add ("Going Up");
			m_LevelParTimes.Add (105.0F);
		m_LevelNames.Add ("Blown Away");
            m_LevelParTimes.Add (165.0F);
        m_LevelNames.Add ("Order of Operations");
            m_LevelParTimes.Add (120.0F);
		// /LEVEL SELECTION MENU STUFF ------

		// placed here to ensure presets are in place
		if(!PlayerPrefs.HasKey("GameVersion"))
		{
			PlayerPrefs.SetFloat("GameVersion", 1.0F);
		}
		else
		{
			PlayerPrefs.SetFloat("GameVersion", g_fVersionNumber);
		}
		
		// Any stored value other than 0 counts as tips enabled.
		if(!PlayerPrefs.HasKey("EnableTips"))
		{
			PlayerPrefs.SetInt("EnableTips", 1);
			m_bTipBoxesEnabled = true;
		}
		else
		{
			int enableTips = PlayerPrefs.GetInt("EnableTips");
			
			if(enableTips == 0)
			{
				m_bTipBoxesEnabled = false;
			}
			else
			{
				m_bTipBoxesEnabled = true;
			}
			
		}

		// These defaults apply only when a key is missing. Each block below either seeds its key
		// with the default or replaces the default with the stored value.
		bool bDefaultFullscreen = false;
		
		int iDefaultResolutionWidth = 1024;
		int iDefaultResolutionHeight = 768;
		
		int iDefaultVsyncCount = 1;
		int iDefaultAAQuality = 2;
		
		float fDefaultBrightness = 0.5F;
		
		// The default becomes 1280x720 as soon as any listed resolution is at least that large. A
		// user list containing 1920x1080 therefore defaults to 1280x720, not 1920x1080.
		for(int i = 0; i < m_ResolutionsUserHas.Count; i++)
		{
			if(m_ResolutionsUserHas[i].width >= 1280)
			{
				if(m_ResolutionsUserHas[i].height >= 720)
				{
					iDefaultResolutionWidth = 1280;
					iDefaultResolutionHeight = 720;
					break;
				}
			}
		}
		
		if(!PlayerPrefs.HasKey("ScreenWidth"))
		{
			PlayerPrefs.SetInt("ScreenWidth", iDefaultResolutionWidth);
		}
		else
		{
			iDefaultResolutionWidth = PlayerPrefs.GetInt("ScreenWidth");
		}
		
		if(!PlayerPrefs.HasKey("ScreenHeight"))
		{
			PlayerPrefs.SetInt("ScreenHeight", iDefaultResolutionHeight);
		}
		else
		{
			iDefaultResolutionHeight = PlayerPrefs.GetInt("ScreenHeight");
		}
		
		if(!PlayerPrefs.HasKey("FullScreen"))
		{
			PlayerPrefs.SetInt("FullScreen", 0);
		}
		else
		{
			// Only a stored 1 means fullscreen. Any other value keeps the windowed default.
			int iReadFullscreen = PlayerPrefs.GetInt("FullScreen");
			
			if(iReadFullscreen == 1)
			{
				bDefaultFullscreen = true;
			}
		}
		
		if(!PlayerPrefs.HasKey("Vsync"))
		{
			PlayerPrefs.SetInt("Vsync", 1);
		}
		else
		{
			iDefaultVsyncCount = PlayerPrefs.GetInt("Vsync");
		}
		
		if(!PlayerPrefs.HasKey("AAQuality"))
		{
			PlayerPrefs.SetInt("AAQuality", 2);
		}
		else
		{
			iDefaultAAQuality = PlayerPrefs.GetInt("AAQuality");
			
			// Only 2, 4 and 8 are accepted. For example, a stored 16 or 0 is replaced with 2 for
			// this run, though the key keeps its stored value.
			if(iDefaultAAQuality != 2 && iDefaultAAQuality != 4 && iDefaultAAQuality != 8)
			{
				iDefaultAAQuality = 2;
			}
		}
		
		if(!PlayerPrefs.HasKey("Brightness"))
		{
			PlayerPrefs.SetFloat("Brightness", 0.5F);
			m_fCurrentBrightness = 0.5F;
		}
		else
		{
			fDefaultBrightness = PlayerPrefs.GetFloat("Brightness");
			
			// A stored brightness is clamped to 0..1 before use, for example 1.3 becomes 1.0.
			if(fDefaultBrightness > 1.0F)
				fDefaultBrightness = 1.0F;
			else if(fDefaultBrightness < 0.0F)
				fDefaultBrightness = 0.0F;
			
			m_fCurrentBrightness = fDefaultBrightness;
		}
			
		// The 0..1 brightness is scaled into a grey ambient light. 0.5 gives 50/255 ≈ 0.196 per
		// channel, and the maximum 1.0 gives about 0.392.
		float currentBrightnessRGB = m_fCurrentBrightness * 100.0F / 255.0F;

		RenderSettings.ambientLight = new Color(currentBrightnessRGB, currentBrightnessRGB, currentBrightnessRGB, 1.0F);
		
		// Vsync, antialiasing and resolution are pushed to the engine only on the first Start of
		// the run. The options screen's ApplyVideoChanges handles later changes.
		if(m_bFirstStart)
		{
			m_bFirstStart = false;
			
			QualitySettings.vSyncCount = iDefaultVsyncCount;
			
			if(QualitySettings.antiAliasing != iDefaultAAQuality)
			{
				QualitySettings.antiAliasing = iDefaultAAQuality;
			}
			
			Screen.SetResolution(iDefaultResolutionWidth, iDefaultResolutionHeight, bDefaultFullscreen);
		}
		
		// The struct takes the monitor's refresh data from currentResolution, but width and height
		// come from the actual window.
		m_CurrentResolution = Screen.currentResolution;
		m_CurrentResolution.width = Screen.width;
		m_CurrentResolution.height = Screen.height;
		
		// Finds the stored resolution in the user's list. If nothing matches, the index keeps its
		// previous value, which is 0 on the first run.
		for(int i = 0; i < m_ResolutionsUserHas.Count; i++)
		{
			if(m_ResolutionsUserHas[i].width == iDefaultResolutionWidth)
			{
				if(m_ResolutionsUserHas[i].height == iDefaultResolutionHeight)
				{
					m_iCurrentResolutionIndex = i;
					break;
				}
			}
		}
				
		if(m_iCurrentResolutionIndex == -1)
			m_iCurrentResolutionIndex = 0;
				
		// The four control flags use the same pattern: a missing key is seeded with 0, and
		// otherwise any nonzero value turns the flag on.
		if(!PlayerPrefs.HasKey("HideCursor")) 
		{
			PlayerPrefs.SetInt("HideCursor", 0);
		}
		else
		{
			int readHideCursor = PlayerPrefs.GetInt("HideCursor");
			
			if(readHideCursor == 0)
			{
				m_bHideCursorIfWindowed = false;
			}
			else
			{
				m_bHideCursorIfWindowed = true;
			}
		}
		
		if(!PlayerPrefs.HasKey("HoldMouseCam")) 
		{
			PlayerPrefs.SetInt("HoldMouseCam", 0);
		}
		else
		{
			int readHoldCam = PlayerPrefs.GetInt("HoldMouseCam");
			
			if(readHoldCam == 0)
			{
				m_bHoldMouseForCameraMove = false;
			}
			else
			{
				m_bHoldMouseForCameraMove = true;
			}
		}
		
		if(!PlayerPrefs.HasKey("InvertCamVert")) 
		{
			PlayerPrefs.SetInt("InvertCamVert", 0);
		}
		else
		{
			int readInvertVerti = PlayerPrefs.GetInt("InvertCamVert");
			
			if(readInvertVerti == 0)
			{
				m_bInvertCamVertical = false;
			}
			else
			{
				m_bInvertCamVertical = true;
			}
		}
		
		if(!PlayerPrefs.HasKey("InvertCamHor")) 
		{
			PlayerPrefs.SetInt("InvertCamHor", 0);
		}
		else
		{
			int readInvertHori = PlayerPrefs.GetInt("InvertCamHor");
			
			if(readInvertHori == 0)
			{
				m_bInvertCamHorizontal = false;
			}
			else
			{
				m_bInvertCamHorizontal = true;
			}
		}
		
		if(!PlayerPrefs.HasKey("CameraSensX")) 
		{
			PlayerPrefs.SetFloat("CameraSensX", 0.5F);
		}
		else
		{
			m_fCameraXSensitivity = PlayerPrefs.GetFloat("CameraSensX");
		}
		
		if(!PlayerPrefs.HasKey("CameraSensY")) 
		{
			PlayerPrefs.SetFloat("CameraSensY", 0.5F);
		}
		else
		{
			m_fCameraYSensitivity = PlayerPrefs.GetFloat("CameraSensY");
		}
		
		if(!PlayerPrefs.HasKey("MusicVolume")) 
		{
			PlayerPrefs.SetFloat("MusicVolume", 1.0F);
		}
		else
		{
			m_fGlobalMusicVolume = PlayerPrefs.GetFloat("MusicVolume");
		}
		
		if(!PlayerPrefs.HasKey("MenuMusicVolume")) 
		{
			PlayerPrefs.SetFloat("MenuMusicVolume", 1.0F);
		}
		else
		{
			m_fGlobalMenuMusicVolume = PlayerPrefs.GetFloat("MenuMusicVolume");
		}
		// The scene's own song volume is captured before it is scaled, so later slider changes
		// scale from the original and not from an already reduced value.
		m_fOriginalSongVolume = m_MenuSong.volume;
		m_MenuSong.volume = m_fOriginalSongVolume * m_fGlobalMenuMusicVolume;
			
		if(!PlayerPrefs.HasKey("EffectsVolume")) 
		{
			PlayerPrefs.SetFloat("EffectsVolume", 0.8F);
		}
		else
		{
			m_fGlobalEffectsVolume = PlayerPrefs.GetFloat("EffectsVolume");
		}
		
		if(!PlayerPrefs.HasKey("MenuEffectsVolume")) 
		{
			PlayerPrefs.SetFloat("MenuEffectsVolume", 0.4F);
		}
		else
		{
			m_fGlobalMenuEffectsVolume = PlayerPrefs.GetFloat("MenuEffectsVolume");
		}
			
		// Indices 0 and 1 of each marble type start unlocked and the rest locked. Keys that
		// already exist are left alone, so skins earned through CheckSkinUnlockStatus persist.
		if(!g_bIsDemoVersion)
		{
			for(int i = 0; i < m_MetalMaterials.Length; i++)
			{
				if(!PlayerPrefs.HasKey("MetalSkin" + i))
				{
					if(i == 0 || i == 1)
					{
						PlayerPrefs.SetInt("MetalSkin" + i, 1);
					}
					else
					{
						PlayerPrefs.SetInt("MetalSkin" + i, 0);
					}
				}
				
			}

			for(int i = 0; i < m_RubberMaterials.Length; i++)
			{
				if(!PlayerPrefs.HasKey("RubberSkin" + i))
				{
					
					if(i == 0 || i == 1)
					{
						PlayerPrefs.SetInt("RubberSkin" + i, 1);
					}
					else
					{
						PlayerPrefs.SetInt("RubberSkin" + i, 0);
					}
				}
			}
			
			for(int i = 0; i < m_PaperMaterials.Length; i++)
			{
				if(!PlayerPrefs.HasKey("PaperSkin" + i))
				{
					if(i == 0 || i == 1)
					{
						PlayerPrefs.SetInt("PaperSkin" + i, 1);
					}
					else
					{
						PlayerPrefs.SetInt("PaperSkin" + i, 0);
					}
				}
			}
		}
			
		// A missing key is seeded with the current static index. A saved index is loaded and its
		// material applied, and it must lie within the materials array. The demo build forces
		// index 0.
		if(!PlayerPrefs.HasKey("RubberSkinIndex")) 
		{
			PlayerPrefs.SetInt("RubberSkinIndex", m_iRubberSkinIndex);
		}
		else if(!g_bIsDemoVersion)
		{
			m_iRubberSkinIndex = PlayerPrefs.GetInt("RubberSkinIndex");
			m_RubberMarble.renderer.material = m_RubberMaterials[m_iRubberSkinIndex];
		}
		else if(g_bIsDemoVersion)
		{
			m_iRubberSkinIndex = 0;
			m_RubberMarble.renderer.material = m_RubberMaterials[0];
		}
		
		if(!PlayerPrefs.HasKey("PaperSkinIndex")) 
		{
			PlayerPrefs.SetInt("PaperSkinIndex", m_iPaperSkinIndex);	
		}
		else if(!g_bIsDemoVersion)
		{
			m_iPaperSkinIndex = PlayerPrefs.GetInt("PaperSkinIndex");
			m_PaperMarble.renderer.material = m_PaperMaterials[m_iPaperSkinIndex];
		}
		else if(g_bIsDemoVersion)
		{
			m_iPaperSkinIndex = 0;
			m_PaperMarble.renderer.material = m_PaperMaterials[0];
		}
		
		if(!PlayerPrefs.HasKey("MetalSkinIndex")) 
		{
			PlayerPrefs.SetInt("MetalSkinIndex", m_iMetalSkinIndex);
		}
		else if(!g_bIsDemoVersion)
		{
			m_iMetalSkinIndex = PlayerPrefs.GetInt("MetalSkinIndex");
			m_MetalMarble.renderer.material = m_MetalMaterials[m_iMetalSkinIndex];
		} 
		else if(g_bIsDemoVersion)
		{
			m_iMetalSkinIndex = 0;
			m_MetalMarble.renderer.material = m_MetalMaterials[0];
		}
		
		// Runs for each scene index from 1, which doubles as the level number. New keys unlock
		// only level 1 and clear its best time.
		for(int i = 1; i < Application.levelCount; ++i)
		{
			if(!PlayerPrefs.HasKey("Level" + i + "Unlocked"))
			{
				if(i == 1)
				{
					PlayerPrefs.SetInt("Level" + i.ToString() + "Unlocked", 1);
				}
				else
				{
					PlayerPrefs.SetInt("Level" + i.ToString() + "Unlocked", 0);
				}
				PlayerPrefs.SetFloat("Level" + i.ToString() + "Time", 0.0F);
			}
			else if(!g_bIsDemoVersion)
			{
				// For existing keys outside the demo, a few levels are relocked and their times
				// cleared when their predecessor does not qualify. Level 2 is relocked when level
				// 1 has no best time. Levels 7, 9, 11, 19 and 28 are relocked when levels 6, 8,
				// 10, 18 and 27 are locked.
				if(i == 2 && PlayerPrefs.GetFloat("Level" + 1 + "Time") <= 0.0F)
				{
					PlayerPrefs.SetInt("Level" + i.ToString() + "Unlocked", 0);
					PlayerPrefs.SetFloat("Level" + i.ToString() + "Time", 0.0F);
				}
				else if(i == 7 && PlayerPrefs.GetInt("Level" + 6 + "Unlocked") <= 0)
				{
					PlayerPrefs.SetInt("Level" + i.ToString() + "Unlocked", 0);
					PlayerPrefs.SetFloat("Level" + i.ToString() + "Time", 0.0F);
				}
				else if(i == 9 && PlayerPrefs.GetInt("Level" + 8 + "Unlocked") <= 0)
				{
					PlayerPrefs.SetInt("Level" + i.ToString() + "Unlocked", 0);
					PlayerPrefs.SetFloat("Level" + i.ToString() + "Time", 0.0F);
				}
				else if(i == 11 && PlayerPrefs.GetInt("Level" + 10 + "Unlocked") <= 0)
				{
					PlayerPrefs.SetInt("Level" + i.ToString() + "Unlocked", 0);
					PlayerPrefs.SetFloat("Level" + i.ToString() + "Time", 0.0F);
				}
				else if(i == 19 && PlayerPrefs.GetInt("Level" + 18 + "Unlocked") <= 0)
				{
					PlayerPrefs.SetInt("Level" + i.ToString() + "Unlocked", 0);
					PlayerPrefs.SetFloat("Level" + i.ToString() + "Time", 0.0F);
				}
				else if(i == 28 && PlayerPrefs.GetInt("Level" + 27 + "Unlocked") <= 0)
				{
					PlayerPrefs.SetInt("Level" + i.ToString() + "Unlocked", 0);
					PlayerPrefs.SetFloat("Level" + i.ToString() + "Time", 0.0F);
				}
			}
			
			// Hardcore unlock keys are seeded separately: level 1 is unlocked except in the demo,
			// and every other level starts locked.
			if(!PlayerPrefs.HasKey("Level" + i + "UnlockedHC"))
			{
				if(i == 1 && !g_bIsDemoVersion)
				{
					PlayerPrefs.SetInt("Level" + i.ToString() + "UnlockedHC", 1);
				}
				else
				{
					PlayerPrefs.SetInt("Level" + i.ToString() + "UnlockedHC", 0);
				}
			}
		}
		
		// The demo overwrites all normal unlocks so that only levels 1, 2, 7, 9, 11 and 28 are
		// open, whatever was stored.
		if(g_bIsDemoVersion)
		{
			for(int i = 1; i < Application.levelCount; ++i)
			{
				if(i == 1 || i == 2 || i == 7 || i == 9 || i == 11 || i == 28)
				{
					PlayerPrefs.SetInt("Level" + i.ToString() + "Unlocked", 1);
				}
				else
				{
					PlayerPrefs.SetInt("Level" + i.ToString() + "Unlocked", 0);
				}
			}
		}
			
		PlayerPrefs.Save();

		// SHOW SLIDER VALUES STORED
		UISlider musicSlider = GameObject.Find("MusicVolumeSlider").GetComponent<UISlider>();
		musicSlider.sliderValue = m_fGlobalMusicVolume;
		
		UISlider soundSlider = GameObject.Find("SoundVolumeSlider").GetComponent<UISlider>();
		soundSlider.sliderValue = m_fGlobalEffectsVolume;
		
		UISlider menuMusicSlider = GameObject.Find("MenuMusicVolumeSlider").GetComponent<UISlider>();
		menuMusicSlider.sliderValue = m_fGlobalMenuMusicVolume;
		
		UISlider menuSoundSlider = GameObject.Find("MenuSoundVolumeSlider").GetComponent<UISlider>();
		menuSoundSlider.sliderValue = m_fGlobalMenuEffectsVolume;
		
		UISlider brightnessSlider = GameObject.Find("BrightnessSlider").GetComponent<UISlider>();
		brightnessSlider.sliderValue = m_fCurrentBrightness;
	
		UISlider horSensSlider = GameObject.Find("HorSensSlider").GetComponent<UISlider>();
		horSensSlider.sliderValue = m_fCameraXSensitivity;
		
		UISlider vertSensSlider = GameObject.Find("VertSensSlider").GetComponent<UISlider>();
		vertSensSlider.sliderValue = m_fCameraYSensitivity;

        // SHOW SLIDER VALUES STORED ====
		
		// LEVEL SELECT STUFF ---------
		m_LevelButton = GameObject.Find ("LevelButton01");
		m_LevelSelectGrid = GameObject.Find("LevelSelectGrid");
		
		UIEventListener.Get(m_LevelButton.transform.FindChild ("LoadLevelButton").gameObject).onClick += LoadLevelButtonClicked;
		UIEventListener.Get(m_LevelButton.transform.FindChild ("LoadLevelButton").gameObject).onHover += LoadLevelButtonHover;
		
		m_LevelSelectButtons.Add (m_LevelButton);

		for(int i = 1; i < Application.levelCount; ++i)
		{
            UITexture texture;

			GameObject currentLevelButton = null;
			UILabel uiLevelName;
			UILabel uiLevelTime;
			UILabel uiLevelParTime;
			
			if(i != 1)
			{
				// Clones are parented to the grid at unit scale with z reset to 0. This lets the
				// UIGrid lay them out in the same plane as the template.
				currentLevelButton = (GameObject)Instantiate(m_LevelButton);
				currentLevelButton.transform.parent = m_LevelSelectGrid.transform;
				currentLevelButton.transform.localScale = Vector3.one;
				Vector3 zeroZ = currentLevelButton.transform.localPosition;
				zeroZ.z = 0.0F;
				currentLevelButton.transform.localPosition = zeroZ;

                // Each clone gets its own thumbnail widget on its "LoadLevelButton" child. The
                // template's thumbnail is added only after this loop, so the clones do not copy
                // it.
                texture = NGUITools.AddWidget<UITexture>(currentLevelButton.transform.FindChild("LoadLevelButton").gameObject);
                texture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                // Levels with a matching thumbnail use entry i - 1, and the rest fall back to
                // entry 0. With 20 thumbnails, level 20 uses entry 19 and level 21 uses entry 0.
                if (i < m_LevelThumbnails.Length + 1)
                {
                    texture.material.mainTexture = m_LevelThumbnails[i - 1];
                }
                else
                {
                    texture.material.mainTexture = m_LevelThumbnails[0];
                }
                texture.transform.localScale = new Vector3(230f, 38f, 1.0F);
                texture.transform.localPosition = new Vector3(-3.8f, texture.transform.localPosition.y, texture.transform.localPosition.z);

                //Level Lock Texture here
                texture = NGUITools.AddWidget<UITexture>(currentLevelButton);
                texture.name = "LockTexture";
                texture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                texture.material.mainTexture = m_LockTexture;
                texture.transform.localScale = new Vector3(100f, 100f, 1.0F);
                texture.transform.localPosition = new Vector3(0f, 0.0F, -1.0F);
                //Level lock texture end

                UIEventListener.Get(currentLevelButton.transform.FindChild("LoadLevelButton").gameObject).onClick += LoadLevelButtonClicked;
                UIEventListener.Get(currentLevelButton.transform.FindChild("LoadLevelButton").gameObject).onHover += LoadLevelButtonHover;

                // Names are padded to two digits ("LevelButton07", "LevelButton12").
                // LoadLevelButtonClicked reads the number back from the text after the 11
                // characters of "LevelButton".
                if (i < 10)
                {
                    currentLevelButton.name = "LevelButton0" + i;
                }
                else
                {
                    currentLevelButton.name = "LevelButton" + i;
                }
                uiLevelName = currentLevelButton.transform.FindChild("LabelLevelName").GetComponent<UILabel>();
                uiLevelName.text = m_LevelNames[i - 1];
                uiLevelTime = currentLevelButton.transform.FindChild("LabelLevelTime").GetComponent<UILabel>();
                uiLevelTime.text = string.Empty;
                uiLevelParTime = currentLevelButton.transform.FindChild("LabelLevelParTime").GetComponent<UILabel>();
                uiLevelParTime.text = string.Empty;
			}
			else 
			{
				uiLevelName = m_LevelButton.transform.FindChild("LabelLevelName").GetComponent<UILabel>();
				uiLevelName.text = m_LevelNames[i - 1];
				uiLevelTime = m_LevelButton.transform.FindChild("LabelLevelTime").GetComponent<UILabel>();
				uiLevelTime.text = string.Empty;
				uiLevelParTime = m_LevelButton.transform.FindChild("LabelLevelParTime").GetComponent<UILabel>();
				uiLevelParTime.text = string.Empty;
			}

            // The time label turns green when the best time is at or under par and red when it is
            // over. For level 1 (par 11.5), a best of 10.2 shows green and 12.0 shows red.
            float levelTime = PlayerPrefs.GetFloat("Level" + i.ToString() + "Time", 0.0f);
            bool levelUnlocked = PlayerPrefs.GetInt("Level" + i + "Unlocked") > 0;

			if(levelUnlocked || i == 1) 
			{
				uiLevelParTime.text = "Par Time: " + FormatLevelTime(m_LevelParTimes[i - 1]);

                if (levelTime > 0.0F)
				{
					uiLevelTime.text = "Best: " + FormatLevelTime(levelTime);
                    if (levelTime <= m_LevelParTimes[i - 1])
					{
						uiLevelTime.color = Color.green;
					}
					else 
					{
						uiLevelTime.color = Color.red;
					}
					
				}
				else 
				{
					uiLevelTime.color = Color.white;
					uiLevelTime.text = "Best: None";
				}
            }

            if(i != 1 && currentLevelButton)
			{
				m_LevelSelectButtons.Add (currentLevelButton);
			}
		}

        CheckLevelUnlockStatus(m_bHardcoreModeActive); //makes the locked textures active if the level isn't unlocked
        // Added after the loop so Instantiate did not copy this extra thumbnail into every clone.
        UITexture backgroundTexture = NGUITools.AddWidget<UITexture>(m_LevelButton.transform.FindChild("LoadLevelButton").gameObject);
        backgroundTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
        backgroundTexture.material.mainTexture = m_LevelThumbnails[0];
        backgroundTexture.transform.localScale = new Vector3(230f, 38f, 1.0F);
        backgroundTexture.transform.localPosition = new Vector3(-3.8f, backgroundTexture.transform.localPosition.y, backgroundTexture.transform.localPosition.z);
		
		// Only the on-screen arrows get click handlers. The controller bumpers reach SwitchChapter
		// through Update, which passes these same button objects.
		m_ChapterBackButton = GameObject.Find ("ChapterBackButton");
		m_ChapterBackButtonXbox = GameObject.Find ("XboxLBSelect");
		UIEventListener.Get(m_ChapterBackButton).onClick += SwitchChapter;
		
		m_ChapterForwardButton = GameObject.Find ("ChapterForwardButton");
		m_ChapterForwardButtonXbox = GameObject.Find ("XboxRBSelect");
		UIEventListener.Get(m_ChapterForwardButton).onClick += SwitchChapter;
		// /LEVEL SELECT STUFF -------------
		
		// take care of boolean values for each checkbox here
		// before any onclick is registered, so it is displayed properly
		GameObject hideCursor = GameObject.Find("LockCursorCheckBox");
		UIEventListener.Get(hideCursor).onClick += HideCursorClicked;
		
		GameObject holdMouse = GameObject.Find("HoldMouseCheckBox");
		UIEventListener.Get(holdMouse).onClick += HoldMouseClicked;
		
		GameObject invertVert = GameObject.Find("InvertVertCheckBox");
		UIEventListener.Get(invertVert).onClick += InvertVertClicked;
		
		GameObject invertHori = GameObject.Find("InvertHorCheckBox");
		UIEventListener.Get(invertHori).onClick += InvertHorClicked;
		
		GameObject toggleTips = GameObject.Find("EnableTipsCheckBox");
		UIEventListener.Get(toggleTips).onClick += ToggleTipBoxes;
		
		// OPTIONS STUFF -------------
		m_AudioTabButton = GameObject.Find ("AudioTabButton");
		m_VideoTabButton = GameObject.Find ("VideoTabButton");
		m_ControlsTabButton = GameObject.Find ("ControlsTabButton");
		UIEventListener.Get(m_AudioTabButton).onClick += ChangeOptionsTab;
		UIEventListener.Get(m_VideoTabButton).onClick += ChangeOptionsTab;
		UIEventListener.Get(m_ControlsTabButton).onClick += ChangeOptionsTab;
		
		m_AudioElements = GameObject.Find ("AudioElements");
		m_VideoElements = GameObject.Find ("VideoElements");
		m_ControlsElements = GameObject.Find ("ControlsElements");
		// /OPTIONS STUFF -------------

        m_UIMainMenu = GameObject.Find("UIMainMenu");
        m_UISkinsMenu = GameObject.Find("UISkinsMenu");
        m_UIOptionsMenu = GameObject.Find("UIOptionsMenu");
        m_UILevelSelect = GameObject.Find("UILevelSelect");
        m_UIGameUpdater = GameObject.Find("UIGameUpdater");
        m_UICreditsMenu = GameObject.Find("UICreditsMenu");

        m_UIOptionsPanel = GameObject.Find("OptionsPanel");

        // The normal and hardcore mode picker starts hidden. ShowModeSelection reveals it, and
        // most screen changes hide it again.
        m_NormalModeButton = GameObject.Find("NormalModeButton");
        m_HCModeButton = GameObject.Find("HCModeButton");
        m_ModeSelectBG = GameObject.Find("SlicedSprite (modeSelectBG)");
        m_HCModeDetails = GameObject.Find("HCModeDetails");

        m_NormalModeButton.SetActiveRecursively(false);
        m_HCModeButton.SetActiveRecursively(false);
        m_ModeSelectBG.SetActiveRecursively(false);
        m_HCModeDetails.SetActiveRecursively(false);

        m_LoadLevelIcon = GameObject.Find("LevelLoadIcon");

        m_PlayButton = GameObject.Find("PlayButton");
        m_OptionsButton = GameObject.Find("OptionsButton");
        m_ExitButton = GameObject.Find("ExitButton");
        m_LoginUserButton = GameObject.Find("LoginUserBtn");
        m_NewUserButton = GameObject.Find("NewUserBtn");

        // Collects ten unlock hint labels: the shared one, then the Metal, Rubber and Paper labels
        // for skins 3 to 5. ShowCorretSkinGUIElements shows the one matching the chosen skin.
        m_SkinDetailLabels.Add(GameObject.Find("labelHowToUnlock1"));
        for (int i = 3; i < 6; i++)
        {
            m_SkinDetailLabels.Add(GameObject.Find("labelHowToUnlockMetal" + i));
            m_SkinDetailLabels.Add(GameObject.Find("labelHowToUnlockRubber" + i));
            m_SkinDetailLabels.Add(GameObject.Find("labelHowToUnlockPaper" + i));
        }

        m_SkinDetails = GameObject.Find("SkinUnlockDetails");

        m_SkinUnlockStatusLabel = GameObject.Find("labelSkinStatus");
        m_CurrentSkinLabel = GameObject.Find("labelWhatSkin");

        m_UISkinsMenu.SetActiveRecursively(false);
        m_UIOptionsMenu.SetActiveRecursively(false);
        m_UILevelSelect.SetActiveRecursively(false);
        m_UIGameUpdater.SetActiveRecursively(false);
        m_UICreditsMenu.SetActiveRecursively(false);

        m_PaperGlowScript = GameObject.Find("Paper Marble").GetComponent<Glow>();
        m_RubberGlowScript = GameObject.Find("Rubber Marble").GetComponent<Glow>();
        m_MetalGlowScript = GameObject.Find("Metal Marble").GetComponent<Glow>();

        // When the static flag says the player was on level select, the grid is reopened directly
        // instead of showing the main menu.
        if (m_bOnLevelSelectMenu)
        {
            PlayGameClicked();
        }
		else
		{
			UICamera.selectedObject = GameObject.Find("PlayButton");
		}
        // The page is lowered and SwitchChapter(null) raises it again, so the scenery of the
        // current chapter is reapplied. For example, a stored page of 2 becomes 1 and then 2
        // again, which shows the chapter 2 tiles and sky box.
        m_iCurrentSelectScreenPage--;
        SwitchChapter(null);
		
		// On the first run the main menu waits hidden behind the splash until Update finishes the
		// fade. Otherwise the main buttons are made sure to be active and the splash stays hidden.
		if(!shownSplashScreen)
		{
		    m_UIMainMenu.SetActiveRecursively(false);
			m_UISplashScreen.SetActiveRecursively(true);
		}
		else
		{
			if(!m_PlayButton.active)
			{
				m_PlayButton.active = true;
				m_OptionsButton.active = true;
				m_ExitButton.active = true;
				
				if(m_LoginUserButton != null)
				{
					m_LoginUserButton.active = true;
				}
				
				if(m_NewUserButton != null)
				{
					m_NewUserButton.active = true;
				}
			}

            m_UISplashScreen.SetActiveRecursively(false);
		}

		// Starts the news fetch. Update rebuilds the news list when MySQLManager reports it done.
		MySQLManager.Instance.RunLatestNews();
        PlayerPrefs.Save();
    }

	/// <summary>
	/// Makes each level button match its unlock key: unlocked buttons lose the lock, become
	/// clickable and show full-strength thumbnails and times. Locked buttons show the lock, lose
	/// their collider and get a half-transparent thumbnail. The key suffix comes from the static
	/// m_bHardcoreModeActive.
	/// </summary>
	void CheckLevelUnlockStatus(bool bHardcoreMode)
	{
		for(int i = 0; i < m_LevelSelectButtons.Count; i++)
		{
			int levelNum = i + 1;
			string postfix = "Unlocked";
			
			if(m_bHardcoreModeActive)
				postfix = "UnlockedHC";

			UILabel uiLevelTime = m_LevelSelectButtons[i].transform.FindChild("LabelLevelTime").GetComponent<UILabel>();
			UILabel uiLevelParTime = m_LevelSelectButtons[i].transform.FindChild("LabelLevelParTime").GetComponent<UILabel>();
			float levelTime = PlayerPrefs.GetFloat("Level" + levelNum + "Time", 0.0F);

			// Button index i checks level i + 1. Index 0, level 1, counts as unlocked whatever its
			// key holds.
			if(PlayerPrefs.GetInt("Level" + levelNum + postfix) > 0 || i == 0) // IS UNLOCKED
			{
                // Disable lock
                Transform lockTransform = m_LevelSelectButtons[i].transform.FindChild("LockTexture");
                if (lockTransform != null)
                {
                    lockTransform.GetComponent<UITexture>().enabled = false;
                }
                // Enable (light up) level preview
                Transform levelButtonTransform = m_LevelSelectButtons[i].transform.FindChild("LoadLevelButton");
                if (levelButtonTransform != null)
                {
                    // Enabling or disabling the BoxCollider is what makes a button clickable or
                    // not, since NGUI routes clicks through colliders.
                    levelButtonTransform.GetComponent<BoxCollider>().enabled = true;

                    Transform textureLevelTransform = levelButtonTransform.Find("Texture");
                    if (textureLevelTransform != null)
                    {
                        textureLevelTransform.GetComponent<UITexture>().alpha = 1.0F;
                       
                    }
                }
				
				uiLevelParTime.text = "Par Time: " + FormatLevelTime(m_LevelParTimes[i]);

				if(levelTime > 0.0F)
				{
					uiLevelTime.text = "Best: " + FormatLevelTime(levelTime);
					if(levelTime <= m_LevelParTimes[i])
					{
						uiLevelTime.color = Color.green;
					}
					else 
					{
						uiLevelTime.color = Color.red;
					}
					
				}
				else 
				{
					uiLevelTime.color = Color.white;
					uiLevelTime.text = "Best: None";
				}
			}
			else // IS LOCKED
			{
                // Enable lock
                Transform lockTransform = m_LevelSelectButtons[i].transform.FindChild("LockTexture");
                if (lockTransform != null)
                {
                    lockTransform.GetComponent<UITexture>().enabled = true;
                }
                // Disable (grey out) level preview
                Transform levelButtonTransform = m_LevelSelectButtons[i].transform.FindChild("LoadLevelButton");
                if (levelButtonTransform != null)
                {
                    levelButtonTransform.GetComponent<BoxCollider>().enabled = false;

                    Transform textureLevelTransform = levelButtonTransform.Find("Texture");
                    if (textureLevelTransform != null)
                    {
                        textureLevelTransform.GetComponent<UITexture>().alpha = 0.5F;
                    }
                }

				// Locked buttons show no time text at all.
				uiLevelTime.text = string.Empty;
				uiLevelParTime.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Builds an "MM:SS.hh" string from seconds. For 75.5: minutes = 1.258 gives "01:", seconds =
	/// 75 % 60 = 15 gives "15.", and hundredths = 7550 % 100 = 50 gives "50", so the result is
	/// "01:15.50". For 61.0 the hundredths are 0, which pads to "00", giving "01:01.00".
	/// </summary>
	public static string FormatLevelTime( float time )
	{
		float minutes = (time/60.0F) % 60;
		int seconds = ( (int)time ) % 60;
		float ms = (time * 100.0F) % 100;
		
		string minutesText = string.Empty;
		string secText = string.Empty;
		string msText = string.Empty;
		
		if(minutes < 10.0F)
		{
			// Only the first character of the fractional minutes is kept, which drops the
			// fraction. For example, 1.258 becomes "1" and is padded to "01".
			minutesText = "0" + minutes.ToString().Substring(0, 1) + ":";
		}
		else 
		{
			minutesText = minutes.ToString().Substring(0, 2) + ":";
		}
			
		if(seconds < 10)
		{
			secText = "0" + seconds.ToString() + ".";
		}
		else 
		{
			secText = seconds.ToString() + ".";
		}
		
		msText = ms.ToString();
			
		// Keeps at most the first two characters of the hundredths value, for example "50" from
		// 50. Values under 10 are then rebuilt as a zero followed by their first digit.
		if(msText.Length > 1)
		{
			msText = ms.ToString().Substring(0, 2);
		}
			
		if(ms < 10.0F)
		{
			msText = "0" + ms.ToString().Substring(0, 1);
		}
			

		return minutesText + secText + msText;
	}
	
	// PLAY BUTTONS
	void ExitButtonClicked()
	{
		Application.Quit();
	}
	
	void UserButtonClicked()
	{
		GameObject.Find ("Username").active = true;
		GameObject.Find ("Username").GetComponent<UILabel>().text = "TEST";
	}

    void Before_LoginClicked()
    {
        // When the version check has found a newer build, the login button opens the updater
        // screen with the download size instead of the login form.
        if (m_bVersionCheckedSuccessfully && m_bGameOutOfDate)
        {
            m_UIGameUpdater.SetActiveRecursively(true);
            m_DlProgressIcon.active = false;
            m_DlProgressLabel.active = false;
            m_DlProgressLabel2.active = false;
            m_UIMainMenu.SetActiveRecursively(false);

            if (m_bOnWindows)
            {
                GameObject.Find("FileSizeLabel").GetComponent<UILabel>().text = "For Windows: ~" + m_iWindowsFileSize + " mb " + m_sWindowsFileType + " download";
            }
            else if (m_bOnMac)
            {
                GameObject.Find("FileSizeLabel").GetComponent<UILabel>().text = "For Mac: ~" + m_iMacFileSize + " mb " + m_sMacFileType + " download";
            }
        }
        else
        {
            m_UserLoginMenu.SetActiveRecursively(true);
            m_UserBeforeMenu.SetActiveRecursively(false);

            // In controller mode the username field gets both UI selection and keyboard focus, so
            // typing can start without the mouse.
            if (m_bControllerLastMoved)
            {
                UICamera.selectedObject = GameObject.Find("Login_Username");
                GameObject.Find("Login_Username").GetComponent<UIInput>().selected = true;
            }

            m_NormalModeButton.SetActiveRecursively(false);
            m_HCModeButton.SetActiveRecursively(false);
            m_ModeSelectBG.SetActiveRecursively(false);
            m_HCModeDetails.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Same branching as Before_LoginClicked, but the normal path opens the create-user form.
    /// </summary>
    void Before_NewUserClicked()
    {
        if (m_bVersionCheckedSuccessfully && m_bGameOutOfDate)
        {
            m_UIGameUpdater.SetActiveRecursively(true);
            m_DlProgressIcon.active = false;
            m_DlProgressLabel.active = false;
            m_DlProgressLabel2.active = false;
            m_UIMainMenu.SetActiveRecursively(false);

            if (m_bOnWindows)
            {
                GameObject.Find("FileSizeLabel").GetComponent<UILabel>().text = "For Windows: ~" + m_iWindowsFileSize + " mb " + m_sWindowsFileType + " download";
            }
            else if (m_bOnMac)
            {
                GameObject.Find("FileSizeLabel").GetComponent<UILabel>().text = "For Mac: ~" + m_iMacFileSize + " mb " + m_sMacFileType + " download";
            }
        }
        else
        {
            m_UserCreateMenu.SetActiveRecursively(true);
            m_UserBeforeMenu.SetActiveRecursively(false);

            if (m_bControllerLastMoved)
            {
                UICamera.selectedObject = GameObject.Find("Create_Username");
                GameObject.Find("Create_Username").GetComponent<UIInput>().selected = true;
            }

            m_NormalModeButton.SetActiveRecursively(false);
            m_HCModeButton.SetActiveRecursively(false);
            m_ModeSelectBG.SetActiveRecursively(false);
            m_HCModeDetails.SetActiveRecursively(false);
        }
    }

    void Login_AcceptClicked()
    {
		// A request is sent only while nLastLoginAttempt is 1. The result arrives later as a new
		// value of that field, which Update turns into the logged-in panel or an error label.
		if(MySQLManager.Instance.nLastLoginAttempt == 1)
		{
			MySQLManager.Instance.RunLoginUser( GameObject.Find("Login_Username").GetComponentInChildren<UILabel>().text, GameObject.Find("Login_Password").GetComponentInChildren<UILabel>().text );
		}
    }

    void Login_CancelClicked()
    {
        m_UserBeforeMenu.SetActiveRecursively(true);
        m_UserLoginMenu.SetActiveRecursively(false);

        if (m_bControllerLastMoved)
        {
            UICamera.selectedObject = GameObject.Find("LoginUserBtn");
			GameObject.Find("LoginUserBtn").GetComponent<UIInput>().selected = true;
        }
    }

    void Create_AcceptClicked()
    {
        // CreateUser returns its result right away. 0 switches to the logged-in panel and loads
        // news, negative codes show an error label, and any other value leaves the form as it is.
        int resultCode = MySQLManager.Instance.CreateUser(GameObject.Find("Create_Username").GetComponentInChildren<UILabel>().text, GameObject.Find("Create_Password").GetComponentInChildren<UILabel>().text, GameObject.Find("Create_PasswordConfirm").GetComponentInChildren<UILabel>().text, string.Empty);

        switch(resultCode)
        {
            case 0:
                m_UserActiveMenu.SetActiveRecursively(true);
                m_UserCreateMenu.SetActiveRecursively(false);

                if (m_bControllerLastMoved)
                {
                    UICamera.selectedObject = GameObject.Find("LogoutUserBtn");
                }

                LoadNewsTable();
                isLoggedIn = true;
                break;
            case -1:
                // Alpha starts above 1, and Update lowers it by 0.01 per frame. The message stays
                // up for about 50 frames before it starts to fade, and reaches 0 after 150 frames.
                m_LastUserCreateError.GetComponent<UILabel>().alpha = 1.5F;
                m_LastUserCreateError.GetComponent<UILabel>().text = "Create User Exception";
                break;
            case -2:
                m_LastUserCreateError.GetComponent<UILabel>().alpha = 1.5F;
                m_LastUserCreateError.GetComponent<UILabel>().text = "Username Already Taken";
                break;
            case -3:
                m_LastUserCreateError.GetComponent<UILabel>().alpha = 1.5F;
                m_LastUserCreateError.GetComponent<UILabel>().text = "Please Input All fields";
                break;
            case -4:
                m_LastUserCreateError.GetComponent<UILabel>().alpha = 1.5F;
                m_LastUserCreateError.GetComponent<UILabel>().text = "Passwords Do Not match";
                break;
            default:
                break;
        }
    }

    void Create_CancelClicked()
    {
        m_UserBeforeMenu.SetActiveRecursively(true);
        m_UserCreateMenu.SetActiveRecursively(false);

        if (m_bControllerLastMoved)
        {
            UICamera.selectedObject = GameObject.Find("NewUserBtn");
        }
    }

    void Active_LogoutClicked()
    {
        // Clearing the current user also stops Update from rebuilding the news list, since that
        // check requires a non-empty user.
        MySQLManager.Instance.m_CurrentUser = string.Empty;

        m_UserActiveMenu.SetActiveRecursively(false);
        m_UserLoginMenu.SetActiveRecursively(true);

        if (m_bControllerLastMoved)
        {
            UICamera.selectedObject = GameObject.Find("Login_CancelBtn");
        }

        m_NormalModeButton.SetActiveRecursively(false);
        m_HCModeButton.SetActiveRecursively(false);
        m_ModeSelectBG.SetActiveRecursively(false);
        m_HCModeDetails.SetActiveRecursively(false);
		isLoggedIn = false;
    }

    void Credits_EnterClicked()
    {
        m_UIOptionsPanel.SetActiveRecursively(false);
        m_UICreditsMenu.SetActiveRecursively(true);
    }

    void Credits_ExitClicked()
    {
        m_UIOptionsPanel.SetActiveRecursively(true);
        m_UICreditsMenu.SetActiveRecursively(false);
        // Going back through OptionsButtonClicked refreshes the checkboxes, resolution label and
        // tabs as if options had just been opened.
        OptionsButtonClicked();
    }

	void DontUpdateClicked()
	{
		// Returns to the main menu and restores whichever user panel matches the static login
		// flag.
		m_UIGameUpdater.SetActiveRecursively(false);
		m_UIMainMenu.SetActiveRecursively(true);
        m_NormalModeButton.SetActiveRecursively(false);
        m_HCModeButton.SetActiveRecursively(false);
        m_ModeSelectBG.SetActiveRecursively(false);
        m_HCModeDetails.SetActiveRecursively(false);
		
		if(isLoggedIn)
		{
            m_UserCreateMenu.SetActiveRecursively(false);
			m_UserLoginMenu.SetActiveRecursively(false);
            m_UserBeforeMenu.SetActiveRecursively(false);
            m_UserActiveMenu.SetActiveRecursively(true);
		}
		else
		{
            m_UserCreateMenu.SetActiveRecursively(false);
			m_UserLoginMenu.SetActiveRecursively(false);
            m_UserActiveMenu.SetActiveRecursively(false);
            m_UserBeforeMenu.SetActiveRecursively(true);
		}

	}
	
	void DownloadUpdateClicked()
	{
		// The request URL comes from the update file. Update then watches m_GameUpdater while
		// m_bAreDownloadingUpdate is set.
		if(m_bOnWindows)
		{
			m_GameUpdater = new WWW(m_sWindowsUpdateURL);
		}
		else if(m_bOnMac)
		{
			m_GameUpdater = new WWW(m_sMacUpdateURL);
		}
		
		m_bAreDownloadingUpdate = true;
		
		m_DlProgressIcon.active = true;
		m_DlProgressLabel.active = true;
		m_DlProgressLabel2.active = true;
		
		// The size label and the buttons are hidden so the download cannot be started twice and
		// only the progress widgets remain.
		GameObject.Find ("FileSizeLabel").active = false;

		GameObject.Find ("DownloadButton").SetActiveRecursively(false);
		GameObject.Find ("CancelButton").SetActiveRecursively(false);
		GameObject.Find ("DLNowLabel").SetActiveRecursively(false);
		
		GameObject newVersionLabel = GameObject.Find ("newVersionLabel");
		if(newVersionLabel)
		{
			newVersionLabel.GetComponent<UILabel>().text = "Once finished the game will close and the file\nshould open to start installation. If not you  \ncan find the file on your desktop and\nopen it manually.";
		}
	}

    void ViewPatchNotes()
    {
        Application.OpenURL("http://updates.example/LMPatchNotes.txt");
    }
	// /PLAY BUTTONS
	
    // LEVEL SELECT FUNCTIONS ==========
    void HCModeClicked()
    {
        // Both mode buttons set the static hardcore flag before opening level select.
        // CheckLevelUnlockStatus and the unlock searches then read the "UnlockedHC" keys instead.
        m_bHardcoreModeActive = true;
        PlayGameClicked();
    }

    void NormalModeClicked()
    {
        m_bHardcoreModeActive = false;
        PlayGameClicked();
    }

    void ShowModeSelection()
    {
        // Shows the mode picker. In controller mode the normal-mode button is selected and
        // highlighted so the stick starts there.
        m_NormalModeButton.SetActiveRecursively(true);
        m_HCModeButton.SetActiveRecursively(true);
        m_ModeSelectBG.SetActiveRecursively(true);

        if (m_bControllerLastMoved)
        {
            UICamera.selectedObject = m_NormalModeButton;
            UICamera.Highlight(m_NormalModeButton, true);
        }
    }

    void PlayGameClicked()
    {
        // Switches from the main menu to the level grid and refreshes the lock states for the
        // current mode. The load fade and spinner are cleared in case they were left visible.
        m_bOnMainMenu = false;
        m_bOnLevelSelectMenu = true;
        GameObject.Find("ModeSelectCollider").GetComponent<BoxCollider>().enabled = false;
        m_UIMainMenu.SetActiveRecursively(false);
        m_UILevelSelect.SetActiveRecursively(true);
        CheckLevelUnlockStatus(m_bHardcoreModeActive);

        GameObject.Find("LevelLoadFade").GetComponent<UISlicedSprite>().alpha = 0.0F;
        GameObject.Find("LevelLoadIcon").GetComponent<UISlicedSprite>().alpha = 0.0F;

        if (!m_bPlayButtonHit)
        {
            m_bPlayButtonHit = true;

            // On the first opening of the run, the buttons for indices 10 to 29 (chapters 2 and 3)
            // are hidden and the grid is repositioned. Then the first button of the current page
            // is selected and scrolled into view.
            for (int i = m_iLevelsInChapter1; i < m_iLevelsInChapter1 + m_iLevelsInChapter2 + m_iLevelsInChapter3; ++i)
            {
                m_LevelSelectButtons[i].SetActiveRecursively(false);
            }

            UIGrid grid = GameObject.Find("LevelSelectGrid").GetComponent<UIGrid>();
            grid.Reposition();

            m_ChapterBackButton.SetActiveRecursively(false);
			m_ChapterBackButtonXbox.active = false;
			
			if(m_iCurrentSelectScreenPage == 1)
			{
				m_ActiveLevelButton = m_LevelSelectButtons[0].transform.FindChild ("LoadLevelButton").gameObject;
			}
			else if(m_iCurrentSelectScreenPage == 2)
			{
				m_ActiveLevelButton = m_LevelSelectButtons[m_iLevelsInChapter1].transform.FindChild ("LoadLevelButton").gameObject;
			}
			else if(m_iCurrentSelectScreenPage == 3)
			{
				m_ActiveLevelButton = m_LevelSelectButtons[m_iLevelsInChapter1 + m_iLevelsInChapter2].transform.FindChild ("LoadLevelButton").gameObject;
			}
			
			LoadLevelButtonHover(m_ActiveLevelButton, true);
			int levelButtonIndex = m_LevelSelectButtons.IndexOf(m_ActiveLevelButton.transform.parent.gameObject);
			GameObject.Find("UIPanel (Scroll Bar)").GetComponent<UIScrollBar>().scrollValue = m_ChapterScrollPosValues[levelButtonIndex];
        }
        else
        {
            // On later openings, the page is stepped back and SwitchChapter(null) steps it
            // forward, which reapplies the stored chapter.
            m_iCurrentSelectScreenPage--;
            SwitchChapter(null);
        }
    }

    /// <summary>
    /// Changes the chapter page and redraws it. A null argument or the forward button adds one, and
    /// the back button subtracts one. Each page sets the title colours and text, arrow visibility,
    /// the visible button range and the background scenery, and then selects the chapter's first
    /// unlocked button.
    /// </summary>
    void SwitchChapter(GameObject obj)
    { 
			
        if (obj == null)
        {
            m_iCurrentSelectScreenPage++;
        }
        else if (obj.name == "ChapterBackButton")
        {
            m_iCurrentSelectScreenPage--;
        }
        else if (obj.name == "ChapterForwardButton")
        {
            m_iCurrentSelectScreenPage++;
        }
		
		//---
		if(m_iCurrentSelectScreenPage == 1)
        {
            // Chapter texts and button visibility are only touched while level select is open. The
            // scenery below is switched either way, which is how Start sets the background from
            // the main menu.
            if (m_bOnLevelSelectMenu)
            {
                // The colours are written as 0–255 values divided by 255. Chapter 1 is a grey with
                // alpha 211/255 ≈ 0.83.
                GameObject.Find("TitleGlowColor").GetComponent<UITiledSprite>().color = new Color(186.0F / 255.0F, 186.0F / 255.0F, 186.0F / 255.0F, 211.0F / 255.0F);
                GameObject.Find("BackgroundColor").GetComponent<UITiledSprite>().color = new Color(186.0F / 255.0F, 186.0F / 255.0F, 186.0F / 255.0F, 211.0F / 255.0F);

                GameObject.Find("ChapterTitle").GetComponent<UILabel>().text = "Chapter 1: Rolling Solo";
				GameObject.Find("Label_UnlockLevels").GetComponent<UILabel>().text = "Learn the basics of the game as well as each marbles' strengths and weaknesses.";
				m_ChapterForwardButton.SetActiveRecursively(true);
				m_ChapterBackButton.SetActiveRecursively(false);
				
				m_ChapterBackButtonXbox.active = false;
				m_ChapterForwardButtonXbox.active = true;

                for (int i = 0; i < m_LevelSelectButtons.Count; ++i)
                {
                    if (i < m_iLevelsInChapter1)
                    {
                        m_LevelSelectButtons[i].SetActiveRecursively(true);
                    }
                    else
                    {
                        m_LevelSelectButtons[i].SetActiveRecursively(false);
                    }
                }
            }

			m_GreenTiles.SetActiveRecursively(true);
			m_SkyDome.SetActiveRecursively(true);
			
            m_BrownTiles.SetActiveRecursively(false);
			m_CubeBoxDusk.SetActiveRecursively(false);

            for (int i = 0; i < m_BirdFlocks.Count; ++i)
            {
                m_BirdFlocks[i].SetActiveRecursively(false);
            }
			
			m_BlueTiles.SetActiveRecursively(false);
			m_CubeBoxSpace.SetActiveRecursively(false);
        }
        else if(m_iCurrentSelectScreenPage == 2)
        {
            if (m_bOnLevelSelectMenu)
            {
                GameObject.Find("TitleGlowColor").GetComponent<UITiledSprite>().color = new Color(255.0F / 255.0F, 156.0F / 255.0F, 158.0F / 255.0F, 211.0F / 255.0F);
                GameObject.Find("BackgroundColor").GetComponent<UITiledSprite>().color = new Color(255.0F / 255.0F, 156.0F / 255.0F, 158.0F / 255.0F, 211.0F / 255.0F);

                GameObject.Find("ChapterTitle").GetComponent<UILabel>().text = "Chapter 2: Dynamic Duos";
				GameObject.Find("Label_UnlockLevels").GetComponent<UILabel>().text = "Control two marbles and experience the powers of working together!";
				m_ChapterForwardButton.SetActiveRecursively(true);
				m_ChapterBackButton.SetActiveRecursively(true);
				
				m_ChapterBackButtonXbox.active = true;
				m_ChapterForwardButtonXbox.active = true;

                for (int i = 0; i < m_LevelSelectButtons.Count; ++i)
                {
                    if (i < m_iLevelsInChapter1)
                    {
                        m_LevelSelectButtons[i].SetActiveRecursively(false);
                    }
                    else if (i >= m_iLevelsInChapter1 && i < m_iLevelsInChapter1 + m_iLevelsInChapter2)
                    {
                        m_LevelSelectButtons[i].SetActiveRecursively(true);
                    }
                    else if (i >= m_iLevelsInChapter1 + m_iLevelsInChapter2)
                    {
                        m_LevelSelectButtons[i].SetActiveRecursively(false);
                    }
                }
            }

			m_GreenTiles.SetActiveRecursively(false);
			m_SkyDome.SetActiveRecursively(false);
			
			m_BrownTiles.SetActiveRecursively(true);
			m_CubeBoxDusk.SetActiveRecursively(true);
			
			// BIRD GROUPS
			if(m_BirdFlocks.Count == 0)
			{
		        GameObject[] birdFlocks = GameObject.FindGameObjectsWithTag( "Bird" );
		        if (birdFlocks != null)
		        {
		            foreach(GameObject go in birdFlocks)
		            {
		                m_BirdFlocks.Add(go);
		            }
		        }
			}
			else
			{
			    for (int i = 0; i < m_BirdFlocks.Count; ++i)
			    {
			        m_BirdFlocks[i].SetActiveRecursively(true);
			    }
			}			
			
			m_BlueTiles.SetActiveRecursively(false);
			m_CubeBoxSpace.SetActiveRecursively(false);
		}
		else if(m_iCurrentSelectScreenPage == 3)
        {
            if (m_bOnLevelSelectMenu)
            {
                GameObject.Find("TitleGlowColor").GetComponent<UITiledSprite>().color = new Color(143.0F / 255.0F, 161.0F / 255.0F, 255.0F / 255.0F, 211.0F / 255.0F);
                GameObject.Find("BackgroundColor").GetComponent<UITiledSprite>().color = new Color(143.0F / 255.0F, 161.0F / 255.0F, 255.0F / 255.0F, 211.0F / 255.0F);

                GameObject.Find("ChapterTitle").GetComponent<UILabel>().text = "Chapter 3: Together at Last";
				GameObject.Find("Label_UnlockLevels").GetComponent<UILabel>().text = "You'll need to use teamwork to get all marbles to the end of each level.";
				m_ChapterForwardButton.SetActiveRecursively(false);
				m_ChapterBackButton.SetActiveRecursively(true);
				
				m_ChapterBackButtonXbox.active = true;
				m_ChapterForwardButtonXbox.active = false;

                for (int i = 0; i < m_LevelSelectButtons.Count; ++i)
                {
                    if (i < m_iLevelsInChapter1 + m_iLevelsInChapter2)
                    {
                        m_LevelSelectButtons[i].SetActiveRecursively(false);
                    }
                    else
                    {
                        m_LevelSelectButtons[i].SetActiveRecursively(true);
                    }
                }
            }
			
			m_GreenTiles.SetActiveRecursively(false);
			m_SkyDome.SetActiveRecursively(false);
			
			m_BrownTiles.SetActiveRecursively(false);
			m_CubeBoxDusk.SetActiveRecursively(false);
			
			for (int i = 0; i < m_BirdFlocks.Count; ++i)
			{
			    m_BirdFlocks[i].SetActiveRecursively(false);
			}
			
			m_BlueTiles.SetActiveRecursively(true);
			m_CubeBoxSpace.SetActiveRecursively(true);
        }
		//---
		
        // move to top again
        if (m_bOnLevelSelectMenu)
        {
            GameObject.Find("LevelSelectGrid").GetComponent<UIGrid>().Reposition();
            GameObject.Find("UIPanel (Scroll Bar)").GetComponent<UIScrollBar>().scrollValue = 0.0F;
			
			if(m_iCurrentSelectScreenPage == 1)
			{
				m_ActiveLevelButton = m_LevelSelectButtons[0].transform.FindChild ("LoadLevelButton").gameObject;
				LoadLevelButtonHover(m_ActiveLevelButton, true);
			}
			else if(m_iCurrentSelectScreenPage == 2)
			{
				// find unlocked level
				int index = m_iLevelsInChapter1;
				int levelNum = index + 1;
				string postfix = "Unlocked";
				
				if(m_bHardcoreModeActive)
					postfix = "UnlockedHC";
								
				// The scan is not limited to the chapter. With levels 11 to 20 all locked and
				// level 21 unlocked, index 20 is chosen.
				for(int i = index; i < m_LevelSelectButtons.Count; ++i )
				{
					if(PlayerPrefs.GetInt("Level" + levelNum + postfix) > 0) // IS UNLOCKED
					{
						m_ActiveLevelButton = m_LevelSelectButtons[index].transform.FindChild ("LoadLevelButton").gameObject;
						LoadLevelButtonHover(m_ActiveLevelButton, true);
						break;
					}
					++index;
					++levelNum;
				}
			}
			else if(m_iCurrentSelectScreenPage == 3)
			{
				int index = m_iLevelsInChapter1 + m_iLevelsInChapter2;
				int levelNum = index + 1;
				string postfix = "Unlocked";
				
				if(m_bHardcoreModeActive)
					postfix = "UnlockedHC";
								
				for(int i = index; i < m_LevelSelectButtons.Count; ++i )
				{
					if(PlayerPrefs.GetInt("Level" + levelNum + postfix) > 0) // IS UNLOCKED
					{
						m_ActiveLevelButton = m_LevelSelectButtons[index].transform.FindChild ("LoadLevelButton").gameObject;
						LoadLevelButtonHover(m_ActiveLevelButton, true);
						break;
					}
					++index;
					++levelNum;
				}
			}
			
			// Whatever button ended up active decides the scroll position. This replaces the 0 set
			// just above.
			int levelButtonIndex = m_LevelSelectButtons.IndexOf(m_ActiveLevelButton.transform.parent.gameObject);
			GameObject.Find("UIPanel (Scroll Bar)").GetComponent<UIScrollBar>().scrollValue = m_ChapterScrollPosValues[levelButtonIndex];
        }
    }

    void LoadLevelButtonClicked(GameObject obj)
    {
        // Enables a collider over the screen, which blocks further clicks while the next scene
        // loads.
        GameObject.Find("LoadCollider").GetComponent<BoxCollider>().enabled = true;

        // The parent's name carries the level number after "LevelButton". "LevelButton07" gives
        // "07" and then 7, which is loaded as the scene with that build index.
        string obName = obj.transform.parent.name.Substring(11); //get level number

        int level = int.Parse(obName);

        GameObject.Find("LevelLoadFade").GetComponent<UISlicedSprite>().alpha = 0.630F;

        GameObject.Find("LevelLoadIcon").GetComponent<UISlicedSprite>().alpha = 1.0F;
        Application.LoadLevelAsync(level);
    }

    /// <summary>
    /// On enter, all buttons are reset to their normal scale and white outline. The hovered
    /// button's coloured glow then becomes m_CurrentGlow for Update to fade in, and it becomes the
    /// active and selected button. On exit, the white outline returns and the glow and selection
    /// are cleared.
    /// </summary>
    void LoadLevelButtonHover(GameObject obj, bool bEntered)
    {
        if (bEntered)
        {
            foreach (GameObject go in m_LevelSelectButtons)
            {
                go.transform.FindChild("LoadLevelButton").transform.localScale = new Vector3(1.0F, 4.0F, 1.0F);
                //Glows
                go.transform.FindChild("LevelButtonGlow").GetComponent<UISlicedSprite>().alpha = 0.0F;
                go.transform.FindChild("LevelButtonGlowWhite").GetComponent<UISlicedSprite>().enabled = true;
            }

            m_CurrentGlow = obj.transform.parent.Find("LevelButtonGlow").GetComponent<UISlicedSprite>();
            obj.transform.parent.Find("LevelButtonGlowWhite").GetComponent<UISlicedSprite>().enabled = false;

            m_ActiveLevelButton = obj;
            UICamera.selectedObject = m_ActiveLevelButton;
        }
        else
        {
            obj.transform.parent.Find("LevelButtonGlowWhite").GetComponent<UISlicedSprite>().enabled = true;
            if (m_CurrentGlow != null)
            {
                m_CurrentGlow.alpha = 0.0F;
            }
            m_CurrentGlow = null;

            UICamera.selectedObject = null;
        }
    }
	
	void LeaveLevelSelect()
	{	
		// Returns to the main menu. The mode picker is hidden and the user panel matching the
		// login flag is restored, with news reloaded when logged in.
		m_bOnMainMenu = true;
		m_bOnLevelSelectMenu = false;
		m_UIMainMenu.SetActiveRecursively(true);
		m_UILevelSelect.SetActiveRecursively(false);

        m_NormalModeButton.SetActiveRecursively(false);
        m_HCModeButton.SetActiveRecursively(false);
        m_ModeSelectBG.SetActiveRecursively(false);

        if(isLoggedIn)
		{
			m_UserActiveMenu.SetActiveRecursively(true);
			m_UserLoginMenu.SetActiveRecursively(false);
            m_UserBeforeMenu.SetActiveRecursively(false);
            m_UserCreateMenu.SetActiveRecursively(false);
			
			LoadNewsTable();
		}
		else
		{
            m_UserBeforeMenu.SetActiveRecursively(true);
			m_UserLoginMenu.SetActiveRecursively(false);
			m_UserCreateMenu.SetActiveRecursively(false);
            m_UserActiveMenu.SetActiveRecursively(false);
		}
		
		UICamera.selectedObject = GameObject.Find("PlayButton");
	}
    // /LEVEL SELECT FUNCTIONS ==========


	// OPTIONS MENU FUNCTIONS ==========
	void OptionsButtonClicked()
	{
		// Opens options and copies the current settings into the widgets. The checkboxes come from
		// the static flags, the resolution label from the actual window size, and fullscreen,
		// vsync and antialiasing from the engine. Then the audio tab is shown.
		m_bOnMainMenu = false;
		m_bOnOptionsMenu = true;
		
		m_UIMainMenu.SetActiveRecursively(false);
		m_UIOptionsMenu.SetActiveRecursively(true);
        m_UICreditsMenu.SetActiveRecursively(false);
		
		// SET CHECKBOX VALUES
		if(m_bHideCursorIfWindowed)
		{
			GameObject.Find ("LockCursorCheckBox").GetComponent<UICheckbox>().isChecked = true;
		}
		else
		{
			GameObject.Find ("LockCursorCheckBox").GetComponent<UICheckbox>().isChecked = false;
		}
		
		if(m_bHoldMouseForCameraMove)
		{
			GameObject.Find ("HoldMouseCheckBox").GetComponent<UICheckbox>().isChecked = true;
		}
		else
		{
			GameObject.Find ("HoldMouseCheckBox").GetComponent<UICheckbox>().isChecked = false;
		}
		
		if(m_bInvertCamVertical)
		{
			GameObject.Find ("InvertVertCheckBox").GetComponent<UICheckbox>().isChecked = true;
		}
		else
		{
			GameObject.Find ("InvertVertCheckBox").GetComponent<UICheckbox>().isChecked = false;
		}
		
		if(m_bInvertCamHorizontal)
		{
			GameObject.Find ("InvertHorCheckBox").GetComponent<UICheckbox>().isChecked = true;
		}
		else
		{
			GameObject.Find ("InvertHorCheckBox").GetComponent<UICheckbox>().isChecked = false;
		}
		// /SET CHECKBOX VALUES
		m_CurrentResolution = Screen.currentResolution;

		m_CurrentResolution.width = Screen.width;
		m_CurrentResolution.height = Screen.height;
		
		// figure out array index
		for(int i = 0; i < m_ResolutionsUserHas.Count; i++)
		{
			if(m_ResolutionsUserHas[i].width == m_CurrentResolution.width)
			{
				if(m_ResolutionsUserHas[i].height == m_CurrentResolution.height)
				{
					m_iCurrentResolutionIndex = i;
					break;
				}
			}
		}
		
		m_iResolutionIndexGoingIn = m_iCurrentResolutionIndex;
		
		// The label text has the form "1280x720", which ApplyVideoChanges parses back into width
		// and height.
		GameObject.Find ("ResolutionLabel").GetComponent<UILabel>().text = m_ResolutionsUserHas[m_iCurrentResolutionIndex].width + "x" + m_ResolutionsUserHas[m_iCurrentResolutionIndex].height;
		
		// FULLSCREEN
		if(Screen.fullScreen == true)
		{
			GameObject.Find("FullscreenCheckBox").GetComponent<UICheckbox>().isChecked = true;
		}
		else 
		{
			GameObject.Find("FullscreenCheckBox").GetComponent<UICheckbox>().isChecked = false;
		}
		
		// VSYNC
		if(QualitySettings.vSyncCount == 0)
		{
			GameObject.Find("VsyncCheckBox").GetComponent<UICheckbox>().isChecked = false;
		}
		else if(QualitySettings.vSyncCount == 1)
		{
			GameObject.Find("VsyncCheckBox").GetComponent<UICheckbox>().isChecked = true;
		}
		
		// AA QUALITY
		GameObject.Find("AAQualityLabel").GetComponent<UILabel>().text = QualitySettings.antiAliasing + "x MSAA";
		
		m_AudioTabButton.GetComponentInChildren<UISlicedSprite>().color = Color.white;
		m_VideoTabButton.GetComponentInChildren<UISlicedSprite>().color = Color.white;
		m_ControlsTabButton.GetComponentInChildren<UISlicedSprite>().color = Color.white;

		ChangeOptionsTab(m_AudioTabButton);
	}
		
	/// <summary>
	/// Applies and saves what the video tab shows. The chosen resolution and antialiasing are read
	/// back from the label texts, and vsync and fullscreen from their checkboxes. Confirming the
	/// index here makes LeaveOptionsMenu keep the new resolution.
	/// </summary>
	void ApplyVideoChanges()
	{
		m_iResolutionIndexGoingIn = m_iCurrentResolutionIndex;

		int newWidth = Screen.width;
		int newHeight = Screen.height;
		
		bool changedResolution = false;

		string resText = GameObject.Find("ResolutionLabel").GetComponentInChildren<UILabel>().text;
	    
		// For the label "1280x720", the text before 'x' gives 1280 and the text after it gives
		// 720.
		int tempWidth = int.Parse(resText.Substring(0, resText.IndexOf('x')));
		int tempHeight = int.Parse(resText.Substring(resText.IndexOf('x') + 1));
		
		if(tempWidth != newWidth || tempHeight != newHeight)
		{
			changedResolution = true;
		}
			
		string aaText = GameObject.Find("AAQualityLabel").GetComponentInChildren<UILabel>().text;
			
		int tempAA = int.Parse(aaText.Substring(0, 1));
		
		UICheckbox vsyncCheckbox = GameObject.Find("VsyncCheckBox").GetComponent<UICheckbox>();
		
		// Vsync is only switched between counts 0 and 1. Any other current count is left alone.
		if(QualitySettings.vSyncCount == 0 && vsyncCheckbox.isChecked) 
        {
            QualitySettings.vSyncCount = 1;
        }
        else if(QualitySettings.vSyncCount == 1 && !vsyncCheckbox.isChecked)
        {
            QualitySettings.vSyncCount = 0;
        }
		
        UICheckbox fullscreenCheckbox = GameObject.Find("FullscreenCheckBox").GetComponent<UICheckbox>();

        // && binds tighter than ||, so the resolution is reapplied when fullscreen was turned on,
        // turned off, or the size changed. Otherwise it is not reapplied.
        if (!Screen.fullScreen && fullscreenCheckbox.isChecked || Screen.fullScreen && !fullscreenCheckbox.isChecked || changedResolution)
        {
			Screen.SetResolution(tempWidth, tempHeight, fullscreenCheckbox.isChecked);
        }
			
		if(QualitySettings.antiAliasing != tempAA)
		{
			QualitySettings.antiAliasing = tempAA;
		}
			
		// The values are saved even if nothing changed, so the stored keys always match what was
		// last applied.
		PlayerPrefs.SetInt("ScreenWidth", tempWidth);
		PlayerPrefs.SetInt("ScreenHeight", tempHeight);
		PlayerPrefs.SetInt("AAQuality", tempAA);
		
		if(fullscreenCheckbox.isChecked)
		{
			PlayerPrefs.SetInt("FullScreen", 1);
		}
		else 
		{
			PlayerPrefs.SetInt("FullScreen", 0);
		}	
			
		if(vsyncCheckbox.isChecked)
		{
			PlayerPrefs.SetInt("Vsync", 1);
		}
		else 
		{
			PlayerPrefs.SetInt("Vsync", 0);
		}	
			
			
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Only moves the index and label, wrapping at both ends. With 5 entries, forward from index 4
	/// goes to 0 and back from 0 goes to 4. Nothing is applied until ApplyVideoChanges.
	/// </summary>
	void ChangeResolutionText(GameObject obj)
	{
		if(obj.name == "ResolutionForwardButton")
		{
			++m_iCurrentResolutionIndex;
			
			if(m_iCurrentResolutionIndex > (m_ResolutionsUserHas.Count - 1))
			{
				m_iCurrentResolutionIndex = 0;
			}
		}
		else if(obj.name == "ResolutionBackButton")
		{
			--m_iCurrentResolutionIndex;
			
			if(m_iCurrentResolutionIndex < 0)
			{
				m_iCurrentResolutionIndex = m_ResolutionsUserHas.Count - 1;
			}
		}
		
		GameObject.Find("ResolutionLabel").GetComponent<UILabel>().text = m_ResolutionsUserHas[m_iCurrentResolutionIndex].width + "x" + m_ResolutionsUserHas[m_iCurrentResolutionIndex].height;
	}

	/// <summary>
	/// Cycles the label's sample count: forward 2→4→8→2 and back 2→8→4→2. Nothing reaches
	/// QualitySettings until ApplyVideoChanges.
	/// </summary>
	void ChangeAAQualityText(GameObject obj)
	{
		if(obj.name == "AAQualityForwardButton")
		{
			int currentAA = int.Parse(GameObject.Find("AAQualityLabel").GetComponent<UILabel>().text.Substring(0, 1));
			
			if(currentAA == 2)
				currentAA = 4;
			else if(currentAA == 4)
				currentAA = 8;
			else if(currentAA == 8)
				currentAA = 2;
			
			GameObject.Find("AAQualityLabel").GetComponent<UILabel>().text = currentAA + "x MSAA";
		}
		else if(obj.name == "AAQualityBackButton")
		{
			int currentAA = int.Parse(GameObject.Find("AAQualityLabel").GetComponent<UILabel>().text.Substring(0, 1));
			
			if(currentAA == 2)
				currentAA = 8;
			else if(currentAA == 4)
				currentAA = 2;
			else if(currentAA == 8)
				currentAA = 4;
			
			GameObject.Find("AAQualityLabel").GetComponent<UILabel>().text = currentAA + "x MSAA";
		}
		
	}
	
	/// <summary>
	/// The control checkboxes update their static flag and save at once, so gameplay scenes read
	/// the new value without waiting for the options screen to close.
	/// </summary>
	void HideCursorClicked(GameObject obj)
	{
		if(obj.GetComponent<UICheckbox>().isChecked == false)
		{
			PlayerPrefs.SetInt("HideCursor", 0);
			m_bHideCursorIfWindowed = false;
		}
		else if(obj.GetComponent<UICheckbox>().isChecked == true)
		{
			PlayerPrefs.SetInt("HideCursor", 1);
			m_bHideCursorIfWindowed = true;
		}
		
		PlayerPrefs.Save();
	}
	
	void HoldMouseClicked(GameObject obj)
	{
		if(obj.GetComponent<UICheckbox>().isChecked == false)
		{
			PlayerPrefs.SetInt("HoldMouseCam", 0);
			m_bHoldMouseForCameraMove = false;
		}
		else
		{
			PlayerPrefs.SetInt("HoldMouseCam", 1);
			m_bHoldMouseForCameraMove = true;
		}
		
		PlayerPrefs.Save();
	}
	
	void InvertVertClicked(GameObject obj)
	{
		if(obj.GetComponent<UICheckbox>().isChecked == false)
		{
			PlayerPrefs.SetInt("InvertCamVert", 0);
			m_bInvertCamVertical = false;
		}
		else 
		{
			PlayerPrefs.SetInt("InvertCamVert", 1);
			m_bInvertCamVertical = true;
		}
		
		PlayerPrefs.Save();
	}
	
	void InvertHorClicked(GameObject obj)
	{
		if(obj.GetComponent<UICheckbox>().isChecked == false)
		{
            PlayerPrefs.SetInt("InvertCamHor", 0);
			 m_bInvertCamHorizontal = false;
		}
		else 
		{
            PlayerPrefs.SetInt("InvertCamHor", 1);
			m_bInvertCamHorizontal = true;
		}
		
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The clicked tab's collider is disabled so it cannot be clicked again while selected. The
	/// other tabs' colliders are re-enabled, and only the clicked tab's element group stays active.
	/// </summary>
	void ChangeOptionsTab(GameObject obj)
	{
		string obName = obj.name;
		
		obj.GetComponent<BoxCollider>().enabled = false;
		obj.GetComponentInChildren<UISlicedSprite>().spriteName = "Selected_Tab";
			
		if(obName == "AudioTabButton")
		{
			m_VideoTabButton.GetComponentInChildren<UISlicedSprite>().spriteName = "Un-Selected_Tab";
			m_ControlsTabButton.GetComponentInChildren<UISlicedSprite>().spriteName = "Un-Selected_Tab";
			
			m_VideoTabButton.GetComponent<BoxCollider>().enabled = true;
			m_ControlsTabButton.GetComponent<BoxCollider>().enabled = true;
			
			m_AudioElements.SetActiveRecursively(true);
			m_VideoElements.SetActiveRecursively(false);
			m_ControlsElements.SetActiveRecursively(false);
		}
		else if(obName == "VideoTabButton") 
		{
			m_AudioTabButton.GetComponentInChildren<UISlicedSprite>().spriteName = "Un-Selected_Tab";
			m_ControlsTabButton.GetComponentInChildren<UISlicedSprite>().spriteName = "Un-Selected_Tab";
			
			m_AudioTabButton.GetComponent<BoxCollider>().enabled = true;
			m_ControlsTabButton.GetComponent<BoxCollider>().enabled = true;
			
			m_AudioElements.SetActiveRecursively(false);
			m_VideoElements.SetActiveRecursively(true);
			m_ControlsElements.SetActiveRecursively(false);
		}
		else if(obName == "ControlsTabButton")
		{
			m_VideoTabButton.GetComponentInChildren<UISlicedSprite>().spriteName = "Un-Selected_Tab";
			m_AudioTabButton.GetComponentInChildren<UISlicedSprite>().spriteName = "Un-Selected_Tab";
			
			m_AudioTabButton.GetComponent<BoxCollider>().enabled = true;
			m_VideoTabButton.GetComponent<BoxCollider>().enabled = true;
			
			m_AudioElements.SetActiveRecursively(false);
			m_VideoElements.SetActiveRecursively(false);
			m_ControlsElements.SetActiveRecursively(true);
		}
	}
	
	void LeaveOptionsMenu()
	{
		// Leaving without applying discards the resolution picked with the arrows.
		// ApplyVideoChanges makes both indices equal, so an applied choice is kept.
		if(m_iCurrentResolutionIndex != m_iResolutionIndexGoingIn)
		{
			m_iCurrentResolutionIndex = m_iResolutionIndexGoingIn;
		}
		
		m_bOnMainMenu = true;
		m_bOnOptionsMenu = false;
		m_UIMainMenu.SetActiveRecursively(true);
		m_UIOptionsMenu.SetActiveRecursively(false);

        m_NormalModeButton.SetActiveRecursively(false);
        m_HCModeButton.SetActiveRecursively(false);
        m_ModeSelectBG.SetActiveRecursively(false);
        m_HCModeDetails.SetActiveRecursively(false);

        UICamera.selectedObject = m_OptionsButton;

        if (isLoggedIn)
        {
            m_UserActiveMenu.SetActiveRecursively(true);
            m_UserLoginMenu.SetActiveRecursively(false);
            m_UserBeforeMenu.SetActiveRecursively(false);
            m_UserCreateMenu.SetActiveRecursively(false);

            LoadNewsTable();
        }
        else
        {
            m_UserBeforeMenu.SetActiveRecursively(true);
            m_UserLoginMenu.SetActiveRecursively(false);
            m_UserCreateMenu.SetActiveRecursively(false);
            m_UserActiveMenu.SetActiveRecursively(false);
        }

        // Slider changes only call PlayerPrefs.Set while the menu is open. This save is what
        // writes them to disk.
        PlayerPrefs.Save();
	}
	// /OPTIONS MENU FUNCTIONS ==========

	// MARBLE SKINS MENU FUNCTIONS
	void MarbleSkinsClicked()
	{
		// Opens the skin screen and starts the camera flight toward the marbles. Unless this is
		// the demo, CheckSkinUnlockStatus runs first so newly earned skins show as unlocked.
		m_UIMainMenu.SetActiveRecursively(false);
		m_UISkinsMenu.SetActiveRecursively(true);
        m_SkinDetails.SetActiveRecursively(false);
		
		m_bCameraFlyForward = true;
		m_bCameraFlyBack = false;
		
		m_bOnMainMenu = false;
		m_bOnMarbleSkinMenu = true;
		
		if(!g_bIsDemoVersion)
		{
			CheckSkinUnlockStatus ();
		}
	}
	
	/// <summary>
	/// Checks nine unlock rules and sets the matching "{Type}Skin{n}" key to 1. It returns true if
	/// at least one of those keys was 0 before. With the default chapter sizes of 10: Metal 2 needs
	/// best times in 1–10, Metal 3 at-par times in 21–30, and Metal 4 level 21 hardcore unlocked.
	/// Paper 2 needs times in 21–30, Paper 3 par in 11–20, and Paper 4 level 11 hardcore unlocked.
	/// Rubber 2 needs times in 11–20, Rubber 3 par in 1–10, and Rubber 4 the loaded scene 30 in
	/// hardcore.
	/// </summary>
	public static bool CheckSkinUnlockStatus ()
	{
		int chapter1Levels = m_iLevelsInChapter1;
		int chapter2Levels = m_iLevelsInChapter2;
		int chapter3Levels = m_iLevelsInChapter3;
		
		bool unlockedNewSkin = false;
		
		bool allLevelsBeat = true;
		for(int i = 1; i < chapter1Levels + 1; ++i)
		{
			// A best time of 0 or less means the level was never finished.
			if(PlayerPrefs.GetFloat("Level" + i.ToString() + "Time") <= 0.0F)
			{
				allLevelsBeat = false;
				break;
			}
		}
							
		if(allLevelsBeat)
		{
			if(PlayerPrefs.GetInt("MetalSkin2") == 0)
			{
				unlockedNewSkin = true;
			}
			
			PlayerPrefs.SetInt("MetalSkin2", 1);
		}
		
		allLevelsBeat = true;
		for(int i = chapter1Levels + chapter2Levels + 1; i < chapter1Levels + chapter2Levels + chapter3Levels + 1; ++i)
		{
			// A par rule fails when the par list is empty or when any best time is missing or over
			// its par. For example, level 21 (par 105) with a best of 104.9 passes, and with 105.1
			// it fails.
			if(m_LevelParTimes.Count > 0)
			{
				if(PlayerPrefs.GetFloat("Level" + i.ToString() + "Time") > m_LevelParTimes[i - 1] || PlayerPrefs.GetFloat("Level" + i.ToString() + "Time") <= 0.0F)
				{
					allLevelsBeat = false;
					break;
				}
			}
			else 
			{
				allLevelsBeat = false;
			}
		}
							
		if(allLevelsBeat)
		{
			if(PlayerPrefs.GetInt("MetalSkin3") == 0)
			{
				unlockedNewSkin = true;
			}
			
			PlayerPrefs.SetInt("MetalSkin3", 1);
		}	
		
		allLevelsBeat = true;
		
		// The hardcore rules only check one unlock key. Level 21 (chapter 3's first level) being
		// unlocked in hardcore earns Metal 4.
		if(PlayerPrefs.GetInt("Level" + (chapter1Levels + chapter2Levels + 1) + "UnlockedHC") <= 0)
			allLevelsBeat = false;
				
		if(allLevelsBeat)
		{
			if(PlayerPrefs.GetInt("MetalSkin4") == 0)
			{
				unlockedNewSkin = true;
			}
			
			PlayerPrefs.SetInt("MetalSkin4", 1);
		}
		
		allLevelsBeat = true;
		for(int i = chapter1Levels + chapter2Levels + 1; i < chapter1Levels + chapter2Levels + chapter3Levels + 1; ++i)
		{
			if(PlayerPrefs.GetFloat("Level" + i.ToString() + "Time") <= 0.0F)
			{
				allLevelsBeat = false;
				break;
			}
		}
							
		if(allLevelsBeat)
		{
			if(PlayerPrefs.GetInt("PaperSkin2") == 0)
			{
				unlockedNewSkin = true;
			}
			
			PlayerPrefs.SetInt("PaperSkin2", 1);
		}
		
		allLevelsBeat = true;
		for(int i = chapter1Levels + 1; i < chapter1Levels + chapter2Levels + 1; ++i)
		{
			if(m_LevelParTimes.Count > 0)
			{
				if(PlayerPrefs.GetFloat("Level" + i.ToString() + "Time") > m_LevelParTimes[i - 1] || PlayerPrefs.GetFloat("Level" + i.ToString() + "Time") <= 0.0F)
				{
					allLevelsBeat = false;
					break;
				}
			}
			else 
			{
				allLevelsBeat = false;
			}
		}
							
		if(allLevelsBeat)
		{
			if(PlayerPrefs.GetInt("PaperSkin3") == 0)
			{
				unlockedNewSkin = true;
			}
			PlayerPrefs.SetInt("PaperSkin3", 1);
		}
		
		allLevelsBeat = true;
		
		if(PlayerPrefs.GetInt("Level" + (chapter1Levels + 1) + "UnlockedHC") <= 0)
			allLevelsBeat = false;
		
		if(allLevelsBeat)
		{
			if(PlayerPrefs.GetInt("PaperSkin4") == 0)
			{
				unlockedNewSkin = true;
			}
			
			PlayerPrefs.SetInt("PaperSkin4", 1);
		}
		
		allLevelsBeat = true;
		for(int i = chapter1Levels + 1; i < chapter1Levels + chapter2Levels + 1; ++i)
		{
			if(PlayerPrefs.GetFloat("Level" + i.ToString() + "Time") <= 0.0F)
			{
				allLevelsBeat = false;
				break;
			}
		}
							
		if(allLevelsBeat)
		{
			if(PlayerPrefs.GetInt("RubberSkin2") == 0)
			{
				unlockedNewSkin = true;
			}
			
			PlayerPrefs.SetInt("RubberSkin2", 1);
		}

		allLevelsBeat = true;
		for(int i = 1; i < chapter1Levels + 1; ++i)
		{
			if(m_LevelParTimes.Count > 0)
			{
				if(PlayerPrefs.GetFloat("Level" + i.ToString() + "Time") > m_LevelParTimes[i - 1] || PlayerPrefs.GetFloat("Level" + i.ToString() + "Time") <= 0.0F)
				{
					allLevelsBeat = false;
					break;
				}
			}
			else 
			{
				allLevelsBeat = false;
			}
		}
							
		if(allLevelsBeat)
		{
			if(PlayerPrefs.GetInt("RubberSkin3") == 0)
			{
				unlockedNewSkin = true;
			}
			
			PlayerPrefs.SetInt("RubberSkin3", 1);
		}

		allLevelsBeat = false;
				
		// Rubber 4 depends on the scene now loaded. It is met when the scene index equals the
		// total level count, 30, while hardcore mode is on.
		if(Application.loadedLevel == (chapter1Levels + chapter2Levels + chapter3Levels) && m_bHardcoreModeActive)
			allLevelsBeat = true;
							
		if(allLevelsBeat)
		{
			if(PlayerPrefs.GetInt("RubberSkin4") == 0)
			{
				unlockedNewSkin = true;
			}
			
			PlayerPrefs.SetInt("RubberSkin4", 1);
		}
		
		PlayerPrefs.Save();
		
		return unlockedNewSkin;
	}
	
	/// <summary>
	/// Advances the chosen marble to its next skin, wrapping to 0 after the last material: 1 is
	/// paper, 2 rubber and 3 metal. An unlocked skin is applied and saved as the marble's choice. A
	/// locked one only shows m_SkinLockedMaterial and leaves the saved choice unchanged.
	/// </summary>
	void SwitchBetweenSkins(int marbleType)
	{
		if(marbleType == 1) // paper
		{
			m_iPaperSkinIndex++;
			
			if(m_iPaperSkinIndex >= m_PaperMaterials.Length)
			{
				m_iPaperSkinIndex = 0;
			}
			
			// A missing key reads as 0, so a skin index without a seeded key shows as locked.
			if(PlayerPrefs.GetInt("PaperSkin" + m_iPaperSkinIndex) != 0)
			{
            	m_PaperMarble.renderer.material = m_PaperMaterials[m_iPaperSkinIndex];
				PlayerPrefs.SetInt("PaperSkinIndex", m_iPaperSkinIndex);
			}
			else 
			{
				m_PaperMarble.renderer.material = m_SkinLockedMaterial;
			}
		}
		else if(marbleType == 2) // rubber
		{
			m_iRubberSkinIndex++;
			
			if(m_iRubberSkinIndex >= m_RubberMaterials.Length)
			{
				m_iRubberSkinIndex = 0;
			}
			
			if(PlayerPrefs.GetInt("RubberSkin" + m_iRubberSkinIndex) != 0)
			{
            	m_RubberMarble.renderer.material = m_RubberMaterials[m_iRubberSkinIndex];
				PlayerPrefs.SetInt("RubberSkinIndex", m_iRubberSkinIndex);
			}
			else 
			{
				m_RubberMarble.renderer.material = m_SkinLockedMaterial;
			}
		}
		else if(marbleType == 3) // metal
		{
			m_iMetalSkinIndex++;
			
			if(m_iMetalSkinIndex >= m_MetalMaterials.Length)
			{
				m_iMetalSkinIndex = 0;
			}
			
			if(PlayerPrefs.GetInt("MetalSkin" + m_iMetalSkinIndex) != 0)
			{
            	m_MetalMarble.renderer.material = m_MetalMaterials[m_iMetalSkinIndex];
				PlayerPrefs.SetInt("MetalSkinIndex", m_iMetalSkinIndex);
			}
			else 
			{
				m_MetalMarble.renderer.material = m_SkinLockedMaterial;
			}
		}
	}
	
	/// <summary>
	/// Shows the details panel for marble 1 (paper), 2 (rubber) or 3 (metal). It displays the hint
	/// label for the current skin, its display name, and a green UNLOCKED or red LOCKED status.
	/// </summary>
	void ShowCorretSkinGUIElements(int selectedMarble)
	{
        m_SkinDetails.SetActiveRecursively(true);
		
		string marbleType = "Paper";
		int index = m_iPaperSkinIndex;
		
		if(selectedMarble == 2)
		{
			marbleType = "Rubber";
			index = m_iRubberSkinIndex;
		}
		else if(selectedMarble == 3)
		{
			marbleType = "Metal";
			index = m_iMetalSkinIndex;
		}
		
        for (int i = 0; i < m_SkinDetailLabels.Count; ++i)
        {
            // Skins 0 and 1 share the generic hint. For index 2 and up the label name is type plus
            // index + 1, for example Metal index 2 gives "labelHowToUnlockMetal3".
            if (index < 2 && m_SkinDetailLabels[i].name == "labelHowToUnlock1")
            {
                m_SkinDetailLabels[i].SetActiveRecursively(true);
            }
            else if (index >= 2 && m_SkinDetailLabels[i].name == "labelHowToUnlock" + marbleType + (index + 1).ToString())
            {
                m_SkinDetailLabels[i].SetActiveRecursively(true);
            }
            else
            {
                m_SkinDetailLabels[i].SetActiveRecursively(false);
            }
        }
		
		// Index 0 keeps the bare type name ("Paper", "Rubber", "Metal"). Indices 1 to 4 map to the
		// named skins below.
		string skinName = marbleType;
		
		if(index == 1)
		{
			if(marbleType == "Paper")
			{
				skinName = "Orange Paper";
			}
			else if(marbleType == "Rubber")
			{
				skinName = "Rubberbands";
			}
			else if(marbleType == "Metal")
			{
				skinName = "Smooth Metal";
			}
		}
		else if(index == 2)
		{
			if(marbleType == "Paper")
			{
				skinName = "Brown Paper";
			}
			else if(marbleType == "Rubber")
			{
				skinName = "Sparkles";
			}
			else if(marbleType == "Metal")
			{
				skinName = "Rivets";
			}
		}
		else if(index == 3)
		{
			if(marbleType == "Paper")
			{
				skinName = "Newspaper";
			}
			else if(marbleType == "Rubber")
			{
				skinName = "Tennis Ball";
			}
			else if(marbleType == "Metal")
			{
				skinName = "Metal Plates";
			}
		}
		else if(index == 4)
		{
			if(marbleType == "Paper")
			{
				skinName = "Construction Paper";
			}
			else if(marbleType == "Rubber")
			{
				skinName = "Beach Ball";
			}
			else if(marbleType == "Metal")
			{
				skinName = "9-Ball";
			}
		}
		
		m_CurrentSkinLabel.GetComponent<UILabel>().text = "Skin: " + skinName;
		
		// The key is built the same way as the skin keys in Start, for example "RubberSkin3" for
		// rubber index 3.
		if(PlayerPrefs.GetInt(marbleType + "Skin" + index) != 0)
		{
			m_SkinUnlockStatusLabel.GetComponent<UILabel>().color = Color.green;
			m_SkinUnlockStatusLabel.GetComponent<UILabel>().text = "UNLOCKED";
		}
		else
		{
			m_SkinUnlockStatusLabel.GetComponent<UILabel>().color = Color.red;
			m_SkinUnlockStatusLabel.GetComponent<UILabel>().text = "LOCKED";
		}
	}

	/// <summary>
	/// Returns to the main menu and starts the camera flight back. The user panel and the glows are
	/// reset.
	/// </summary>
	void LeaveMarbleSkinsMenu()
	{
		m_UIMainMenu.SetActiveRecursively(true);
		m_UISkinsMenu.SetActiveRecursively(false);

        m_NormalModeButton.SetActiveRecursively(false);
        m_HCModeButton.SetActiveRecursively(false);
        m_ModeSelectBG.SetActiveRecursively(false);
        m_HCModeDetails.SetActiveRecursively(false);
		
		if(isLoggedIn)
		{
			m_UserActiveMenu.SetActiveRecursively(true);
			m_UserLoginMenu.SetActiveRecursively(false);
            m_UserBeforeMenu.SetActiveRecursively(false);
            m_UserCreateMenu.SetActiveRecursively(false);
			
			LoadNewsTable();
		}
		else
		{
            m_UserBeforeMenu.SetActiveRecursively(true);
			m_UserLoginMenu.SetActiveRecursively(false);
			m_UserCreateMenu.SetActiveRecursively(false);
            m_UserActiveMenu.SetActiveRecursively(false);
		}
		
		// fix all materials to make sure the non selected skins display properly
		if(m_RubberMarble.renderer.material.name.IndexOf("BlackTransparent") != -1)
		{
			m_iRubberSkinIndex = PlayerPrefs.GetInt("RubberSkinIndex");
			m_RubberMarble.renderer.material = m_RubberMaterials[m_iRubberSkinIndex];
		}
		if(m_PaperMarble.renderer.material.name.IndexOf("BlackTransparent") != -1)
		{
			m_iPaperSkinIndex = PlayerPrefs.GetInt("PaperSkinIndex");
			m_PaperMarble.renderer.material = m_PaperMaterials[m_iPaperSkinIndex];
		}
		if(m_MetalMarble.renderer.material.name.IndexOf("BlackTransparent") != -1)
		{
			m_iMetalSkinIndex = PlayerPrefs.GetInt("MetalSkinIndex");
			m_MetalMarble.renderer.material = m_MetalMaterials[m_iMetalSkinIndex];
		}
		
		// make sure all glows are off
		m_MetalGlowScript.hilite = false;
	    m_PaperGlowScript.hilite = false;
	    m_RubberGlowScript.hilite = false;
		m_bMetalHighlighted = false;
		m_bPaperHighlighted = false;
		m_bRubberHighlighted = false;

		m_bCameraFlyForward = false;
		m_bCameraFlyBack = true;
		
		m_bOnMainMenu = true;
		m_bOnMarbleSkinMenu = false;

        PlayerPrefs.Save();
	}
	// /MARBLE SKINS MENU FUNCTIONS -------
	
	// OPTION SLIDER FUNCTIONS ==========
	void BrightnessSliderChanged()
	{
		// Each slider handler ignores changes outside the options screen. It copies the slider
		// into its static value and only writes the key when the value moved beyond
		// Mathf.Approximately. The write reaches disk on the next PlayerPrefs.Save.
		if(!m_bOnOptionsMenu)
			return;
			
		UISlider slider = GameObject.Find("BrightnessSlider").GetComponent<UISlider>();
		
		float tempPrevSliderVal = m_fCurrentBrightness;
		
		m_fCurrentBrightness = slider.sliderValue;
		
		if(!Mathf.Approximately(m_fCurrentBrightness, tempPrevSliderVal)) 
		{
			PlayerPrefs.SetFloat("Brightness", m_fCurrentBrightness);
			
			// Uses the same scaling as Start: slider 0.25 gives 25/255 ≈ 0.098 ambient per
			// channel.
			float currentBrightnessRGB = m_fCurrentBrightness * 100.0F / 255.0F;

			RenderSettings.ambientLight = new Color(currentBrightnessRGB, currentBrightnessRGB, currentBrightnessRGB, 1.0F);
		}
	}
	
	void MusicVolumeSliderChanged()
	{
		if(!m_bOnOptionsMenu)
			return;
			
		UISlider slider = GameObject.Find("MusicVolumeSlider").GetComponent<UISlider>();
		
		float tempPrevSliderVal = m_fGlobalMusicVolume;
		
		m_fGlobalMusicVolume = slider.sliderValue;
		
		if(!Mathf.Approximately(m_fGlobalMusicVolume, tempPrevSliderVal)) 
		{
			PlayerPrefs.SetFloat("MusicVolume", m_fGlobalMusicVolume);
		}
	}
	
	void MenuMusicVolumeSliderChanged()
	{
		if(!m_bOnOptionsMenu)
			return;
			
		UISlider slider = GameObject.Find("MenuMusicVolumeSlider").GetComponent<UISlider>();
		
		float tempPrevSliderVal = m_fGlobalMenuMusicVolume;
		
		m_fGlobalMenuMusicVolume = slider.sliderValue;
		
		if(!Mathf.Approximately(m_fGlobalMenuMusicVolume, tempPrevSliderVal)) 
		{
			PlayerPrefs.SetFloat("MenuMusicVolume", m_fGlobalMenuMusicVolume);
			
			// Only the menu music volume is heard at once, through the menu song. The other
			// volumes are only stored for other code to read.
			m_MenuSong.volume = m_fOriginalSongVolume * m_fGlobalMenuMusicVolume;
		}
	}
	
	void SoundVolumeSliderChanged()
	{
		if(!m_bOnOptionsMenu)
			return;
			
		UISlider slider = GameObject.Find("SoundVolumeSlider").GetComponent<UISlider>();
		
		float tempPrevSliderVal = m_fGlobalEffectsVolume;
		
		m_fGlobalEffectsVolume = slider.sliderValue;
		
		if(!Mathf.Approximately(m_fGlobalEffectsVolume, tempPrevSliderVal)) 
		{
			PlayerPrefs.SetFloat("EffectsVolume", m_fGlobalEffectsVolume);
		}
	}
				
	void MenuSoundVolumeSliderChanged()
	{
		if(!m_bOnOptionsMenu)
			return;
			
		UISlider slider = GameObject.Find("MenuSoundVolumeSlider").GetComponent<UISlider>();
		
		float tempPrevSliderVal = m_fGlobalMenuEffectsVolume;
		
		m_fGlobalMenuEffectsVolume = slider.sliderValue;
		
		if(!Mathf.Approximately(m_fGlobalMenuEffectsVolume, tempPrevSliderVal)) 
		{
			PlayerPrefs.SetFloat("MenuEffectsVolume", m_fGlobalMenuEffectsVolume);
		}
	}
				
	void HorSensSliderChanged()
	{
		if(!m_bOnOptionsMenu)
			return;
			
		UISlider slider = GameObject.Find("HorSensSlider").GetComponent<UISlider>();
		
		float tempPrevSliderVal = m_fCameraXSensitivity;
		
		m_fCameraXSensitivity = slider.sliderValue;
		
		if(!Mathf.Approximately(m_fCameraXSensitivity, tempPrevSliderVal)) 
		{
			PlayerPrefs.SetFloat("CameraSensX", m_fCameraXSensitivity);
		}
	}
				
	void VertSensSliderChanged()
	{
		if(!m_bOnOptionsMenu)
			return;
			
		UISlider slider = GameObject.Find("VertSensSlider").GetComponent<UISlider>();
		
		float tempPrevSliderVal = m_fCameraYSensitivity;
		
		m_fCameraYSensitivity = slider.sliderValue;
		
		if(!Mathf.Approximately(m_fCameraYSensitivity, tempPrevSliderVal)) 
		{
			PlayerPrefs.SetFloat("CameraSensY", m_fCameraYSensitivity);
		}
	}
	// /OPTION SLIDER FUNCTIONS ==========

    // MISC FUNCTIONS
	void ToggleTipBoxes(GameObject obj)
	{
		// Like the control checkboxes, the tip setting is saved immediately. Update also copies
		// the flag back onto the checkbox while level select is open.
		if(obj.GetComponent<UICheckbox>().isChecked == false)
		{
			PlayerPrefs.SetInt("EnableTips", 0);
			m_bTipBoxesEnabled = false;
		}
		else if(obj.GetComponent<UICheckbox>().isChecked == true)
		{
			PlayerPrefs.SetInt("EnableTips", 1);
			m_bTipBoxesEnabled = true;
		}
		
		PlayerPrefs.Save();
	}
    // /MISC FUNCTIONS

    void Update() 
	{
		// Reapplied each frame, so the menu song follows m_fGlobalMenuMusicVolume even when the
		// value changed somewhere else.
		m_MenuSong.volume = m_fOriginalSongVolume * m_fGlobalMenuMusicVolume;
		
		if(m_bOnMainMenu)
		{
			// While the mouse is the last input, the hardcore details close as soon as the
			// hardcore button is no longer selected.
			if(m_HCModeDetails.active && m_bMouseLastMoved && UICamera.selectedObject != m_HCModeButton)
			{
				m_HCModeDetails.SetActiveRecursively(false);
			}
			
			if(m_bOnMainMenu && m_NormalModeButton.active)
			{
				// Escape or the menu back button closes the mode picker and stays on the main
				// menu.
				if(Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("MenuGoBack"))
		        {
		            m_NormalModeButton.SetActiveRecursively(false);
		            m_HCModeButton.SetActiveRecursively(false);
		            m_ModeSelectBG.SetActiveRecursively(false);
					m_HCModeDetails.SetActiveRecursively(false);
		        }
			}
		}
		
		// Dividing by timeScale makes the splash count in real seconds whatever the game's time
		// scale is.
		if(!shownSplashScreen && SplashTimer > 0.0F)
		{
			SplashTimer -= (Time.deltaTime / Time.timeScale);
		}
		
		// After the timer runs out, the background fades at 1 alpha per second while the other
		// intro sprites fade at 2 per second. When the background reaches 0, the splash is hidden,
		// the main menu and song start, and the right user panel is shown.
		if(SplashTimer < 0.0F && !shownSplashScreen)
		{
			if(m_IntroBG.GetComponent<UISlicedSprite>().alpha > 0.0F)
			{
				m_IntroBG.GetComponent<UISlicedSprite>().alpha -= (Time.deltaTime / Time.timeScale);
			}
			else
			{
				shownSplashScreen = true;
				
				m_UISplashScreen.SetActiveRecursively(false);
				
				m_UIMainMenu.SetActiveRecursively(true);

                m_NormalModeButton.SetActiveRecursively(false);
                m_HCModeButton.SetActiveRecursively(false);
                m_ModeSelectBG.SetActiveRecursively(false);
				
				m_MenuSong.Play ();

				if(isLoggedIn)
				{
					m_UserCreateMenu.SetActiveRecursively(false);
					m_UserLoginMenu.SetActiveRecursively(false);
                    m_UserBeforeMenu.SetActiveRecursively(false);
                    m_UserActiveMenu.SetActiveRecursively(true);

                    LoadNewsTable();
				}
				else
				{
                    m_UserCreateMenu.SetActiveRecursively(false);
                    m_UserLoginMenu.SetActiveRecursively(false);
                    m_UserActiveMenu.SetActiveRecursively(false);
                    m_UserBeforeMenu.SetActiveRecursively(true);
				}

                // The selection ends on the play button.
                UICamera.selectedObject = m_OptionsButton;
                UICamera.selectedObject = m_PlayButton;
			}
			
			if(m_IntroBinary.GetComponent<UISlicedSprite>().alpha > 0.0F)
			{
				m_IntroBinary.GetComponent<UISlicedSprite>().alpha -= ((Time.deltaTime / Time.timeScale) * 2.0F);
			}
			
			if(m_IntroTakeover.GetComponent<UISlicedSprite>().alpha > 0.0F)
			{
				m_IntroTakeover.GetComponent<UISlicedSprite>().alpha -= ((Time.deltaTime / Time.timeScale) * 2.0F);
			}
			
			if(m_IntroBEffect.GetComponent<UISlicedSprite>().alpha > 0.0F)
			{
				m_IntroBEffect.GetComponent<UISlicedSprite>().alpha -= ((Time.deltaTime / Time.timeScale) * 2.0F);
			}
			
			if(m_IntroTEffect.GetComponent<UISlicedSprite>().alpha > 0.0F)
			{
				m_IntroTEffect.GetComponent<UISlicedSprite>().alpha -= ((Time.deltaTime / Time.timeScale) * 2.0F);
			}
			
			if(m_Intro1.GetComponent<UISlicedSprite>().alpha > 0.0F)
			{
				m_Intro1.GetComponent<UISlicedSprite>().alpha -= ((Time.deltaTime / Time.timeScale) * 2.0F);
			}
			
			if(m_Intro0.GetComponent<UISlicedSprite>().alpha > 0.0F)
			{
				m_Intro0.GetComponent<UISlicedSprite>().alpha -= ((Time.deltaTime / Time.timeScale) * 2.0F);
			}
		}

		// Polls the high score and news state every frame. Once news is DONE and the active-user
		// panel and news contents are on screen for a logged-in user, the list is built and the
		// state returns to IDLE so it is not rebuilt each frame.
		MySQLManager.Instance.Update_HighScoreTable();
		if(MySQLManager.Instance.nNewsLoadProgress == MySQLManager.eScoreLoadProgress.DONE 
		   && GameObject.Find("ActiveUser") != null
		   && GameObject.Find("_TableContents") != null
		   && MySQLManager.Instance.m_CurrentUser != string.Empty 
			&& MySQLManager.Instance.m_CurrentUser != null)
		{
			LoadNewsTable();

			MySQLManager.Instance.nNewsLoadProgress = MySQLManager.eScoreLoadProgress.IDLE;
		}

        // UPDATE SYSTEM CODE =============================
		if(m_GameVersionChecker != null)
		{
			if(!m_bVersionCheckedSuccessfully)
			{
				Debug.Log (this.m_GameVersionChecker.progress);
			}
			
			// The check is processed only after the splash is done, so the updater screen cannot
			// appear over the intro. A failed request is never parsed.
			if(m_GameVersionChecker.isDone && !m_bVersionCheckedSuccessfully && shownSplashScreen && m_GameVersionChecker.error == null)
		    {
				m_bVersionCheckedSuccessfully = true;
				
				Debug.Log(this.m_GameVersionChecker.text);
		
				// The file is read as seven lines in fixed order: version, Windows URL, Mac URL,
				// Windows size, Mac size, Windows file type, Mac file type. Each keeps the text
				// after its first space, so a line "key 12" yields "12". A file with fewer lines
				// leaves later variables null.
				StringReader strReader = new StringReader(m_GameVersionChecker.text);
		        string firstRead = strReader.ReadLine();
				string windowsFileLocation = strReader.ReadLine();
				string macFileLocation = strReader.ReadLine();
				string windowsFileSize = strReader.ReadLine();
				string macFileSize = strReader.ReadLine();
				string windowsFileType = strReader.ReadLine();
				string macFileType = strReader.ReadLine();
				
				m_sWindowsFileType = windowsFileType.Substring(windowsFileType.IndexOf(' ') + 1);
				m_sMacFileType = macFileType.Substring(macFileType.IndexOf(' ') + 1);
				
				// TryParse leaves the size at 0 when the text is not a whole number, and the label
				// then shows "~0 mb".
				int.TryParse(windowsFileSize.Substring(windowsFileSize.IndexOf(' ') + 1), out m_iWindowsFileSize);
				int.TryParse(macFileSize.Substring(macFileSize.IndexOf(' ') + 1), out m_iMacFileSize);
				
		        if(float.TryParse(firstRead.Substring(firstRead.IndexOf(' ') + 1), out m_fReadVersionNumber)) 
		        {
		            // Only a strictly greater version counts as out of date. For example, 1.12
		            // against 1.11 opens the updater, while 1.11 against 1.11 does not.
		            if (m_fReadVersionNumber > g_fVersionNumber) 
		            {
		                Debug.Log("NEW VERSION AVAILABLE");
		                m_bGameOutOfDate = true;
						
						m_UIGameUpdater.SetActiveRecursively(true);
						m_DlProgressIcon.active = false;
						m_DlProgressLabel.active = false;
						m_DlProgressLabel2.active = false;
						
						m_UIMainMenu.SetActiveRecursively(false);
						
						if(m_bOnWindows)
						{
							GameObject.Find ("FileSizeLabel").GetComponent<UILabel>().text = "For Windows: ~" + m_iWindowsFileSize + " mb " + m_sWindowsFileType + " download";
							
						}
						else if(m_bOnMac)
						{
							GameObject.Find ("FileSizeLabel").GetComponent<UILabel>().text = "For Mac: ~" + m_iMacFileSize + " mb " + m_sMacFileType + " download";
							
						}
						

		            } 
		            else 
		            {
		                Debug.Log("NO NEW VERSION AVAILABLE");
		            }
					
					// The read version replaces the running one even when nothing newer was found.
					g_fVersionNumber = m_fReadVersionNumber;
		        }
				
				m_sWindowsUpdateURL = windowsFileLocation.Substring(windowsFileLocation.IndexOf(' ') + 1);
				m_sMacUpdateURL = macFileLocation.Substring(macFileLocation.IndexOf(' ') + 1);
				
				Debug.Log(m_sWindowsUpdateURL);
				Debug.Log(m_sMacUpdateURL);
				Debug.Log(g_fVersionNumber);
				Debug.Log("Windows file size " + m_iWindowsFileSize + "mb");
				Debug.Log("Mac file size " + m_iMacFileSize + "mb");
								
		        strReader.Close();
		    }
		}
		
		if(m_bAreDownloadingUpdate)
		{
			Debug.Log(m_GameUpdater.progress);
			
			// Progress 0..1 is shown as a percentage with two decimals, for example 0.4567 shows
			// "45.67%".
			float currProgress = m_GameUpdater.progress * 100.0F;

			m_DlProgressLabel2.GetComponent<UILabel>().text = currProgress.ToString("0.00") + "%";
			
			m_DlProgressIcon.transform.Rotate (0.0F, 0.0F, (Time.deltaTime / Time.timeScale) * -50.0F);
			
			// When the download completes, the bytes are written to a file on the desktop named
			// from the platform's file type. The file is started with the operating system's
			// default handler and the game quits.
			if(m_GameUpdater.progress >= 1.0F)
			{
				string fileType = @"\LostMarblesUpdate" + m_sWindowsFileType;
				
				// The Windows file type is used unless only the Mac flag is set.
				if(!m_bOnWindows && m_bOnMac)
				{
					fileType = @"\LostMarblesUpdate" + m_sMacFileType;
				}
				
				string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
				
				Debug.Log(folderPath + @"\LostMarblesUpdate" + m_sWindowsFileType);
				
				FileStream fileToSave = new FileStream(folderPath + fileType, FileMode.Create, FileAccess.ReadWrite);
				fileToSave.Write(m_GameUpdater.bytes, 0, m_GameUpdater.bytes.Length);
				fileToSave.Close();

				m_bAreDownloadingUpdate = false;
				
				System.Diagnostics.Process.Start(folderPath + fileType);
				
				Application.Quit();
			}
		}

        // UPDATE SYSTEM CODE =============================
		
        // more than likely redundant
		if(UICamera.selectedObject)
		{
			// The hardcore details panel follows the selection. It is shown exactly while the
			// hardcore button is the selected object.
			if(UICamera.selectedObject == m_HCModeButton)
			{
                m_HCModeDetails.SetActiveRecursively(true);
			}
			else 
			{
                m_HCModeDetails.SetActiveRecursively(false);
			}
		}
		
		// The tips checkbox in level select is refreshed each frame from the flag, because
		// GameObject.Find only reaches it while its screen is active.
		if(m_bOnLevelSelectMenu)
		{
			GameObject tipCheckbox = GameObject.Find("EnableTipsCheckBox");
			
			if(tipCheckbox != null)
			{
				tipCheckbox.GetComponent<UICheckbox>().isChecked = m_bTipBoxesEnabled;
			}
		}
	
		if(m_bOnOptionsMenu)
		{
			if(Input.GetButtonDown("MenuGoBack"))
			{
				LeaveOptionsMenu();
			}
		}
	
		if(m_bOnMarbleSkinMenu)
		{
	        if(Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("MenuGoBack"))
	        {
	            LeaveMarbleSkinsMenu();
	        }
		}
		
		// fake loading icon spin 
		if(m_LoadLevelIcon.GetComponent<UISlicedSprite>().alpha >= 1.0F && Time.timeScale != 0.0F)
		{
			m_LoadLevelIcon.transform.Rotate (0.0F, 0.0F, (Time.deltaTime / Time.timeScale) * -80.0F);
		}
		
		if(m_bOnLevelSelectMenu && Input.GetButtonDown("MenuGoBack"))
		{
			LeaveLevelSelect();
		}
		
		// XBOX DPAD LEFT AND RIGHT TO CHANGE LEVEL SELECT PAGES
		if(m_bOnLevelSelectMenu && Input.GetButtonDown("XboxRightBumper") && m_iCurrentSelectScreenPage != 3)
		{
			m_ChapterChangeSound.volume = 0.7F * m_fGlobalMenuEffectsVolume;
			m_ChapterChangeSound.Play();
			SwitchChapter(GameObject.Find("ChapterForwardButton"));
		}
		
		if(m_bOnLevelSelectMenu && Input.GetButtonDown("XboxLeftBumper") && m_iCurrentSelectScreenPage != 1)
		{
			m_ChapterChangeSound.volume = 0.7F * m_fGlobalMenuEffectsVolume;
			m_ChapterChangeSound.Play();
			SwitchChapter(GameObject.Find("ChapterBackButton"));
		}

        if (m_bOnMainMenu)
        {
            // On the main menu, the first stick movement after mouse use selects and highlights
            // the play button, unless the mode picker is open.
            if (Input.GetAxis("Xbox_LeftStick_Vert") != 0.0F || Input.GetAxis("Xbox_LeftStick_Hor") != 0.0F)
            {
                if (!m_bControllerLastMoved && !m_NormalModeButton.active)
                {
                    UICamera.selectedObject = m_PlayButton;
                    UICamera.Highlight(m_PlayButton, true);
                }
            }
        }

        // In controller mode, if nothing is highlighted the selection falls back to the play
        // button, or to the normal-mode button while the picker is open.
        if (m_bOnMainMenu && m_bControllerLastMoved && !m_NormalModeButton.active && UICamera.mHighlighted.Count == 0)
        {
            UICamera.selectedObject = m_PlayButton;
            UICamera.Highlight(m_PlayButton, true);
        }

        if (m_bOnMainMenu && m_bControllerLastMoved && m_NormalModeButton.active && UICamera.selectedObject == null)
        {
            UICamera.selectedObject = m_NormalModeButton;
            UICamera.Highlight(m_NormalModeButton, true);
        }

        // In level select, controller use keeps the selection on the active level button so the
        // stick and select button act on it.
        if (m_bOnLevelSelectMenu)
        {
            if (Input.GetAxis("Xbox_LeftStick_Vert") != 0.0F || Input.GetAxis("Xbox_LeftStick_Hor") != 0.0F)
            {
                if (!m_bControllerLastMoved)
                {
                    UICamera.selectedObject = m_ActiveLevelButton;
                }
            }
        }

        if (m_bOnLevelSelectMenu)
        {
            if (m_bControllerLastMoved || Input.GetButtonDown("MenuItemSelect"))
            {
                UICamera.selectedObject = m_ActiveLevelButton;
            }
        }

        // Mouse movement switches to mouse mode. It drops any controller selection and shows and
        // frees the cursor.
        if (Input.GetAxis("Mouse X") != 0.0F || Input.GetAxis("Mouse Y") != 0.0F)
        {
            if (m_bControllerLastMoved && UICamera.selectedObject)
            {
                UICamera.Highlight(UICamera.selectedObject, false);
                UICamera.selectedObject = null;
            }

            m_bMouseLastMoved = true;
            m_bControllerLastMoved = false;

            Screen.showCursor = true;
            Screen.lockCursor = false;
        }

        // Stick movement or the select button switches to controller mode. It drops the mouse
        // selection and hides and locks the cursor.
        if (Input.GetAxis("Xbox_LeftStick_Vert") != 0.0F || Input.GetAxis("Xbox_LeftStick_Hor") != 0.0F || Input.GetButtonDown("MenuItemSelect"))
        {
            if (m_bMouseLastMoved && UICamera.selectedObject)
            {
                UICamera.Highlight(UICamera.selectedObject, false);
                UICamera.selectedObject = null;
            }

            m_bControllerLastMoved = true;
            m_bMouseLastMoved = false;

            Screen.showCursor = false;
            Screen.lockCursor = true;
        }

        // In controller mode on the main menu, a selected object without UIButtonKeys has no stick
        // navigation, so the selection moves back to the play button.
        if (m_bOnMainMenu && m_bControllerLastMoved && UICamera.selectedObject != null)
        {
            UIButtonKeys keys = UICamera.selectedObject.GetComponent<UIButtonKeys>();
            if (keys == null)
            {
                UICamera.selectedObject = m_PlayButton;
                UICamera.Highlight(UICamera.selectedObject, false);
            }
        }
		
		if(UICamera.selectedObject)
		{
			Debug.Log(UICamera.selectedObject.name);
		}
		
		// Stick right moves to the next unlocked level, checking button index + 1 as the level
		// number. For example, from index 3 (level 4) with level 5 locked and level 6 unlocked,
		// index 5 is chosen. The move only happens if that index is still inside the current
		// chapter.
		if(m_bOnLevelSelectMenu && Input.GetAxis("Xbox_LeftStick_Hor") > 0.75F && bCanGoForward)
		{
			bCanGoForward = false;
			
			int levelButtonIndex = m_LevelSelectButtons.IndexOf(m_ActiveLevelButton.transform.parent.gameObject) + 1;
			int firstLevelNum = levelButtonIndex + 1;
			
			string postfix = "Unlocked";
			
			if(m_bHardcoreModeActive)
				postfix = "UnlockedHC";
			
			for(int i = levelButtonIndex; i < m_LevelSelectButtons.Count; ++i )
			{
				if(PlayerPrefs.GetInt("Level" + firstLevelNum + postfix) > 0) // IS UNLOCKED
				{
					break;
				}
				++levelButtonIndex;
				++firstLevelNum;
			}
			
			// The range checks keep the cursor on the visible page. On page 1, index 10 or more is
			// out of range even if that level is unlocked.
			if(levelButtonIndex < m_LevelSelectButtons.Count)
			{
				if((m_iCurrentSelectScreenPage == 1 && levelButtonIndex < m_iLevelsInChapter1) ||
				   (m_iCurrentSelectScreenPage == 2 && levelButtonIndex < (m_iLevelsInChapter1 + m_iLevelsInChapter2)) ||
				   (m_iCurrentSelectScreenPage == 3 && levelButtonIndex < m_LevelSelectButtons.Count))
				{
					LoadLevelButtonHover(m_LevelSelectButtons[levelButtonIndex].transform.FindChild ("LoadLevelButton").gameObject, true);
					UICamera.selectedObject = m_ActiveLevelButton;
					
					float scrollVal = 0.0F;
					GameObject.Find("UIPanel (Scroll Bar)").GetComponent<UIScrollBar>().scrollValue = scrollVal = m_ChapterScrollPosValues[levelButtonIndex];
				}
			}
		}
		else if(m_bOnLevelSelectMenu && Input.GetAxis("Xbox_LeftStick_Hor") < -0.75F  && bCanGoBack)
		{
			bCanGoBack = false;
			
			// Stick left scans down from the previous button. The loop stops before index 0, so
			// when nothing earlier is unlocked it lands on level 1, which is treated as unlocked.
			// Pages 2 and 3 reject a result below their first index.
			int levelButtonIndex = m_LevelSelectButtons.IndexOf(m_ActiveLevelButton.transform.parent.gameObject) - 1;
			int firstLevelNum = levelButtonIndex + 1;
			
			string postfix = "Unlocked";
			
			if(m_bHardcoreModeActive)
				postfix = "UnlockedHC";
			
			for(int i = levelButtonIndex; i > 0; --i )
			{
				if(PlayerPrefs.GetInt("Level" + firstLevelNum + postfix) > 0) // IS UNLOCKED
				{
					break;
				}
				--levelButtonIndex;
				--firstLevelNum;
			}
			
			if(levelButtonIndex >= 0)
			{
				if((m_iCurrentSelectScreenPage == 1) ||
				   (m_iCurrentSelectScreenPage == 2 && levelButtonIndex >= m_iLevelsInChapter1) ||
				   (m_iCurrentSelectScreenPage == 3 && levelButtonIndex >= (m_iLevelsInChapter1 + m_iLevelsInChapter2)))
				{
					LoadLevelButtonHover(m_LevelSelectButtons[levelButtonIndex].transform.FindChild ("LoadLevelButton").gameObject, true);
					UICamera.selectedObject = m_ActiveLevelButton;
					
					float scrollVal = 0.0F;
					GameObject.Find("UIPanel (Scroll Bar)").GetComponent<UIScrollBar>().scrollValue = scrollVal = m_ChapterScrollPosValues[levelButtonIndex];
				}
			}
		}
		
		// get all birds in the Menu scene.
		if(m_bOnLevelSelectMenu && m_iCurrentSelectScreenPage == 2 && m_BirdFlocks.Count == 0)
		{
	        GameObject[] birdFlocks = GameObject.FindGameObjectsWithTag( "Bird" );
	        if (birdFlocks != null)
	        {
	            foreach(GameObject go in birdFlocks)
	            {
	                m_BirdFlocks.Add(go);
	            }
	        }
		}
		
        // Ctrl+U on the main menu marks every level unlocked and saves. The extra button refresh
        // below runs only if level select is flagged as open at the same time.
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if (Input.GetKeyDown(KeyCode.U) && m_bOnMainMenu)
            {
                m_UnlockLevelsSound.Play();

                for (int i = 1; i < Application.levelCount; ++i)
                {
                    PlayerPrefs.SetInt("Level" + i.ToString() + "Unlocked", 1);
                }

                if (m_bOnLevelSelectMenu)
                {
                    PlayGameClicked();

                    for (int i = 1; i < m_LevelSelectButtons.Count; ++i)
                    {
                        m_LevelSelectButtons[i].transform.FindChild("LockTexture").GetComponent<UITexture>().enabled = false;
                        m_LevelSelectButtons[i].transform.FindChild("LoadLevelButton").GetComponent<BoxCollider>().enabled = true;

                        Transform levelButtonTransform = m_LevelSelectButtons[i].transform.FindChild("LoadLevelButton");

                        levelButtonTransform.FindChild("Texture").GetComponent<UITexture>().alpha = 1.0F;

                        float levelTime = PlayerPrefs.GetFloat("Level" + i.ToString() + "Time", 0.0f);

                        if (levelTime == 0.0F)
                        {
                            m_LevelSelectButtons[i].transform.FindChild("LabelLevelTime").GetComponent<UILabel>().text = "Best Time: None";
                        }
                    }
                }

                PlayerPrefs.Save();
            }
        }
		
		// do currently highlighted glow level
		if(m_CurrentGlow != null)
		{
			// The hovered glow fades in at 5 alpha per real second, reaching full after about 0.2
			// seconds, and is clamped at 1.
			m_CurrentGlow.alpha += (Time.deltaTime / Time.timeScale) * 5.0F;
			
			if(m_CurrentGlow.alpha > 1.0F)
			{
				m_CurrentGlow.alpha = 1.0F;
			}
		}
		
		// do constant spin for marbles in skin select screen
		if(m_bOnMarbleSkinMenu)
		{
			// The marbles spin at 50 degrees per real second, with the paper marble turning the
			// other way.
			m_MetalMarble.transform.Rotate(0.0F, (Time.deltaTime / Time.timeScale) * 50.0F, 0.0F);
			m_PaperMarble.transform.Rotate(0.0F, (Time.deltaTime / Time.timeScale) * -50.0F, 0.0F);
			m_RubberMarble.transform.Rotate(0.0F, (Time.deltaTime / Time.timeScale) * 50.0F, 0.0F);
		}
		
		// reset scroll bar on load 
		if(!bScrollBarSet && m_bOnLevelSelectMenu)
		{
			GameObject pDragBar = GameObject.Find("UIPanel (Scroll Bar)");
						
			if(pDragBar)
			{
				UIScrollBar pDragBarScript = pDragBar.GetComponent<UIScrollBar>();
								
				if(pDragBarScript.scrollValue != 0)
				{
					bScrollBarSet = true;
					pDragBarScript.scrollValue = 0.0F;
				}
			}
		}
		
		if(m_bCameraFlyForward)
		{
			// Lerp with a factor of deltaTime × 10 moves the camera part of the remaining distance
			// each frame. At 60 fps about 17% of the gap closes per frame, so it eases in without
			// ever snapping.
			transform.position = Vector3.Lerp(transform.position, m_CameraFlyToPos, Time.deltaTime * 10.0F);
		}
		
		if(m_bCameraFlyBack)
		{
			transform.position = Vector3.Lerp(transform.position, m_CameraStartPos, Time.deltaTime * 10.0F);
		}
		
		if(m_bOnMarbleSkinMenu)
		{
			// In mouse mode the ray from the cursor picks a marble by collider name. Hovering
			// highlights it and shows its details, a left click advances its skin, and a miss
			// clears all highlights.
			Ray r = camera.ScreenPointToRay(Input.mousePosition);
			
			if(!m_bControllerLastMoved)
			{
				RaycastHit hit;
				if(Physics.Raycast(r, out hit))
		        {
			        if(hit.collider.gameObject.name.IndexOf("Metal") == -1 && 
					   hit.collider.gameObject.name.IndexOf("Paper") == -1 && 
					   hit.collider.gameObject.name.IndexOf("Rubber") == -1)
			        {
			        	m_SkinDetails.SetActiveRecursively(false);
			        }
			
			        if(hit.collider.gameObject.name.IndexOf("Metal") != -1)
			        {
						m_bMetalHighlighted = true;
						m_bPaperHighlighted = false;
						m_bRubberHighlighted = false;
						if(Input.GetMouseButtonDown(0))
						{
							SwitchBetweenSkins(3);	
						}
						ShowCorretSkinGUIElements(3);
			        	m_MetalGlowScript.hilite = true;
			        }
			        else
			        {
	        			m_MetalGlowScript.hilite = false;
			        }
					
					
			        if(hit.collider.gameObject.name.IndexOf("Paper") != -1)
			        {
						m_bMetalHighlighted = false;
						m_bPaperHighlighted = true;
						m_bRubberHighlighted = false;
						if(Input.GetMouseButtonDown(0))
						{
							SwitchBetweenSkins(1);	
						}
						ShowCorretSkinGUIElements(1);
			        	m_PaperGlowScript.hilite = true;
			        }
			        else
			        {
			        	m_PaperGlowScript.hilite = false;
			        }
			
			        if(hit.collider.gameObject.name.IndexOf("Rubber") != -1)
			        {
						m_bMetalHighlighted = false;
						m_bPaperHighlighted = false;
						m_bRubberHighlighted = true;
						if(Input.GetMouseButtonDown(0))
						{
							SwitchBetweenSkins(2);	
						}
						ShowCorretSkinGUIElements(2);
			        	m_RubberGlowScript.hilite = true;
			        }
			        else
			        {
			        	m_RubberGlowScript.hilite = false;
			        }
		        }
				else
				{
					m_bMetalHighlighted = false;
					m_bPaperHighlighted = false;
					m_bRubberHighlighted = false;
					
					m_MetalGlowScript.hilite = false;
	        		m_PaperGlowScript.hilite = false;
		        	m_RubberGlowScript.hilite = false;
			
			        m_SkinDetails.SetActiveRecursively(false);
				}
			}
			else
			{
				// In controller mode, Metal is highlighted by default. The select button advances
				// the highlighted marble's skin. Stick right cycles Metal→Paper→Rubber→Metal and
				// stick left goes the other way, one step per push through the latches.
				if(!m_bMetalHighlighted && !m_bPaperHighlighted && !m_bRubberHighlighted)
				{
					m_bMetalHighlighted = true;
					
					m_MetalGlowScript.hilite = true;
					m_PaperGlowScript.hilite = false;
		        	m_RubberGlowScript.hilite = false;
					
					ShowCorretSkinGUIElements(3);
				}
				else
				{
					if(Input.GetButtonDown("MenuItemSelect"))
					{
						if(m_bMetalHighlighted)
						{
							SwitchBetweenSkins(3);	
							ShowCorretSkinGUIElements(3);
						}
						else if(m_bRubberHighlighted)
						{
							SwitchBetweenSkins(2);	
							ShowCorretSkinGUIElements(2);
						}
						else if(m_bPaperHighlighted)
						{
							SwitchBetweenSkins(1);	
							ShowCorretSkinGUIElements(1);
						}
					}
					
					if(Input.GetAxis("Xbox_LeftStick_Hor") > 0.75F && bCanGoForward)
					{
						bCanGoForward = false;
						
						if(m_bMetalHighlighted)
						{
							m_bMetalHighlighted = false;
							m_bPaperHighlighted = true;
							m_bRubberHighlighted = false;
							
							m_MetalGlowScript.hilite = false;
							m_PaperGlowScript.hilite = true;
							m_RubberGlowScript.hilite = false;
							
							ShowCorretSkinGUIElements(1);
						}
						else if(m_bPaperHighlighted)
						{
							m_bMetalHighlighted = false;
							m_bPaperHighlighted = false;
							m_bRubberHighlighted = true;
							
							m_MetalGlowScript.hilite = false;
							m_PaperGlowScript.hilite = false;
							m_RubberGlowScript.hilite = true;
							
							ShowCorretSkinGUIElements(2);
						}
						else if(m_bRubberHighlighted)
						{
							m_bMetalHighlighted = true;
							m_bPaperHighlighted = false;
							m_bRubberHighlighted = false;
							
							m_MetalGlowScript.hilite = true;
							m_PaperGlowScript.hilite = false;
							m_RubberGlowScript.hilite = false;
							
							ShowCorretSkinGUIElements(3);
						}
					}
					else if(Input.GetAxis("Xbox_LeftStick_Hor") < -0.75F && bCanGoBack)
					{
						bCanGoBack = false;
						
						if(m_bMetalHighlighted)
						{
							m_bMetalHighlighted = false;
							m_bPaperHighlighted = false;
							m_bRubberHighlighted = true;
							
							m_MetalGlowScript.hilite = false;
							m_PaperGlowScript.hilite = false;
							m_RubberGlowScript.hilite = true;
							
							ShowCorretSkinGUIElements(2);
						}
						else if(m_bPaperHighlighted)
						{
							m_bMetalHighlighted = true;
							m_bPaperHighlighted = false;
							m_bRubberHighlighted = false;
							
							m_MetalGlowScript.hilite = true;
							m_PaperGlowScript.hilite = false;
							m_RubberGlowScript.hilite = false;
							
							ShowCorretSkinGUIElements(3);
						}
						else if(m_bRubberHighlighted)
						{
							m_bMetalHighlighted = false;
							m_bPaperHighlighted = true;
							m_bRubberHighlighted = false;
							
							m_MetalGlowScript.hilite = false;
							m_PaperGlowScript.hilite = true;
							m_RubberGlowScript.hilite = false;
							
							ShowCorretSkinGUIElements(1);
						}
					}
				}
			}
		}
		
		// The latches are re-armed once the stick is back inside ±0.75. Holding it past the
		// threshold therefore moves only once.
		if(m_bOnLevelSelectMenu || m_bOnMarbleSkinMenu)
		{
			if((Input.GetAxis("Xbox_LeftStick_Hor") < 0.75F))
			{
			    bCanGoForward = true;
			}
		}
		
		if(m_bOnLevelSelectMenu || m_bOnMarbleSkinMenu)
		{
			if((Input.GetAxis("Xbox_LeftStick_Hor") > -0.75F))
			{
			    bCanGoBack = true;
			}
		}

		// In the create-user form, Tab moves focus username→password→confirm→username, Enter
		// submits and Escape cancels. The focused field sets createTabCycle, the next field is
		// selected, and the counter is advanced.
		if(m_UserCreateMenu.active)
		{
			if(Input.GetKeyDown(KeyCode.Tab))
			{
				if(GameObject.Find("Create_Username").GetComponent<UIInput>().selected)
				{
					createTabCycle = 1;
				}
				
				if(GameObject.Find("Create_Password").GetComponent<UIInput>().selected)
				{
					createTabCycle = 2;
				}

				if(GameObject.Find("Create_PasswordConfirm").GetComponent<UIInput>().selected)
				{
					createTabCycle = 0;
				}
				
				
				if(createTabCycle < 1)
				{
					UICamera.selectedObject = GameObject.Find("Create_Username");
					GameObject.Find("Create_Username").GetComponent<UIInput>().selected = true;
				}
				
				if(createTabCycle == 1)
				{
					UICamera.selectedObject = GameObject.Find("Create_Password");
					GameObject.Find("Create_Password").GetComponent<UIInput>().selected = true;
				}

				if(createTabCycle == 2)
				{
					UICamera.selectedObject = GameObject.Find("Create_PasswordConfirm");
					GameObject.Find("Create_PasswordConfirm").GetComponent<UIInput>().selected = true;
				}

				createTabCycle++;
			}
			
			if(Input.GetKeyDown(KeyCode.Return))
			{
				Create_AcceptClicked();
			}
			
			if(Input.GetKeyDown (KeyCode.Escape))
			{
				Create_CancelClicked();
			}
		}
		else if(m_UserLoginMenu.active)
		{
			// The login form cycles Tab between its two fields the same way, with Enter submitting
			// and Escape returning to the first panel.
			if(Input.GetKeyDown(KeyCode.Tab))
			{
				if(GameObject.Find("Login_Username").GetComponent<UIInput>().selected)
				{
					createTabCycle = 1;
				}
				else if(GameObject.Find("Login_Password").GetComponent<UIInput>().selected)
				{
					createTabCycle = 0;
				}
				
				
				if(createTabCycle < 1)
				{
					UICamera.selectedObject = GameObject.Find("Login_Username");
					GameObject.Find("Login_Username").GetComponent<UIInput>().selected = true;
				}
				
				
				if(createTabCycle == 1)
				{
					UICamera.selectedObject = GameObject.Find("Login_Password");
					GameObject.Find("Login_Password").GetComponent<UIInput>().selected = true;
				}

				createTabCycle++;
			}
			
			if(Input.GetKeyDown(KeyCode.Return))
			{
				Login_AcceptClicked();
			}
			
			if(Input.GetKeyDown (KeyCode.Escape))
			{
				Login_CancelClicked();
			}
		}

		// user login error checking
		if(MySQLManager.Instance.nLastLoginAttempt < 1)
		{
			switch(MySQLManager.Instance.nLastLoginAttempt)
			{
			case 0:
			    m_UserActiveMenu.SetActiveRecursively(true);
				m_UserLoginMenu.SetActiveRecursively(false);

                if (m_bControllerLastMoved)
                {
                    UICamera.selectedObject = GameObject.Find("LogoutUserBtn");
                }
				
				LoadNewsTable();
				isLoggedIn = true;
				break;
			case -1:
				m_LastLoginError.GetComponent<UILabel>().alpha = 1.5F;
				m_LastLoginError.GetComponent<UILabel>().text = "Login Error Exception";
				break;
			case -2:
				m_LastLoginError.GetComponent<UILabel>().alpha = 1.5F;
				m_LastLoginError.GetComponent<UILabel>().text = "Incorrect Password";
				break;
			case -3:
				m_LastLoginError.GetComponent<UILabel>().alpha = 1.5F;
				m_LastLoginError.GetComponent<UILabel>().text = "Username does not exist";
				break;
			case -4:
				m_LastLoginError.GetComponent<UILabel>().alpha = 1.5F;
				m_LastLoginError.GetComponent<UILabel>().text = "Please Input All Fields";
				break;
			}
			
			MySQLManager.Instance.nLastLoginAttempt = 1;
		}
		else if(MySQLManager.Instance.nLastLoginAttempt == 2)
		{
            // The spinner fades in at 5 alpha per real second while the login is pending and fades
            // out the same way afterwards.
            if (m_LoadingIcon.alpha < 1.0F)
            {
                m_LoadingIcon.alpha += (Time.deltaTime / Time.timeScale) * 5.0F;
            }

            m_LoadingIcon.transform.Rotate(0.0F, 0.0F, (Time.deltaTime / Time.timeScale) * -80.0F);
        }
		else if(m_LoadingIcon.alpha > 0.0F)
		{
			m_LoadingIcon.alpha -= (Time.deltaTime / Time.timeScale) * 5.0F;
		}
		
		// Error labels fade by a fixed 0.01 per frame, so how long they stay up depends on the
		// frame rate.
		if(m_LastLoginError.active && m_LastLoginError.GetComponent<UILabel>().alpha > 0.0F)
		{
			m_LastLoginError.GetComponent<UILabel>().alpha -= 0.01F;
		}
		if(m_LastUserCreateError.active && m_LastUserCreateError.GetComponent<UILabel>().alpha > 0.0F)
		{
			m_LastUserCreateError.GetComponent<UILabel>().alpha -= 0.01F;
		}
    }

    void Active_AchievementClicked()
    {
    }

    void Active_LeaderboardsClicked()
    {
		// Opens the leaderboard in place of the active-user panel. A score fetch starts only while
		// the score state is IDLE, and the level label shows the name at index HS_currLevel - 1.
		m_UILeaderboards.SetActiveRecursively(true);
		m_UserActiveMenu.SetActiveRecursively(false);
        m_NormalModeButton.SetActiveRecursively(false);
        m_HCModeButton.SetActiveRecursively(false);
        m_ModeSelectBG.SetActiveRecursively(false);
        m_HCModeDetails.SetActiveRecursively(false);
		
		if(MySQLManager.Instance.nScoreLoadProgress == MySQLManager.eScoreLoadProgress.IDLE)
		{
			MySQLManager.Instance.RunUpdateScoreTable(string.Empty, string.Empty, string.Empty, 0);
			Debug.Log(m_LevelNames[MySQLManager.Instance.HS_currLevel - 1].ToString());
			if (MySQLManager.Instance.m_HighScoreLevelLabel == null)
            {
                MySQLManager.Instance.m_HighScoreLevelLabel = GameObject.Find("LevelLabel").GetComponent<UILabel>();
            }
            MySQLManager.Instance.m_HighScoreLevelLabel.text = m_LevelNames[MySQLManager.Instance.HS_currLevel - 1].ToString();
		}
    }

    void HS_LevelPreviousClick()
    {        
        // Steps back through the level list kept by MySQLManager, wrapping from the first entry to
        // the last. It then shows that level's name and requests its scores.
        MySQLManager.Instance.HS_IndicesIndex--;

        if (MySQLManager.Instance.HS_IndicesIndex < 0)
        {
            MySQLManager.Instance.HS_IndicesIndex = MySQLManager.Instance.HS_CurrentLevelIndices.Count - 1;
        }

        MySQLManager.Instance.HS_currLevel = MySQLManager.Instance.HS_CurrentLevelIndices[MySQLManager.Instance.HS_IndicesIndex];

        MySQLManager.Instance.m_HighScoreLevelLabel.text = m_LevelNames[MySQLManager.Instance.HS_currLevel - 1].ToString();
        MySQLManager.Instance.RunUpdateScoreTable(string.Empty, string.Empty, string.Empty, 0);
    }

    void HS_LevelForwardClick()
    {
        // Steps forward through the same list, wrapping from the last entry to the first, then
        // relabels and requests scores.
        MySQLManager.Instance.HS_IndicesIndex++;

        if (MySQLManager.Instance.HS_IndicesIndex >= MySQLManager.Instance.HS_CurrentLevelIndices.Count)
        {
            MySQLManager.Instance.HS_IndicesIndex = 0;
        }

        MySQLManager.Instance.HS_currLevel = MySQLManager.Instance.HS_CurrentLevelIndices[MySQLManager.Instance.HS_IndicesIndex];

        MySQLManager.Instance.m_HighScoreLevelLabel.text = m_LevelNames[MySQLManager.Instance.HS_currLevel - 1].ToString();
        MySQLManager.Instance.RunUpdateScoreTable(string.Empty, string.Empty, string.Empty, 0);
    }

	void FindScoreClicked(GameObject obj)
    {
		// The setting goes to MySQLManager at once. The PlayerPrefs key is written but only
		// reaches disk on a later Save.
		if(obj.GetComponent<UICheckbox>().isChecked == false)
        {
			PlayerPrefs.SetInt("FindMyScore", 0);
            MySQLManager.Instance.HS_FindMyScore = false;
        }
        else if(obj.GetComponent<UICheckbox>().isChecked == true)
		{
			PlayerPrefs.SetInt("FindMyScore", 1);
            MySQLManager.Instance.HS_FindMyScore = true;
        }
    }
	
	void HS_ExitClick()
	{
		m_UILeaderboards.SetActiveRecursively(false);
		m_UserActiveMenu.SetActiveRecursively(true);

        if (m_NewsListContents != null)
        {
            m_NewsListContents.SetActiveRecursively(false);
        }

        // Resetting the score state to IDLE lets the next leaderboard visit start a new fetch.
        MySQLManager.Instance.nScoreLoadProgress = MySQLManager.eScoreLoadProgress.IDLE;
    }

    void LoadNewsTable()
    {
        // The news rows are cloned from the "_TableContents" template, which is then hidden. The
        // rows are built only once per load: later calls see m_UserNewsItems filled and only hide
        // the template again.
        m_NewsListTable = GameObject.Find("_NewsTable");
        m_NewsListContents = GameObject.Find("_TableContents");

        m_NewsListContents.SetActiveRecursively(false);

        if (m_UserNewsItems.Count == 0 && MySQLManager.Instance.m_CurrentNewsData.Count > 0)
        {
            for (int i = 0; i < MySQLManager.Instance.m_CurrentNewsData.Count; ++i)
            {
                GameObject go = null;
                UILabel uiTitle;
                UILabel uiText;

                // Each clone is parented to the news table at unit scale and placed at a fixed
                // local offset. It is named "_News" plus its index and activated, since its
                // template is inactive.
                go = (GameObject)Instantiate(m_NewsListContents);
                go.transform.parent = m_NewsListTable.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = new Vector3(37.0F, -25.0F, 0.0F);
                go.name = "_News" + i;
                go.SetActiveRecursively(true);

                uiTitle = go.transform.FindChild("NewsTitleLabel").GetComponent<UILabel>();
                // The title is followed by two spaces and the item's local month, day and year
                // joined by dashes, without zero padding. For example, month 3 and day 7 read
                // "3-7-" followed by the year.
                uiTitle.text = string.Format("{0}  {1}-{2}-{3}", MySQLManager.Instance.m_CurrentNewsData[i].title, (MySQLManager.Instance.m_CurrentNewsData[i].date.ToLocalTime().Month), (MySQLManager.Instance.m_CurrentNewsData[i].date.ToLocalTime().Day), (MySQLManager.Instance.m_CurrentNewsData[i].date.ToLocalTime().Year));

                uiText = go.transform.FindChild("NewsTextLabel").GetComponent<UILabel>();
                uiText.text = MySQLManager.Instance.m_CurrentNewsData[i].text;

                m_UserNewsItems.Add(go);
            }
        }
    }
}
