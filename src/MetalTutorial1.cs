/*
 * Drives the first metal tutorial's tip boxes. Four boxes are found by name and hidden. Entering a
 * trigger whose name contains a matching "Show...Text" marker shows its box and hides the level
 * timer until exit. The special ability is also withheld: m_bCanUseSpecial is forced false every
 * frame until the ability trigger is reached or the level starts from a checkpoint, and
 * bStopSetting records that release.
 */
using System;
using UnityEngine;

public class MetalTutorial1 : MonoBehaviour {
	
	private MainGame m_MainGameInstance;
	
	private GameObject m_BeginBox, m_AbilityBox, m_BoostCoolBox, m_Tr4pDoorBox;
	
	/// <summary>
	/// Once true, Update stops clearing m_bCanUseSpecial; nothing here sets it back to false.
	/// </summary>
	private bool bStopSetting = false;
	
	// Use this for initialization
	void Start () 
	{	
		m_MainGameInstance = MainGame.GetInstance();
		
		m_BeginBox = GameObject.Find("BeginBox");
		m_AbilityBox = GameObject.Find("AbilityBox");
		m_BoostCoolBox = GameObject.Find("BoostCoolBox");
		m_Tr4pDoorBox = GameObject.Find("Tr4pDoorBox");
		
		m_BeginBox.SetActiveRecursively(false);
		m_AbilityBox.SetActiveRecursively(false);	
		m_BoostCoolBox.SetActiveRecursively(false);
		m_Tr4pDoorBox.SetActiveRecursively(false);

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
		
		if(col.gameObject.name.IndexOf("ShowBeginText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			
			m_BeginBox.SetActiveRecursively(true);
		}
		// These are separate ifs, not else-if, so a trigger whose name holds several markers opens
		// every matching box.
		if(col.gameObject.name.IndexOf("ShowAbilityText") != -1)
		{
			bStopSetting = true;
			m_MainGameInstance.m_bCanUseSpecial = true;
			m_MainGameInstance.m_bShowLevelTimer = false;

			m_AbilityBox.SetActiveRecursively(true);
		}
		if(col.gameObject.name.IndexOf("ShowBoostCoolText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;

			m_BoostCoolBox.SetActiveRecursively(true);
		}
		if(col.gameObject.name.IndexOf("ShowTr4pDoorText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;

			m_Tr4pDoorBox.SetActiveRecursively(true);
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		// if disabled, don't process anything
		if (this.enabled == false)
			return;
		
		if(col.gameObject.name.IndexOf("ShowBeginText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_BeginBox.SetActiveRecursively(false);
		}
		if(col.gameObject.name.IndexOf("ShowAbilityText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_AbilityBox.SetActiveRecursively(false);
		}
		if(col.gameObject.name.IndexOf("ShowBoostCoolText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_BoostCoolBox.SetActiveRecursively(false);
		}
		if(col.gameObject.name.IndexOf("ShowTr4pDoorText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_Tr4pDoorBox.SetActiveRecursively(false);
		}
	}
}
