/*
 * Each frame places the crate lift group 5 units above the water crate found by name in Start. The
 * lifts share the crate's x and z and track its height.
 */
using UnityEngine;

public class WeightingPool : MonoBehaviour {

	private MainGame m_MainGameInstance;
	
	//OTHER!
	private GameObject m_CrateLifts;
	private GameObject m_WaterCrate;
	
	// Use this for initialization
	void Start () {
	
		//Instance
		m_MainGameInstance = MainGame.GetInstance();
		
		//All!
		m_CrateLifts = GameObject.Find("CrateLiftGroup");
		m_WaterCrate = GameObject.Find("Crate_W");
	}
	
	// Update is called once per frame
	void Update () {
	
		//Instance
		m_MainGameInstance = MainGame.GetInstance();
	
	
		//Makes the crates float above the length of the crate... yup.
		m_CrateLifts.transform.position = new Vector3(m_WaterCrate.transform.position.x, m_WaterCrate.transform.position.y + 5.0f, m_WaterCrate.transform.position.z);
	}
}
