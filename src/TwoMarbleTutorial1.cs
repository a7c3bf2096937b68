/*
 * Shows tip boxes in the two-marble tutorial while the selected marble stands inside named trigger
 * zones. Start finds each box by name and hides it, and the component disables itself if tips are
 * turned off in the main menu. Otherwise Update moves this object to the selected marble,
 * OnTriggerStay shows a zone's box and hides the timer, and OnTriggerExit hides the box and shows
 * the timer again.
 */
using UnityEngine;

public class TwoMarbleTutorial1 : MonoBehaviour {

	private MainGame m_MainGameInstance;
	
	//boxes!
	private GameObject m_BeginBox;
	/// <summary>
	/// Each box must exist and be active at Start under these exact names, because GameObject.Find
	/// only finds active objects.
	/// </summary>
	private GameObject m_FanBox;
	private GameObject m_ButtonBox;
	private GameObject m_LightEnoughBox;
	private GameObject m_Ch3ckpointBox;
	
	
	// Use this for initialization
	void Start () {
	
		//Instance
		m_MainGameInstance = MainGame.GetInstance();
		
		//Boxes
		m_BeginBox = GameObject.Find("BeginBox");
		m_FanBox = GameObject.Find("F4nBox");
		m_ButtonBox = GameObject.Find("Butt0nBox");
		m_LightEnoughBox = GameObject.Find("LightEnoughBox");
		m_Ch3ckpointBox = GameObject.Find("Ch3ckpointBox");
		// Boxes are hidden before the tips check, so they stay hidden even when tips are off.
		m_BeginBox.SetActiveRecursively(false);
		m_FanBox.SetActiveRecursively(false);
		m_ButtonBox.SetActiveRecursively(false);
		m_LightEnoughBox.SetActiveRecursively(false);
		m_Ch3ckpointBox.SetActiveRecursively(false);
		
		//Shows the text, maybe....
		if(!MainMenuScript.m_bTipBoxesEnabled)
		{
			//If the individual die, then disable these!
			enabled = false;
			return;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		//Instance
		m_MainGameInstance = MainGame.GetInstance();
		
		//If the individual die, then disable these!
		if(!enabled)
		{
			return;
		}
	
		//Sets the position of this box to the marble!
		transform.position = m_MainGameInstance.m_SelectedMarble.transform.position;
	}
	
	/// <summary>
	/// Unity still sends trigger messages to disabled components, so this guard is what keeps tips
	/// off. The method is called every physics step, so the box and the hidden timer are re-applied
	/// while the marble stays in the zone.
	/// </summary>
	void OnTriggerStay(Collider col)
	{
		//If the individual die, then disable these!
		if(!enabled)
		{
			return;
		}
		
		//Begin
		if(col.gameObject.name.IndexOf("ShowBeginText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_BeginBox.SetActiveRecursively(true);
		}
		
		//fan
		if(col.gameObject.name.IndexOf("ShowF4nText") != -1)
		{
			// The fan zone also turns the special ability on, and OnTriggerExit does not turn it
			// off again.
			m_MainGameInstance.m_bCanUseSpecial = true;
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_FanBox.SetActiveRecursively(true);
		}
		
		//bt00n
		if(col.gameObject.name.IndexOf("ShowButt0nText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_ButtonBox.SetActiveRecursively(true);
		}
		
		//L1ghtEnough
		if(col.gameObject.name.IndexOf("ShowLightEnoughText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_LightEnoughBox.SetActiveRecursively(true);
		}
		
		//Ch3ckpoint3ckpoint
		if(col.gameObject.name.IndexOf("ShowCh3ckpointText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_Ch3ckpointBox.SetActiveRecursively(true);
		}
	}
	
	
	/// <summary>
	/// Every exit shows the timer again, even when the marble is still inside another zone; that
	/// zone's next OnTriggerStay hides it again.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		//If the individual die, then disable these!
		if(!enabled)
		{
			return;
		}
		
		//Begin
		if(col.gameObject.name.IndexOf("ShowBeginText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_BeginBox.SetActiveRecursively(false);
		}
		
		//fan
		if(col.gameObject.name.IndexOf("ShowF4nText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_FanBox.SetActiveRecursively(false);
		}
		
		//bt00n
		if(col.gameObject.name.IndexOf("ShowButt0nText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_ButtonBox.SetActiveRecursively(false);
		}
		
		//L1ghtEnough
		if(col.gameObject.name.IndexOf("ShowLightEnoughText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_LightEnoughBox.SetActiveRecursively(false);
		}
		
		//Ch3ckpoint3ckpoint
		if(col.gameObject.name.IndexOf("ShowCh3ckpointText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_Ch3ckpointBox.SetActiveRecursively(false);
		}
	}
}
