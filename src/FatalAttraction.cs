/*
 * Follows the selected marble. While it overlaps a trigger whose name contains one of three
 * "Show..." markers, it shows the matching tip box, allows the special ability and hides the level
 * timer. Leaving the trigger restores the timer and hides the box. All three boxes are found by
 * name and hidden in Start before the tip-box setting is read, so they stay hidden when tips are
 * off.
 */
using System;
using UnityEngine;

public class FatalAttraction : MonoBehaviour {
	
	private MainGame m_MainGameInstance;
	
	private GameObject m_Magn3tBoostBox, m_Magn3tAttractOtherBox, m_Magn3tDetachBox;
	
	// Use this for initialization
	void Start () 
	{
		m_MainGameInstance = MainGame.GetInstance();
		
		m_Magn3tBoostBox = GameObject.Find("Magn3tBoostBox");
		m_Magn3tBoostBox.SetActiveRecursively(false);
		m_Magn3tAttractOtherBox = GameObject.Find("Magn3tAttractOtherBox");
		m_Magn3tAttractOtherBox.SetActiveRecursively(false);
		m_Magn3tDetachBox = GameObject.Find("Magn3tDetachBox");
		m_Magn3tDetachBox.SetActiveRecursively(false);
		
		if(MainMenuScript.m_bTipBoxesEnabled == false)
		{
			this.enabled = false;
			return;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_MainGameInstance = MainGame.GetInstance();
		
		// if disabled, don't process anything
		if (this.enabled == false)
			return;
		
		// Moving this object onto the selected marble lets its collider stand in for that marble,
		// so the trigger handlers respond to whichever marble is selected.
		transform.position = m_MainGameInstance.m_SelectedMarble.transform.position;
	}
	
	void OnTriggerStay(Collider col)
	{
		// if disabled, don't process anything
		if (this.enabled == false)
			return;
		
		// Only the first matching name in this else-if chain is handled, and Stay reapplies the
		// flags on every physics step while inside.
		if(col.gameObject.name.IndexOf("ShowMagn3tBoostBox") != -1)
		{
			m_MainGameInstance.m_bCanUseSpecial = true;
			m_MainGameInstance.m_bShowLevelTimer = false;
			
			m_Magn3tBoostBox.SetActiveRecursively(true);
		}
		else if(col.gameObject.name.IndexOf("ShowMagn3tAttractOtherBox") != -1)
		{
			m_MainGameInstance.m_bCanUseSpecial = true;
			m_MainGameInstance.m_bShowLevelTimer = false;
			
			m_Magn3tAttractOtherBox.SetActiveRecursively(true);
		}
		else if(col.gameObject.name.IndexOf("ShowMagn3tDetachBox") != -1)
		{
			m_MainGameInstance.m_bCanUseSpecial = true;
			m_MainGameInstance.m_bShowLevelTimer = false;
			
			m_Magn3tDetachBox.SetActiveRecursively(true);
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		// if disabled, don't process anything
		if (this.enabled == false)
			return;
		
		// Exit leaves m_bCanUseSpecial true, so the special stays usable after any of these boxes
		// has been shown.
		if(col.gameObject.name.IndexOf("ShowMagn3tBoostBox") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_Magn3tBoostBox.SetActiveRecursively(false);
		}
		else if(col.gameObject.name.IndexOf("ShowMagn3tAttractOtherBox") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_Magn3tAttractOtherBox.SetActiveRecursively(false);
		}
		else if(col.gameObject.name.IndexOf("ShowMagn3tDetachBox") != -1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			
			m_Magn3tDetachBox.SetActiveRecursively(false);
		}
	}
}
