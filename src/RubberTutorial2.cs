/*
 * Shows a jump tip panel while the object is inside a trigger whose name contains ShowJumpText,
 * and hides the level timer for that time. The special ability is turned off at Start and turned
 * on when the marble enters that volume. Exit restores the timer and hides the panel but leaves
 * the ability on.
 */
using UnityEngine;

public class RubberTutorial2 : MonoBehaviour {
	/*
	##################
	# Member Variables
	##################
	*/
	
	private MainGame m_MainGameInstance;
	private GameObject m_JumpBox;
	
	/*
	#########
	# Methods
	#########
	*/

	// Use this for initialization
	void Start()
	{
		m_MainGameInstance = MainGame.GetInstance();
		m_JumpBox = GameObject.Find("JumpBox");
		
		m_JumpBox.SetActiveRecursively(false);
		// With tips off, the component returns before the special-ability line below, so the
		// ability is left as it was.
		if(!MainMenuScript.m_bTipBoxesEnabled)
		{
			this.enabled = false;
			return;
		}
		m_MainGameInstance.m_bCanUseSpecial = false;
	}

	// Update is called once per frame
	void Update()
	{
		m_MainGameInstance = MainGame.GetInstance();
	}
	
	void OnTriggerEnter(Collider col)
	{		
		if(!this.enabled)
		{
			return;
		}
		
		if(col.gameObject.name.IndexOf("ShowJumpText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_MainGameInstance.m_bCanUseSpecial = true;
			m_JumpBox.SetActiveRecursively(true);
		}
	}
	
	void OnTriggerExit(Collider col)
	{		
		if(!this.enabled)
		{
			return;
		}
		
		if(col.gameObject.name.IndexOf("ShowJumpText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_JumpBox.SetActiveRecursively(false);
		}
	}
}
