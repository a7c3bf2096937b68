/*
 * Runs the first tutorial's tip panels and limits the controls. Swapping and the special ability
 * are turned off, the camera stays locked until the camera tip volume is reached, and the level
 * timer is hidden while a tip volume is occupied. Start caches and hides the panels and sets these
 * flags. Update writes them back to the shared game state every frame from m_bCanMoveCamera and
 * m_bShowClock, which the trigger handlers change. Enter shows a panel, Stay keeps the clock
 * hidden and unlocks the camera, and Exit hides the panel and brings the clock back.
 */
using UnityEngine;

public class RubberTutorial1 : MonoBehaviour {

	/*
	##################
	# Member Variables
	##################
	*/
		
	private MainGame m_MainGameInstance;
	//camera
	private Vector3 m_EndPointPosition;
	//marble 
	private Vector3 m_BeginPosition;
	
	//Text boxes
	private bool m_bCanMoveCamera;
	private GameObject m_WelcomeBox;
	private GameObject m_CameBox;
	private GameObject m_EndBox;
	private bool m_bShowClock;
	
	/*
	#########
	# Methods
	#########
	*/

	// Use this for initialization
	void Start()
	{
		m_WelcomeBox = GameObject.Find("WelcomeBox");
		m_CameBox = GameObject.Find("CamBox");
		m_EndBox = GameObject.Find("EndBox");

		m_WelcomeBox.SetActiveRecursively(false);
		m_CameBox.SetActiveRecursively(false);
		m_EndBox.SetActiveRecursively(false);
		
		//get static reference
		m_MainGameInstance = MainGame.GetInstance();
		
		// These two are set before the tips check, so they apply even when tips are off and the
		// component disables itself.
		m_MainGameInstance.m_bCanSwap = false;
		m_MainGameInstance.m_bCanUseSpecial = false;
		
		if(!MainMenuScript.m_bTipBoxesEnabled)
		{
			this.enabled = false;
			return;
		}
		
		//get end pos
		m_EndPointPosition = GameObject.Find("Endpoint").transform.position;
		
		//go somewhere
		m_EndPointPosition.z-=15f;
		m_EndPointPosition.y+=5f;
		m_EndPointPosition.x+=20f;
		m_MainGameInstance.m_bShowLevelTimer = false;
		
		m_MainGameInstance.m_bCanMoveCamera = false;
	}

	// Update is called once per frame
	void Update()
	{
		if(!this.enabled)
		{
			return;
		}
		
		//get static reference
		m_MainGameInstance = MainGame.GetInstance();
		
		m_MainGameInstance.m_bCanUseSpecial = false;
		// The shared flag is overwritten every frame until OnTriggerStay in the camera volume sets
		// the local flag; after that Update leaves it alone.
		if(!m_bCanMoveCamera)
		{
			m_MainGameInstance.m_bCanMoveCamera = false;
		}
		
		
		
		// m_bShowClock starts false, so the timer stays hidden from the first frame until the
		// marble first leaves a tip volume.
		if(!m_bShowClock)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
		}
		else
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
		}
		
		//if paused return
		if(m_MainGameInstance.m_bIsPaused)
		{
			return;
		}
	}
	
	void OnTriggerEnter(Collider col)
	{		
		if(!this.enabled)
		{
			return;
		}
		
		//enable move text box
		if(col.gameObject.name.IndexOf("ShowMoveControls")!=-1)
		{
			m_WelcomeBox.SetActiveRecursively(true);
		}
		
		if(col.gameObject.name.IndexOf("ShowCamControls")!=-1)
		{
			m_CameBox.SetActiveRecursively(true);
		}
		
		if(col.gameObject.name.IndexOf("ShowEndGoal")!=-1)
		{
			m_EndBox.SetActiveRecursively(true);
		}
	}
	
	void OnTriggerStay(Collider col)
	{		
		if(!this.enabled)
		{
			return;
		}
		
		if(col.gameObject.name.IndexOf("ShowMoveControls")!=-1)
		{
			m_bShowClock = false;
		}
		
		if(col.gameObject.name.IndexOf("ShowCamControls")!=-1)
		{
			m_bShowClock = false;
			// Nothing in this class sets m_bCanMoveCamera back to false, so the camera stays
			// unlocked after the marble leaves this volume.
			m_bCanMoveCamera = true;
			m_MainGameInstance.m_bCanMoveCamera = true;
		}
		
		if(col.gameObject.name.IndexOf("ShowEndGoal")!=-1)
		{
			m_bShowClock = false;
		}
	}
	
	void OnTriggerExit(Collider col)
	{		
		if(!this.enabled)
		{
			return;
		}
		
		if(col.gameObject.name.IndexOf("ShowMoveControls")!=-1)
		{
			m_bShowClock = true;
			m_WelcomeBox.SetActiveRecursively(false);
		}
		
		if(col.gameObject.name.IndexOf("ShowCamControls")!=-1)
		{
			m_bShowClock = true;
			m_CameBox.SetActiveRecursively(false);
		}
		
		if(col.gameObject.name.IndexOf("ShowEndGoal")!=-1)
		{
			m_bShowClock = true;
			m_EndBox.SetActiveRecursively(false);
		}
	}
}
