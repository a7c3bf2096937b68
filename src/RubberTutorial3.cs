/*
 * Shows one of three tip panels, for camera zoom, spikes and death, while the object is inside a
 * trigger whose name contains the matching text, and hides the level timer for that time. Start
 * caches and hides the panels, then disables the component when tips are off. The trigger handlers
 * check enabled because Unity still sends trigger messages to disabled components.
 */
using UnityEngine;

public class RubberTutorial3 : MonoBehaviour {
	
	/*
	##################
	# Member Variables
	##################
	*/
	
	private MainGame m_MainGameInstance;
	private GameObject m_CamZoomBox;
	private GameObject m_HazardBox;
	private GameObject m_DeathBox;
	
	/*
	#########
	# Methods
	#########
	*/

	// Use this for initialization
	void Start()
	{
		m_MainGameInstance = MainGame.GetInstance();
		
		// The panels are found while still active, because GameObject.Find skips inactive objects.
		m_CamZoomBox = GameObject.Find("CamZoomBox");
		m_HazardBox = GameObject.Find("HazardBox");
		m_DeathBox = GameObject.Find("DeathBox");

		m_CamZoomBox.SetActiveRecursively(false);
		m_HazardBox.SetActiveRecursively(false);
		m_DeathBox.SetActiveRecursively(false);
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
		
		if(col.gameObject.name.IndexOf("ShowCamZoomText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_CamZoomBox.SetActiveRecursively(true);
		}
		
		if(col.gameObject.name.IndexOf("ShowSpikeText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_HazardBox.SetActiveRecursively(true);
		}
		
		if(col.gameObject.name.IndexOf("ShowDeathText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_DeathBox.SetActiveRecursively(true);
		}
	}
	
	void OnTriggerExit(Collider col)
	{		
		if(!this.enabled)
		{
			return;
		}
		
		// Each exit restores the timer by itself, so when two volumes overlap, leaving one shows
		// the timer again while the other panel is still up.
		if(col.gameObject.name.IndexOf("ShowCamZoomText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_CamZoomBox.SetActiveRecursively(false);
		}
		
		if(col.gameObject.name.IndexOf("ShowSpikeText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_HazardBox.SetActiveRecursively(false);
		}
		
		if(col.gameObject.name.IndexOf("ShowDeathText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_DeathBox.SetActiveRecursively(false);
		}
	}
}
