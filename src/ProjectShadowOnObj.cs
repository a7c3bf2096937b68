/*
 * Keeps a projector shadow under one marble. Each frame it copies the marble's x and z and
 * raycasts straight down up to 256 units. That marble's MainGame ground flag and vertical speed
 * then decide whether the shadow's height follows the ground. The marble type is read once from
 * the followed object's exact name, and the paper shadow also grows and shrinks with the paper
 * marble.
 */
using UnityEngine;

public class ProjectShadowOnObj : MonoBehaviour {
	
	public GameObject m_ObjectToFollow = null;
	private Projector m_Projector;
	/// <summary>
	/// At most one type flag is set; if none is, the shadow still turns to match the ground but its
	/// height never changes.
	/// </summary>
	private bool m_bIsPaper = false;
	private bool m_bIsRubber = false;
	private bool m_bIsMetal = false;
	/// <summary>
	/// Makes the first hit snap the height whatever the marble is doing.
	/// </summary>
	private bool m_bInitiallySet = false;
	
	MainGame m_MainGameInstance;
	
	// for paper marble
	private float m_fPaperStartScale = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		m_MainGameInstance = MainGame.GetInstance();
		
		if(m_ObjectToFollow != null) {
			if(m_ObjectToFollow.name == "Paper Marble") {
				m_bIsPaper = true;
				
				m_fPaperStartScale = m_ObjectToFollow.transform.localScale.x;
			}
			else if(m_ObjectToFollow.name == "Rubber Marble") {
				m_bIsRubber = true;
			}
			else if(m_ObjectToFollow.name == "Metal Marble") {
				m_bIsMetal = true;
			}
		}
		
		m_Projector = gameObject.GetComponent<Projector>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_MainGameInstance = MainGame.GetInstance();
		
		if(m_MainGameInstance.m_bIsPaused == true)
			return;
		
		// disable if marble is off
		if(m_ObjectToFollow.active == false) {
			gameObject.active = false;
		}
		
		Vector3 vImPos = m_ObjectToFollow.transform.position;
		vImPos.y = transform.position.y;
		
		if(m_bIsPaper == true && m_MainGameInstance.m_PaperMarble != null) {
			float fCurrentScale = m_MainGameInstance.m_PaperMarble.transform.lossyScale.x;
			
			// The size is linear in scale; e.g. a marble at 1.5 times its start scale gives 4.5 *
			// 1.5 = 6.75.
			m_Projector.orthographicSize = 4.5f * (fCurrentScale / m_fPaperStartScale);
		}
		
		// draw a ray using the marble's position going down
		RaycastHit hit;
		if (Physics.Raycast(m_ObjectToFollow.transform.position, -Vector3.up, out hit, 256.0f)) 
		{
			// after moving on an elevator, for example
			// or if jumping with the paper marble
			if(m_bIsPaper == true) 
			{	
				// paper
				if(m_MainGameInstance.m_bPaperOnGround == true || 
					(m_MainGameInstance.m_bPaperOnGround == false && 
					Mathf.Abs(m_MainGameInstance.m_PaperMarble.rigidbody.velocity.y) > 1.0f ||
					m_MainGameInstance.m_bPaperBeingBlownHorizontal == true) ||
					m_bInitiallySet == false)
				{
					// Reached when grounded, when moving vertically faster than 1 unit per second,
					// when blown sideways, or on the first hit; otherwise, e.g. near the top of a
					// slow hop, the shadow keeps its last height.
					m_bInitiallySet = true;
					
					vImPos.y = hit.point.y;
					vImPos.y += 3.42350f * 0.5f;
				}
			}
			// after moving on an elevator, for example
			else if(m_bIsRubber == true) 
			{
				// rubber
				if(m_MainGameInstance.m_bRubberOnGround == true || 
					(m_MainGameInstance.m_bRubberOnGround == false && 
					Mathf.Abs(m_MainGameInstance.m_RubberMarble.rigidbody.velocity.y) > 1.0f) ||
					m_bInitiallySet == false)
				{
					m_bInitiallySet = true;
					
					vImPos.y = hit.point.y;
					vImPos.y += 3.42350f * 0.5f;
				}
			}
			// after moving on an elevator, for example
			else if(m_bIsMetal == true) 
			{
				// metal
				if(m_MainGameInstance.m_bMetalOnGround == true || 
					(m_MainGameInstance.m_bMetalOnGround == false && 
					Mathf.Abs(m_MainGameInstance.m_MetalMarble.rigidbody.velocity.y) > 1.0f) ||
					m_bInitiallySet == false)
				{
					m_bInitiallySet = true;
					
					vImPos.y = hit.point.y;
					vImPos.y += 1.71175f;
				}
			}
			
			// align the shadow with the impact
			transform.rotation = hit.transform.rotation;
			// The projector casts along its forward axis, so pointing it against the hit normal
			// lays the shadow flat on slopes.
			transform.forward = -hit.normal;
		}
		else
		{
			// check if we are falling
			if(m_bIsPaper == true) 
			{
				// paper
				if(Mathf.Abs(m_MainGameInstance.m_PaperMarble.rigidbody.velocity.y) > 10.0f)
					vImPos.y = 10000.0f;
			}
			else if(m_bIsRubber == true) 
			{
				// rubber
				if(Mathf.Abs(m_MainGameInstance.m_RubberMarble.rigidbody.velocity.y) > 10.0f)
					vImPos.y = 10000.0f;
			}
			else if(m_bIsMetal == true) 
			{
				// metal
				if(Mathf.Abs(m_MainGameInstance.m_MetalMarble.rigidbody.velocity.y) > 10.0f)
					vImPos.y = 10000.0f;
			}
		}
		
		// With no ground below and a vertical speed above 10, the y of 10000 set above puts the
		// shadow far overhead; otherwise it keeps its last height.
		transform.position = vImPos;
	}
}
