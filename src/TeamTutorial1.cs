/*
 * Runs the first team tutorial level. When the selected marble enters a named trigger zone, the
 * marble is slowed, controls are locked and the level timer is hidden while a hint panel is drawn
 * until the player dismisses it. OnTriggerEnter and OnTriggerStay set the per-hint show flags,
 * OnGUI draws whichever flags are set and clears one when its button is pressed, and ResetBoost
 * hands control back. Update keeps the trigger follower on the selected marble and keeps the timer
 * hidden until the intro ends or the level starts from a checkpoint. All control and timer state
 * lives on the shared MainGame instance.
 */
using UnityEngine;

public class TeamTutorial1 : MonoBehaviour {

	/// <summary>
	/// Shared game state, fetched in Start and again every Update, so it always follows what
	/// MainGame.GetInstance returns now.
	/// </summary>
	private MainGame m_MainGameInstance;
	
	//MENU!
	private GUISkin m_GuiSkin;
	
	
	//OTHER!
	public GameObject m_MarbleTriggerFollower;
	/// <summary>
	/// Intro panel flag. OnTriggerStay sets it in the begin zone; a swap key on page 2 or a
	/// checkpoint start clears it.
	/// </summary>
	private bool m_bShowBegin = false;
	/// <summary>
	/// Intro page, 1 or 2. Any value above 1 stops OnTriggerStay from reopening the intro and
	/// locking controls again.
	/// </summary>
	private int m_iBeginPage = 1;
	/// <summary>
	/// Each hint has a pair of flags: the Show flag keeps its panel drawn, and the Done flag makes
	/// its zone fire only once per load, even if the marble re-enters.
	/// </summary>
	private bool m_bShowCrate = false;
	private bool m_bShowCrateDone = false;
	private bool m_bShowElectric = false;
	private bool m_bElectricDone = false;
	private bool m_bShowWind = false;
	private bool m_bWindDone = false;
	private bool m_bShowWind2 = false;
	private bool m_bWind2Done = false;
	private bool m_bShowCheckpoint = false;
	private bool m_bCheckpointDone = false;
	private bool m_bShowButton = false;
	private bool m_bShowButtonDone = false;
	private bool m_bShowCratePush = false;
	private bool m_bShowCratePushDone = false;
	
	/// <summary>
	/// Set once the intro is over for good. Until then, Update forces the timer hidden every frame.
	/// </summary>
	private bool m_bStopSetting = false; //Cheating the second checkpoint fix!
	
	
	// Use this for initialization
	void Start () {
	
		//Instance
		m_MainGameInstance = MainGame.GetInstance();
		
		//Runs gui skin
		m_GuiSkin = m_MainGameInstance.m_MenuGUISkin;
		
		// The timer starts hidden, and Update keeps it hidden until m_bStopSetting is set.
		m_MainGameInstance.m_bShowLevelTimer = false;
	}
	
	void OnGUI()
	{
		//Grabs GUI Skin
		m_GuiSkin = m_MainGameInstance.m_MenuGUISkin;
		
		Color noAlpha = new Color(1,1,1,0.6f);
		noAlpha.a = 0.6f;
		
		float posOffsetX, posOffsetY;
		// Centers a 364-pixel-wide box. At 1280x720 this gives X = 640 - 182 = 458.
		posOffsetX = (Screen.width / 2.0f) - (364.0f / 2.0f);
		// Puts the panel top 345 pixels above screen center. At 720 pixels high, that is Y = 360 -
		// 345 = 15.
		posOffsetY = (Screen.height / 2.0f) - 345.0f;
		
		if(m_bShowBegin)
		{
			if(m_iBeginPage == 1)
			{
				GUI.Label(new Rect(posOffsetX, posOffsetY, 400, 180), 
	                      "Levels in Lost Marbles are all about teamwork. You will need to use each marble's strengths to help guide the others through each level.",
	                      m_GuiSkin.GetStyle("textarea"));
				
				// Page 1 has the intro's only button. Pressing it also allows swapping, because
				// page 2 is closed by a swap key rather than a button.
				if(GUI.Button(new Rect(posOffsetX + 140, posOffsetY + 135, 120, 30), "Next", m_GuiSkin.GetStyle("button"))) 	
				{
					m_iBeginPage++;
					m_MainGameInstance.m_bCanSwap = true;
				}
			}
			else if(m_iBeginPage == 2)
			{
				GUI.Label(new Rect(posOffsetX, posOffsetY, 400, 140), 
	                      "Some levels will have all 3 marbles in them, while some might have 2. The bottom left shows you the selected marble.",
	                      m_GuiSkin.GetStyle("textarea"));
				
				// The skin is shared, so the label color is saved, set to yellow for this line and
				// restored below, leaving other labels unchanged.
				Color colorSettings = m_GuiSkin.label.normal.textColor;
				m_GuiSkin.label.normal.textColor = Color.yellow;
				
				GUI.Label(new Rect(posOffsetX + 80, posOffsetY + 108, 400, 30), 
	                      "Swap Marbles: Q and E",
	                      m_GuiSkin.GetStyle("label"));
				
				m_GuiSkin.label.normal.textColor = colorSettings;
			}
		}
		
		// Each hint panel stays up until its Okay button clears its flag. ResetBoost then unlocks
		// the controls that OnTriggerEnter locked.
		if(m_bShowCrate)
		{
			GUI.Label(new Rect(posOffsetX, posOffsetY, 400, 180), 
                      "Crates can be moved by any marble, but are easiest to move with metal. You know you want to boost through this. Go on. Do it.",
                      m_GuiSkin.GetStyle("textarea"));
			
			if(GUI.Button(new Rect(posOffsetX + 140, posOffsetY + 135, 120, 30), "Okay", m_GuiSkin.GetStyle("button"))) 	
			{
				m_bShowCrate = false;
				ResetBoost();
			}
		}
		
		if(m_bShowElectric)
		{
			GUI.Label(new Rect(posOffsetX, posOffsetY, 400, 180), 
                      "Electric currents will zap the paper marble. To safely navigate these, rubber must first be placed inside the electricity to absorb it.",
                      m_GuiSkin.GetStyle("textarea"));
			
			if(GUI.Button(new Rect(posOffsetX + 140, posOffsetY + 135, 120, 30), "Okay", m_GuiSkin.GetStyle("button"))) 	
			{
				m_bShowElectric = false;
				ResetBoost();
			}
		}
		
		if(m_bShowWind)
		{
			GUI.Label(new Rect(posOffsetX, posOffsetY, 400, 180), 
                      "If paper is unable to navigate around a wind gust, metal can come to the rescue by blocking it with its sheer mass!",
                      m_GuiSkin.GetStyle("textarea"));
			
			if(GUI.Button(new Rect(posOffsetX + 140, posOffsetY + 135, 120, 30), "Okay", m_GuiSkin.GetStyle("button"))) 	
			{
				m_bShowWind = false;
				ResetBoost();
			}
		}
		
		if(m_bShowCheckpoint)
		{
			GUI.Label(new Rect(posOffsetX, posOffsetY, 400, 180), 
                      "Exclamation points mark level checkpoints. Once a marble hits one it will become checked. Once all are checked you can start from here upon death!",
                      m_GuiSkin.GetStyle("textarea"));
			
			if(GUI.Button(new Rect(posOffsetX + 140, posOffsetY + 135, 120, 30), "Okay", m_GuiSkin.GetStyle("button"))) 	
			{
				m_bShowCheckpoint = false;
				ResetBoost();
			}
		}
		
		if(m_bShowWind2)
		{
			GUI.Label(new Rect(posOffsetX, posOffsetY, 400, 180), 
                      "You can let paper use wind to get to a certain point, then block the fan to drop it down where you need it to go!",
                      m_GuiSkin.GetStyle("textarea"));
			
			if(GUI.Button(new Rect(posOffsetX + 140, posOffsetY + 135, 120, 30), "Okay", m_GuiSkin.GetStyle("button"))) 	
			{
				m_bShowWind2 = false;
				ResetBoost();
			}
		}
		
		if(m_bShowButton)
		{
			GUI.Label(new Rect(posOffsetX, posOffsetY, 400, 180), 
                      "Buttons can be activated by any marble and can do all sorts of things. Most buttons require you to stay on them for them to remain active.",
                      m_GuiSkin.GetStyle("textarea"));
			
			if(GUI.Button(new Rect(posOffsetX + 140, posOffsetY + 135, 120, 30), "Okay", m_GuiSkin.GetStyle("button"))) 	
			{
				m_bShowButton = false;
				ResetBoost();
			}
		}
		
		if(m_bShowCratePush)
		{
			GUI.Label(new Rect(posOffsetX, posOffsetY, 400, 180), 
                      "Crates can be pushed and used to press buttons and to give boosts to rubber where regular jumping just isn't enough!",
                      m_GuiSkin.GetStyle("textarea"));
			
			if(GUI.Button(new Rect(posOffsetX + 140, posOffsetY + 135, 120, 30), "Okay", m_GuiSkin.GetStyle("button"))) 	
			{
				m_bShowCratePush = false;
				ResetBoost();
			}
		}
	}
	
	/// <summary>
	/// Hands control back after a hint. It restores the metal boost fields to fixed values, reopens
	/// movement, camera, swap and special, and shows the timer again.
	/// </summary>
	void ResetBoost()
	{
		m_MainGameInstance.m_bMetalCanBoost = true;
		m_MainGameInstance.m_bMetalIsBoosting = false;
		m_MainGameInstance.m_fMetalBoostTimer = 0.8f;
		m_MainGameInstance.m_fBoostStopDelay = 0.1f;
		m_MainGameInstance.m_fBoostCooldownTimer = 2.5f;
		m_MainGameInstance.m_bCanMove = true;
		m_MainGameInstance.m_bCanMoveCamera = true;
		m_MainGameInstance.m_bCanSwap = true;
		m_MainGameInstance.m_bCanUseSpecial = true;
		m_MainGameInstance.m_bShowLevelTimer = true;
	}
	
	// Update is called once per frame
	void Update () {
	
		//Re-found instance
		m_MainGameInstance = MainGame.GetInstance();
		
		//Handles re-setting the trigger collider thing!
		if(!m_bStopSetting && MainGame.m_bStartLevelFromCheckpoint)
		{
			// Starting from a checkpoint skips the intro. Page 2 keeps OnTriggerStay from
			// reopening it, and m_bStopSetting makes this run only once and ends the forced timer
			// hiding.
			m_bStopSetting = true;
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_bShowBegin = false;
			m_iBeginPage = 2;
		}
		
		//Stops the timers from showing fllowing the death reset!
		if(!m_bStopSetting)
		{
			// Runs every frame until the intro ends, so anything that shows the timer early is
			// overridden on the next frame.
			m_MainGameInstance.m_bShowLevelTimer = false;
		}
		
		//Moves the trigger box to the current marble!
		m_MarbleTriggerFollower.transform.position = m_MainGameInstance.m_SelectedMarble.transform.position;
		
		//Checks for hitting 'OKAY' button without Q or E, you monster >:O
		if(m_iBeginPage == 2 && m_bShowBegin)
		{
			// Page 2 has no button. Pressing either swap key, the keys named on that page, closes
			// it and unlocks movement, camera and special; swapping was already unlocked by Next.
			if(Input.GetButtonDown("SwapMarbleUp") || Input.GetButtonDown("SwapMarbleDown"))
			{
				m_bShowBegin = false;
				m_bStopSetting = true;
				m_MainGameInstance.m_bCanMove = true;
				m_MainGameInstance.m_bCanMoveCamera = true;
				m_MainGameInstance.m_bCanUseSpecial = true;
				m_MainGameInstance.m_bShowLevelTimer = true;
			}
		}
	}
	
	
	
	/// <summary>
	/// Trigger zones are matched by name substring, so any object whose name contains the key
	/// counts. Each zone fires once: it zeroes the metal boost timer, raises drag and angular drag
	/// to 2, stops the marble, sets its panel flag, locks every control and hides the timer until
	/// the Okay button in OnGUI calls ResetBoost.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{	
		//Crate
		if(col.gameObject.name.IndexOf("ShowCrat3Text") != -1)
		{
			if(!m_bShowCrateDone)
			{
				m_MainGameInstance.m_fMetalBoostTimer = 0.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.drag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.angularDrag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.velocity = Vector3.zero;
				m_bShowCrateDone = true;
				m_bShowCrate = true;
				m_MainGameInstance.m_bCanMove = false;
				m_MainGameInstance.m_bCanMoveCamera = false;
				m_MainGameInstance.m_bCanUseSpecial = false;
				m_MainGameInstance.m_bCanSwap = false;
				m_MainGameInstance.m_bShowLevelTimer = false;
			}
		}
		
		if(col.gameObject.name.IndexOf("ShowEl3ctricText") != -1)
		{
			if(!m_bElectricDone)
			{
				// Unlike the other zones, this one leaves velocity as it is, so the marble keeps
				// moving but slows under the raised drag.
				m_MainGameInstance.m_fMetalBoostTimer = 0.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.drag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.angularDrag = 2.0f;
				m_bElectricDone = true;
				m_bShowElectric = true;
				m_MainGameInstance.m_bCanMove = false;
				m_MainGameInstance.m_bCanMoveCamera = false;
				m_MainGameInstance.m_bCanUseSpecial = false;
				m_MainGameInstance.m_bCanSwap = false;
				m_MainGameInstance.m_bShowLevelTimer = false;
			}
		}
		
		if(col.gameObject.name.IndexOf("ShowW1ndText") != -1)
		{
			if(!m_bWindDone)
			{
				m_MainGameInstance.m_fMetalBoostTimer = 0.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.drag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.angularDrag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.velocity = Vector3.zero;
				m_bWindDone = true;
				m_bShowWind = true;
				m_MainGameInstance.m_bCanMove = false;
				m_MainGameInstance.m_bCanMoveCamera = false;
				m_MainGameInstance.m_bCanUseSpecial = false;
				m_MainGameInstance.m_bCanSwap = false;
				m_MainGameInstance.m_bShowLevelTimer = false;
			}
		}
		
		if(col.gameObject.name.IndexOf("ShowCh3ckpointText") != -1)
		{
			if(!m_bCheckpointDone)
			{
				m_MainGameInstance.m_fMetalBoostTimer = 0.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.drag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.angularDrag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.velocity = Vector3.zero;
				m_bCheckpointDone = true;
				m_bShowCheckpoint = true;
				m_MainGameInstance.m_bCanMove = false;
				m_MainGameInstance.m_bCanMoveCamera = false;
				m_MainGameInstance.m_bCanUseSpecial = false;
				m_MainGameInstance.m_bCanSwap = false;
				m_MainGameInstance.m_bShowLevelTimer = false;
			}
		}
		
		if(col.gameObject.name.IndexOf("ShowW1nd2Text") != -1)
		{
			if(!m_bWind2Done)
			{
				m_MainGameInstance.m_fMetalBoostTimer = 0.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.drag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.angularDrag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.velocity = Vector3.zero;
				m_bWind2Done = true;
				m_bShowWind2 = true;
				m_MainGameInstance.m_bCanMove = false;
				m_MainGameInstance.m_bCanMoveCamera = false;
				m_MainGameInstance.m_bCanUseSpecial = false;
				m_MainGameInstance.m_bCanSwap = false;
				m_MainGameInstance.m_bShowLevelTimer = false;
			}
		}
		
		if(col.gameObject.name.IndexOf("ShowButt0nText") != -1)
		{
			if(!m_bShowButtonDone)
			{
				m_MainGameInstance.m_fMetalBoostTimer = 0.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.drag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.angularDrag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.velocity = Vector3.zero;
				m_bShowButtonDone = true;
				m_bShowButton = true;
				m_MainGameInstance.m_bCanMove = false;
				m_MainGameInstance.m_bCanMoveCamera = false;
				m_MainGameInstance.m_bCanUseSpecial = false;
				m_MainGameInstance.m_bCanSwap = false;
				m_MainGameInstance.m_bShowLevelTimer = false;
			}
		}
		
		if(col.gameObject.name.IndexOf("ShowCrat3PushText") != -1)
		{
			if(!m_bShowCratePushDone)
			{
				m_MainGameInstance.m_fMetalBoostTimer = 0.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.drag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.angularDrag = 2.0f;
				m_MainGameInstance.m_SelectedMarble.rigidbody.velocity = Vector3.zero;
				m_bShowCratePushDone = true;
				m_bShowCratePush = true;
				m_MainGameInstance.m_bCanMove = false;
				m_MainGameInstance.m_bCanMoveCamera = false;
				m_MainGameInstance.m_bCanUseSpecial = false;
				m_MainGameInstance.m_bCanSwap = false;
				m_MainGameInstance.m_bShowLevelTimer = false;
			}
		}
	}
	
	
	/// <summary>
	/// Runs every physics step while the marble is inside the begin zone, so controls stay locked
	/// until Next moves the page past 1. Swapping is locked here too, and Next re-enables it.
	/// </summary>
	void OnTriggerStay(Collider col)
	{
		if(col.gameObject.name.IndexOf("ShowBeginText") != -1)
		{
			if(m_iBeginPage <= 1)
			{
				m_bShowBegin = true;
				m_MainGameInstance.m_bCanMove = false;
				m_MainGameInstance.m_bCanMoveCamera = false;
				m_MainGameInstance.m_bCanUseSpecial = false;
				m_MainGameInstance.m_bCanSwap = false;
			}
		}
	}
	
}
