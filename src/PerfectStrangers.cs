/*
 * Keeps this object on the selected marble every frame. While it sits in a trigger whose name
 * contains ShowEl3ctricText, it shows a tip panel, allows the special ability and hides the level
 * timer. When tips are off in the main menu, Start disables the component, and the enabled checks
 * make Update and the trigger handlers do nothing.
 */
using UnityEngine;

public class PerfectStrangers : MonoBehaviour {

	/*
	##################
	# Member Variables
	##################
	*/
	
	private MainGame m_MainGameInstance;
	private GameObject m_El3tricBox;
	
	/*
	#########
	# Methods
	#########
	*/

	// Use this for initialization
	void Start()
	{
		//get static reference
		m_MainGameInstance = MainGame.GetInstance();
		
		m_El3tricBox = GameObject.Find("El3ctricBox");
		
		m_El3tricBox.SetActiveRecursively(false);
		
		if(!MainMenuScript.m_bTipBoxesEnabled)
		{
			this.enabled = false;
			return;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		//get static reference
		m_MainGameInstance = MainGame.GetInstance();
		
		if(!this.enabled)
		{
			return;
		}
		
		// Moving this object onto the marble is what makes its trigger callbacks fire as the
		// marble passes through the tip volumes.
		transform.position = m_MainGameInstance.m_SelectedMarble.transform.position;
	}
	
	void OnTriggerStay(Collider col)
	{
		// Unity still sends trigger messages to disabled components, so this check is what
		// silences the handler when tips are off.
		if(!this.enabled)
		{
			return;
		}

		if(col.gameObject.name.IndexOf("ShowEl3ctricText")!=-1)
		{
			m_MainGameInstance.m_bCanUseSpecial = true;
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_El3tricBox.SetActiveRecursively(true);
		}

	}
	
	void OnTriggerExit(Collider col)
	{		
		if(!this.enabled)
		{
			return;
		}
		
		if(col.gameObject.name.IndexOf("ShowEl3ctricText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_El3tricBox.SetActiveRecursively(false);
		}
	}
}
