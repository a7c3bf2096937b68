/*
 * Shakes the door sideways once m_bDoCollapse is set, then after m_fCollapseTimer real seconds
 * plays a sound and releases both halves to swing on their hinges. Start needs children named
 * "LeftSide" and "RightSide", each with a rigidbody and its hinge joints.
 */
using System;
using UnityEngine;

public class TrapDoor : MonoBehaviour {
	
	public bool m_bDoCollapse = false;
	private Transform m_LeftSide, m_RightSide;
	private ConfigurableJoint[] m_LeftHinges, m_RightHinges;
	private Vector3 m_vOriginalPos;
	public float m_fCollapseTimer = 0.8f;
	
	// Use this for initialization
	void Start () 
	{
		m_LeftSide = transform.FindChild("LeftSide");
		m_RightSide = transform.FindChild("RightSide");
		
		m_LeftHinges = m_LeftSide.GetComponents<ConfigurableJoint>();
		m_RightHinges = m_RightSide.GetComponents<ConfigurableJoint>();
		
		m_vOriginalPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(MainGame.GetInstance().m_bIsPaused == true)
			return;
		
		// do shake until pause is over
		if(m_bDoCollapse == true && m_LeftSide.rigidbody.isKinematic == true)
		{
			// Dividing by timeScale counts real seconds, so slow motion does not stretch the
			// shake; e.g. deltaTime 0.01 at timeScale 0.5 subtracts 0.02.
			m_fCollapseTimer -= Time.deltaTime / Time.timeScale;
			
			Vector3 pos = transform.position;
			// Each frame picks a fresh x within 0.25 of the start position, which gives a jitter
			// rather than a smooth sway.
			pos.x = UnityEngine.Random.Range(m_vOriginalPos.x - 0.25f, m_vOriginalPos.x + 0.25f);
			transform.position = pos;
		}
		if(m_bDoCollapse == true && m_fCollapseTimer <= 0.0f && m_LeftSide.rigidbody.isKinematic == true)
		{
			// no shake after pause
			transform.position = m_vOriginalPos;
			
			MainGame.GetInstance().m_2DSoundEffects["trapDoorOpen"].Play();
			// The timer is reset for reuse; this block will not run again because the left side is
			// no longer kinematic.
			m_fCollapseTimer = 0.8f;
			
			// make them not be kinematic anymore
			m_LeftSide.rigidbody.isKinematic = false;
			foreach(ConfigurableJoint Hinge in m_LeftHinges)
			{
				Hinge.angularXMotion = ConfigurableJointMotion.Limited;
				Hinge.angularZMotion = ConfigurableJointMotion.Limited;
			}
			m_RightSide.rigidbody.isKinematic = false;
			foreach(ConfigurableJoint Hinge in m_RightHinges)
			{
				Hinge.angularXMotion = ConfigurableJointMotion.Limited;
				Hinge.angularZMotion = ConfigurableJointMotion.Limited;
			}
			
		}
	}
}
