/*
 * Runs the paper tutorial's three tip boxes. Each box is shown while inside a trigger whose name
 * contains its marker and hidden again on exit, with the level timer hidden meanwhile. Until the
 * ability trigger is entered, Update forces m_bCanUseSpecial false every frame, unless the level
 * started from a checkpoint. bStopSetting marks that the ability has been released.
 */
using System;
using UnityEngine;

public class PaperTutorial1 : MonoBehaviour {
	
	private MainGame m_MainGameInstance;
	
	private GameObject m_PaperBox, m_AbilityBox, m_WaterBox;
	
	private bool bStopSetting = false;
	
	// Use this for initialization
	void Start () 
	{	
		m_MainGameInstance = MainGame.GetInstance();
		
		m_PaperBox = GameObject.Find("PaperBox");
		m_AbilityBox = GameObject.Find("AbilityBox");
		// The box is found as "WaterBox", but it is shown by triggers containing "ShowWat3rText",
		// so the scene objects must use those two spellings.
		m_WaterBox = GameObject.Find("WaterBox");
		
		m_PaperBox.SetActiveRecursively(false);
		m_AbilityBox.SetActiveRecursively(false);	
		m_WaterBox.SetActiveRecursively(false);

		if(MainMenuScript.m_bTipBoxesEnabled == false)
		{
			this.enabled = false;
			return;
		}
		
		// this is for correct functionality when starting from a checkpoint
		if(MainGame.m_bStartLevelFromCheckpoint == false)
		{
			m_MainGameInstance.m_bCanUseSpecial = false;
		}
		else
		{
			m_MainGameInstance.m_bCanUseSpecial = true;
			bStopSetting = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_MainGameInstance = MainGame.GetInstance();
		
		// if disabled, don't process anything
		if (this.enabled == false)
			return;
		
		// this is for correct true use
		if(bStopSetting == false)
			m_MainGameInstance.m_bCanUseSpecial = false;
	}
	
	void OnTriggerEnter(Collider col)
	{
		// if disabled, don't process anything
		if (this.enabled == false)
			return;
		
		if(col.gameObject.name.IndexOf("ShowPaperText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			
			m_PaperBox.SetActiveRecursively(true);
		}
		if(col.gameObject.name.IndexOf("ShowAbilityText") != -1)
		{
			// Setting bStopSetting before granting the ability stops the next Update from clearing
			// it again.
			bStopSetting = true;
			m_MainGameInstance.m_bCanUseSpecial = true;
			m_MainGameInstance.m_bShowLevelTimer = false;

			m_AbilityBox.SetActiveRecursively(true);
		}
		if(col.gameObject.name.IndexOf("ShowWat3rText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;

			m_WaterBox.SetActiveRecursively(true);
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		// if disabled, don't process anything
		if (this.enabled == false)
			return;
		
		if(col.gameObject.name.IndexOf("ShowPaperText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_PaperBox.SetActiveRecursively(false);
		}
		if(col.gameObject.name.IndexOf("ShowAbilityText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_AbilityBox.SetActiveRecursively(false);
		}
		if(col.gameObject.name.IndexOf("ShowWat3rText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_WaterBox.SetActiveRecursively(false);
		}
	}
}
