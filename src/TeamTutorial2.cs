/*
 * Keeps the trigger follower object on the selected marble every frame, re-fetching MainGame each
 * Update; the script holds no hint logic of its own.
 */
using UnityEngine;

public class TeamTutorial2 : MonoBehaviour {

	private MainGame m_MainGameInstance;
	
	//OTHER!
	public GameObject m_MarbleTriggerFollower;
	
	// Use this for initialization
	void Start () {
	
		//Instance
		m_MainGameInstance = MainGame.GetInstance();
	
	}
	
	
	// Update is called once per frame
	void Update () {
	
		//Re-found instance
		m_MainGameInstance = MainGame.GetInstance();
		
		//Moves the trigger box to the current marble!
		m_MarbleTriggerFollower.transform.position = m_MainGameInstance.m_SelectedMarble.transform.position;
	}
}
