using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's shared state. Each level scene holds one; the level scripts reach it through
/// GetInstance and read or write its flags.
/// </summary>
public class MainGame : MonoBehaviour {

	private static MainGame m_Instance;
	
	public static bool m_bStartLevelFromCheckpoint = false;
	
	//Scene objects
	public GameObject m_SelectedMarble;
	public GameObject m_PaperMarble;
	public GameObject m_RubberMarble;
	public GameObject m_MetalMarble;
	public GameObject m_MarbleFollowCam;
	public GUISkin m_MenuGUISkin;
	public float m_fCurrentLevelLowPoint = -50.0f;
	
	//Controls
	public bool m_bIsPaused = false;
	public bool m_bCanMove = true;
	public bool m_bCanMoveCamera = true;
	public bool m_bCanSwap = true;
	public bool m_bCanUseSpecial = true;
	public bool m_bShowLevelTimer = true;
	
	//Arrows held
	public bool m_bPressingUp = false;
	public bool m_bPressingDown = false;
	public bool m_bPressingLeft = false;
	public bool m_bPressingRight = false;
	
	//Metal boost
	public bool m_bMetalCanBoost = true;
	public bool m_bMetalIsBoosting = false;
	public float m_fMetalBoostTimer = 0.8f;
	public float m_fBoostStopDelay = 0.1f;
	public float m_fBoostCooldownTimer = 2.5f;
	
	//Marble surroundings
	public bool m_bRubberInWater = false;
	public bool m_bMetalInWater = false;
	public bool m_bPaperBeingBlownHorizontal = false;
	public bool m_bPaperBeingBlownVertical = false;
	public bool m_bPaperOnGround = false;
	public bool m_bRubberOnGround = false;
	public bool m_bMetalOnGround = false;
	
	//2D sounds by the name of their child object
	public Dictionary<string, AudioSource> m_2DSoundEffects = new Dictionary<string, AudioSource>();
	
	public static MainGame GetInstance()
	{
		return m_Instance;
	}
	
	void Awake()
	{
		m_Instance = this;
		
		foreach(Transform child in transform)
		{
			AudioSource sound = child.GetComponent<AudioSource>();
			if(sound != null)
			{
				m_2DSoundEffects[child.name] = sound;
			}
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		m_bPressingUp = Input.GetAxis("Vertical") > 0.0f;
		m_bPressingDown = Input.GetAxis("Vertical") < 0.0f;
		m_bPressingRight = Input.GetAxis("Horizontal") > 0.0f;
		m_bPressingLeft = Input.GetAxis("Horizontal") < 0.0f;
	}
}
