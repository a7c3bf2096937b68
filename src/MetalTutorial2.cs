/*
 * Shows one of four tip boxes while something is inside a trigger whose name contains the matching
 * "Show...Text" marker, and hides the level timer meanwhile. On exit it hides the box and restores
 * the timer. The boxes are found by name and hidden in Start before the tip-box setting is read,
 * so they stay hidden when tips are off.
 */
using System;
using UnityEngine;

public class MetalTutorial2 : MonoBehaviour {
	
	private MainGame m_MainGameInstance;
	
	private GameObject m_BuzzS4wBox, m_BeginBox, m_FenceBox, m_W4terBox;
	
	// Use this for initialization
	void Start () 
	{
		
		m_MainGameInstance = MainGame.GetInstance();
		
		m_BuzzS4wBox = GameObject.Find("BuzzS4wBox");
		m_BeginBox = GameObject.Find("BeginBox");
		m_FenceBox = GameObject.Find("FenceBox");
		m_W4terBox = GameObject.Find("W4terBox");
		
		// disable visibility
		m_BuzzS4wBox.SetActiveRecursively(false);
		m_BeginBox.SetActiveRecursively(false);
		m_FenceBox.SetActiveRecursively(false);
		m_W4terBox.SetActiveRecursively(false);

		if(MainMenuScript.m_bTipBoxesEnabled == false)
		{
			this.enabled = false;
			return;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Refreshes the cached MainGame each frame; the trigger handlers use whatever this last
		// stored.
		m_MainGameInstance = MainGame.GetInstance();
	}
	
	void OnTriggerEnter(Collider col)
	{
		// if disabled, don't process anything
		if (this.enabled == false)
			return;

		// The checks are independent ifs, so one trigger name can open several boxes at once.
		if(col.gameObject.name.IndexOf("ShowBuzzS4wText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			
			m_BuzzS4wBox.SetActiveRecursively(true);
		}
		if(col.gameObject.name.IndexOf("ShowBeginText") != -1)
		{
			// Unlike the other markers, the begin trigger also turns on the special ability, and
			// exiting does not turn it back off.
			m_MainGameInstance.m_bCanUseSpecial = true;
			m_MainGameInstance.m_bShowLevelTimer = false;
			
			m_BeginBox.SetActiveRecursively(true);
		}
		if(col.gameObject.name.IndexOf("ShowFenceText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			
			m_FenceBox.SetActiveRecursively(true);
		}
		if(col.gameObject.name.IndexOf("ShowW4terText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			
			m_W4terBox.SetActiveRecursively(true);
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		// if disabled, don't process anything
		if (this.enabled == false)
			return;
		
		if(col.gameObject.name.IndexOf("ShowBuzzS4wText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_BuzzS4wBox.SetActiveRecursively(false);
		}
		if(col.gameObject.name.IndexOf("ShowBeginText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_BeginBox.SetActiveRecursively(false);
		}
		if(col.gameObject.name.IndexOf("ShowFenceText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_FenceBox.SetActiveRecursively(false);
		}
		if(col.gameObject.name.IndexOf("ShowW4terText") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_W4terBox.SetActiveRecursively(false);
		}
	}
}
