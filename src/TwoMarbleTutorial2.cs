/*
 * Follows the same tip pattern as the first two-marble tutorial, for the begin box only. The box
 * is hidden at Start, and the component disables itself if tips are off. Otherwise it follows the
 * selected marble, shows the box and hides the timer inside the begin zone, and reverses both on
 * exit.
 */
using UnityEngine;

public class TwoMarbleTutorial2 : MonoBehaviour {

	private MainGame m_MainGameInstance;
	
	
	//boxes!
	private GameObject m_BeginBox;
	
	
	
	
	// Use this for initialization
	void Start () {
	
		//Instance
		m_MainGameInstance = MainGame.GetInstance();
		
		//Boxes
		m_BeginBox = GameObject.Find("BeginBox");
		m_BeginBox.SetActiveRecursively(false);
		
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
	/// The enabled check matters here because trigger messages still reach a disabled component.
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
	}
	
	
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
	}
}
