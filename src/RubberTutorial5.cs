/*
 * Shows a checkpoint tip panel and hides the level timer while the object is inside a trigger
 * whose name contains ShowCh3ckpointText, and undoes both on exit. The component disables itself
 * when tips are off or hardcore mode is active, so the tip never appears in hardcore mode.
 */
using UnityEngine;

public class RubberTutorial5 : MonoBehaviour {
	
	/*
	##################
	# Member Variables
	##################
	*/
	
	private MainGame m_MainGameInstance;
	private GameObject m_CheckpointBox;
	
	/*
	#########
	# Methods
	#########
	*/

	// Use this for initialization
	void Start()
	{
		m_MainGameInstance = MainGame.GetInstance();
		m_CheckpointBox = GameObject.Find("CheckpointBox");
		
		m_CheckpointBox.SetActiveRecursively(false);
		if(!MainMenuScript.m_bTipBoxesEnabled || MainMenuScript.m_bHardcoreModeActive)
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
		
		if(col.gameObject.name.IndexOf("ShowCh3ckpointText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_CheckpointBox.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// The body is empty, so staying inside the volume changes nothing.
	/// </summary>
	void OnTriggerStay(Collider col)
	{		
	}
	
	void OnTriggerExit(Collider col)
	{		
		if(!this.enabled)
		{
			return;
		}
		
		if(col.gameObject.name.IndexOf("ShowCh3ckpointText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_CheckpointBox.SetActiveRecursively(false);
		}
	}
}
