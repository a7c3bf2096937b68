/*
 * Shows a physics tip panel or a water tip panel while the object is inside a trigger whose name
 * contains the matching text. It hides the level timer for that time and restores it on exit. Both
 * panels are cached and hidden in Start before the tips setting is checked; with tips off the
 * component disables itself and the handlers return early.
 */
using UnityEngine;

public class RubberTutorial6 : MonoBehaviour {

	/*
	##################
	# Member Variables
	##################
	*/
	
	private MainGame m_MainGameInstance;
	private GameObject m_PhysicsBox;
	private GameObject m_WaterBox;
	
	/*
	#########
	# Methods
	#########
	*/

	// Use this for initialization
	void Start()
	{
		m_MainGameInstance = MainGame.GetInstance();
		m_PhysicsBox = GameObject.Find("PhysicsBox");
		m_WaterBox = GameObject.Find("WaterBox");
		
		m_PhysicsBox.SetActiveRecursively(false);
		m_WaterBox.SetActiveRecursively(false);
		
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
		
		if(col.gameObject.name.IndexOf("ShowPhysicsText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_PhysicsBox.SetActiveRecursively(true);
		}
		
		// The two checks are separate ifs, so a trigger whose name contained both texts would show
		// both panels.
		if(col.gameObject.name.IndexOf("ShowWat3rText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_WaterBox.SetActiveRecursively(true);
		}
	}
	
	void OnTriggerExit(Collider col)
	{		
		if(!this.enabled)
		{
			return;
		}
		
		if(col.gameObject.name.IndexOf("ShowPhysicsText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_PhysicsBox.SetActiveRecursively(false);
		}
		
		if(col.gameObject.name.IndexOf("ShowWat3rText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_WaterBox.SetActiveRecursively(false);
		}
	}
}
