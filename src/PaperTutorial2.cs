/*
 * Shows one of three tip panels while the object carrying this script is inside a trigger whose
 * name holds the matching text, and hides the level timer for that time. It also freezes a crate
 * once the crate reaches a lift collider. Start caches the panels, hides them and reads the main
 * menu's tip setting once. OnTriggerEnter and OnTriggerExit then show and hide the panels in
 * matching pairs, and Update runs the crate check every frame.
 */
using UnityEngine;

public class PaperTutorial2 : MonoBehaviour {
	
	/*
	##################
	# Member Variables
	##################
	*/
	
	private MainGame m_MainGameInstance;
	private GameObject m_HorBox;
	private GameObject m_CrateBox;
	private GameObject m_VertBox;
	
	//###Interactive boxes
	public GameObject m_MovingCrate;
	public GameObject m_MovingCrateFirst;
	public BoxCollider m_EndLiftCollider;
	
	public Vector3 m_vCrateRespawnPoint;
	public Vector3 m_vCrateRespawnPointFirst;
	
	//Show text boxes
	private bool m_bShowTips = true;
	
	/*
	#########
	# Methods
	#########
	*/

	// Use this for initialization
	void Start()
	{
		m_MainGameInstance= MainGame.GetInstance();
		// GameObject.Find only returns active objects, so the panels are looked up here before
		// they are deactivated below; a later Find could not reach them.
		m_HorBox = GameObject.Find("HorBox");
		m_CrateBox = GameObject.Find ("CrateBox");
		m_VertBox = GameObject.Find ("VertBox");
		
		m_HorBox.SetActiveRecursively(false);
		m_CrateBox.SetActiveRecursively(false);
		m_VertBox.SetActiveRecursively(false);
		
		if(!MainMenuScript.m_bTipBoxesEnabled)
		{
			m_bShowTips = false;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		m_MainGameInstance= MainGame.GetInstance();
		
		// Bounds are axis-aligned boxes, so this tests whether the two boxes overlap, not the
		// exact collider shapes.
		if(m_MovingCrate.rigidbody.collider.bounds.Intersects(m_EndLiftCollider.bounds))
		{
			m_MovingCrate.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(!m_bShowTips)
		{
			return;
		}
		
		// IndexOf != -1 means the name only has to contain the text, so a copy named
		// "ShowHorWindText (1)" also matches.
		if(col.gameObject.name.IndexOf("ShowHorWindText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_HorBox.SetActiveRecursively(true);
		}
		
		if(col.gameObject.name.IndexOf("ShowCrat3Text")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_CrateBox.SetActiveRecursively(true);
		}
		
		if(col.gameObject.name.IndexOf("ShowVertWindText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = false;
			m_VertBox.SetActiveRecursively(true);
		}
	}
	
	void OnTriggerExit(Collider col)
	{		
		if(!m_bShowTips)
		{
			return;
		}
		
		if(col.gameObject.name.IndexOf("ShowHorWindText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_HorBox.SetActiveRecursively(false);
		}
		
		if(col.gameObject.name.IndexOf("ShowCrat3Text")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_CrateBox.SetActiveRecursively(false);
		}
		
		if(col.gameObject.name.IndexOf("ShowVertWindText")!=-1)
		{
			m_MainGameInstance.m_bShowLevelTimer = true;
			m_VertBox.SetActiveRecursively(false);
		}
	}	
}
