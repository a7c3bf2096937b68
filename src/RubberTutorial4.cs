/*
 * Shows a fire tip panel and hides the level timer while the object is inside a trigger whose name
 * contains ShowFireText, and undoes both on exit. The panel is found and hidden in Start before
 * the tips check, so it stays hidden when the component disables itself.
 */
using UnityEngine;

public class RubberTutorial4 : MonoBehaviour {

	/*
	##################
	# Member Variables
	##################
	*/
	
	private MainGame m_MainGameInstance;
	private GameObject m_FireBox;
	
	/*
	#########
	# Methods
	#########
	*/

	// Use this for initialization
	void Start()
	{
		m_MainGameInstance = MainGame.GetInstance();
		m_FireBox = GameObject.Find("FireBox");
		
		m_FireBox.SetActiveRecursively(false);
		if(!MainMenuScript.m_bTipBoxesEnabled)
		{
			this.enabled = false;
			return;
		}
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
		
		if(col.gameObject.name.IndexOf("ShowFireText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_FireBox.SetActiveRecursively(true);
		}
	}
	
	void OnTriggerExit(Collider col)
	{		
		if(!this.enabled)
		{
			return;
		}
		
		if(col.gameObject.name.IndexOf("ShowFireText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_FireBox.SetActiveRecursively(false);
		}
	}
}
