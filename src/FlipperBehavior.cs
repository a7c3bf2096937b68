/*
 * Turns a blade half a revolution at a time between a top pose and a bottom pose, driven from
 * FixedUpdate. A single progress value in [-1, 1] maps linearly to -180..180 degrees and is
 * written to each enabled Euler axis; 0 is the top and ±1 is the bottom. Flip, FlipToBottom and
 * FlipToTop only set the target and reset the first-update flag. The chosen FlipDirection then
 * decides whether progress rises or falls, and each step routine stops and rounds once progress
 * crosses the target.
 */
using UnityEngine;

public class FlipperBehavior : MonoBehaviour {

	// An enum to determine the direction of the rotation
	public enum FlipDirection { FORWARD, BACKWARD, ALTERNATING_A, ALTERNATING_B };

	// An enum to determine the flipping state
	public enum FlipStatus { FLIPPING_TO_TOP, FLIPPING_TO_BOTTOM, NOT_FLIPPING };

	public bool p_bShowDebug = false;
	
	public bool p_bFlipXAxis = true;
	public bool p_bFlipYAxis = false;
	public bool p_bFlipZAxis = false;
	public float p_fRotationMod = 1.0f;
	
	public FlipDirection p_FlipDirection = FlipDirection.FORWARD;
	public FlipStatus p_FlipStatus = FlipStatus.NOT_FLIPPING;
	
	// The axis we rotate on
	private float m_fCurrentRotation = 0.0f;
	/// <summary>
	/// Last angle written for each axis. Axes whose flag is off keep their previous value, and all
	/// three are written to transform.rotation together, replacing any rotation the object had.
	/// </summary>
	private float m_fXRotation = 0.0f;
	private float m_fYRotation = 0.0f;
	private float m_fZRotation = 0.0f;
	
	// Used to offset the first flip (since it never reaches 0 again)
	private bool m_bFirstUpdate = true;
	
	/// <summary>
	/// Flips the blade over in the current 
	/// assigned direction, always at the same rate.
	/// </summary>
	public void Flip()
	{
		// Resetting the flag lets the step routine ignore the target half on its first frames, so
		// a flip reversed midway keeps travelling instead of stopping at once.
		m_bFirstUpdate = true;
		
		// Reverses a flip in progress. When idle, a blade exactly at 0 (the top) goes to the
		// bottom, and any other value, such as ±1, goes to the top.
		switch(p_FlipStatus)
		{
			case FlipStatus.FLIPPING_TO_TOP:
				p_FlipStatus = FlipStatus.FLIPPING_TO_BOTTOM;
				break;
			
			case FlipStatus.FLIPPING_TO_BOTTOM:
				p_FlipStatus = FlipStatus.FLIPPING_TO_TOP;
				break;
				
			case FlipStatus.NOT_FLIPPING:
				if(m_fCurrentRotation == 0.0f)
				{
					p_FlipStatus = FlipStatus.FLIPPING_TO_BOTTOM;
				}
				else
				{
					p_FlipStatus = FlipStatus.FLIPPING_TO_TOP;
				}
				break;
		}
	}
	
	/// <summary>
	/// Flips to the bottom, always at the same
	/// rate this blade is setup to rotate at.
	/// </summary>
	public void FlipToBottom()
	{
		m_bFirstUpdate = true;
		p_FlipStatus = FlipStatus.FLIPPING_TO_BOTTOM;
	}
	
	/// <summary>
	/// Flips to the top, always at the same
	/// rate this blade is setup to rotate at.
	/// </summary>
	public void FlipToTop()
	{
		m_bFirstUpdate = true;
		p_FlipStatus = FlipStatus.FLIPPING_TO_TOP;
	}
	
	// Use this for initialization
	void Start () {
		// Do Nothing
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate()
	{
		UpdatePosition();
	}
	
	/// <summary>
	/// Updates the position of this blade.
	/// </summary>
	private void UpdatePosition()
	{
		if(p_FlipStatus != FlipStatus.NOT_FLIPPING)
		{
			switch(p_FlipDirection)
			{
				case FlipDirection.FORWARD:
				
					FlipForward();
						
					break;
					
				case FlipDirection.BACKWARD:
				
					FlipBackward();
					
					break;
					
				case FlipDirection.ALTERNATING_A:
				
					FlipAlternateA();

					break;
					
				case FlipDirection.ALTERNATING_B:
				
					FlipAlternateB();
					

					break;
			}

			// Example: progress 0.5 gives Lerp(-180, 180, 0.75) = 90 degrees; 1 and -1 give 180
			// and -180, the same bottom pose.
			float rotation = Mathf.Lerp(-180f, 180f, (m_fCurrentRotation + 1f) / 2f);
						
			if(p_bFlipXAxis)
			{
				m_fXRotation = rotation;
			}
			
			if(p_bFlipYAxis)
			{
				m_fYRotation = rotation;
			}
			
			if(p_bFlipZAxis)
			{
				m_fZRotation = rotation;
			}
			
			transform.rotation = Quaternion.Euler(m_fXRotation, 
			                                      m_fYRotation,
			                                      m_fZRotation);
		}
	}
	
	/// <summary>
	/// Flips the blade a bit, stopping when
	/// the rotation is completed.
	/// </summary>
	private void FlipAlternateB()
	{
		// Variant B lowers progress on the way to the top and raises it on the way to the bottom,
		// the reverse of variant A.
		if(p_FlipStatus == FlipStatus.FLIPPING_TO_TOP)
		{
			if(m_fCurrentRotation == 0.0f)
			{
				p_FlipStatus = FlipStatus.NOT_FLIPPING;
			}
			else
			{
				m_fCurrentRotation -= Time.deltaTime * p_fRotationMod;
				
				if(m_fCurrentRotation < -1f)
				{
					// Wraps values below -1 by adding 2 so progress stays in [-1, 1]. The loop
					// also covers a step larger than a full turn.
					while(m_fCurrentRotation < -1f)
					{
						m_fCurrentRotation += 2f;
					}
				}
				
				// Entering the negative half ends the flip once the flag has cleared, and rounding
				// snaps a value such as -0.01 to 0. The flag clears only while progress is
				// non-negative, so a flip that starts negative first wraps around through -1.
				if(m_fCurrentRotation < 0f)
				{
					if(!m_bFirstUpdate)
					{
						p_FlipStatus = FlipStatus.NOT_FLIPPING;
						m_fCurrentRotation = Mathf.Round(m_fCurrentRotation);
					}
				}
				else
				{		
					if(m_bFirstUpdate)
					{
						m_bFirstUpdate = false;
					}
				}
			}
		}
		else
		{
			if(m_fCurrentRotation == 1.0f || m_fCurrentRotation == -1.0f)
			{
				p_FlipStatus = FlipStatus.NOT_FLIPPING;
			}
			else
			{
				m_fCurrentRotation += Time.deltaTime * p_fRotationMod;
				
				while(m_fCurrentRotation > 1f)
				{
					m_fCurrentRotation -= 2f;
				}
				
				if(m_fCurrentRotation > 0f)
				{
					if(m_bFirstUpdate)
					{
						m_bFirstUpdate = false;
					}
				}
				else
				{
					if(!m_bFirstUpdate)
					{
						p_FlipStatus = FlipStatus.NOT_FLIPPING;
						
						m_fCurrentRotation = Mathf.Round(m_fCurrentRotation);
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// Flips the blade a bit, stopping when
	/// the rotation is completed.
	/// </summary>
	private void FlipAlternateA()
	{
		// Variant A raises progress toward the top and lowers it toward the bottom, matching
		// FlipForward on the way up and FlipBackward on the way down.
		if(p_FlipStatus == FlipStatus.FLIPPING_TO_TOP)
		{
			if(m_fCurrentRotation == 0.0f)
			{
				p_FlipStatus = FlipStatus.NOT_FLIPPING;
			}
			else
			{
				m_fCurrentRotation += Time.deltaTime * p_fRotationMod;
				
				while(m_fCurrentRotation > 1f)
				{
					m_fCurrentRotation -= 2f;
				}
				
				if(m_fCurrentRotation > 0f)
				{
					if(!m_bFirstUpdate)
					{					
						p_FlipStatus = FlipStatus.NOT_FLIPPING;
						
						m_fCurrentRotation = Mathf.Round(m_fCurrentRotation);
					}
				}
				else
				{
					if(m_bFirstUpdate)
					{
						m_bFirstUpdate = false;
					}
					
				}
			}
		}
		else
		{
			if(m_fCurrentRotation == 1.0f || m_fCurrentRotation == -1.0f)
			{
				p_FlipStatus = FlipStatus.NOT_FLIPPING;
			}
			else
			{
				m_fCurrentRotation -= Time.deltaTime * p_fRotationMod;
				
				if(m_fCurrentRotation < -1f)
				{
					while(m_fCurrentRotation < -1f)
					{
						m_fCurrentRotation += 2f;
					}
				}
				
				if(m_fCurrentRotation < 0f)
				{
					if(m_bFirstUpdate)
					{
						m_bFirstUpdate = false;
					}
				}
				else
				{
					if(!m_bFirstUpdate)
					{		
						p_FlipStatus = FlipStatus.NOT_FLIPPING;
						
						m_fCurrentRotation = Mathf.Round(m_fCurrentRotation);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Flips the blade a bit, stopping when
	/// the rotation is completed.
	/// </summary>
	private void FlipBackward()
	{
		// Both targets are reached by lowering progress, so the blade keeps turning the same way
		// on every flip.
		if(p_FlipStatus == FlipStatus.FLIPPING_TO_TOP)
		{
			if(m_fCurrentRotation == 0.0f)
			{
				p_FlipStatus = FlipStatus.NOT_FLIPPING;
			}
			else
			{
				m_fCurrentRotation -= Time.deltaTime * p_fRotationMod;
				
				if(m_fCurrentRotation < -1f)
				{
					while(m_fCurrentRotation < -1f)
					{
						m_fCurrentRotation += 2f;
					}
				}
				
				if(m_fCurrentRotation < 0f)
				{
					if(!m_bFirstUpdate)
					{				
						p_FlipStatus = FlipStatus.NOT_FLIPPING;
						
						m_fCurrentRotation = Mathf.Round(m_fCurrentRotation);
					}
				}
				else
				{
					if(m_bFirstUpdate)
					{ 
						m_bFirstUpdate = false;
					}
				}
			}
		}
		else
		{
			if(m_fCurrentRotation == 1.0f || m_fCurrentRotation == -1.0f)
			{
				p_FlipStatus = FlipStatus.NOT_FLIPPING;
			}
			else
			{
				m_fCurrentRotation -= Time.deltaTime * p_fRotationMod;
				
				if(m_fCurrentRotation < -1f)
				{
					while(m_fCurrentRotation < -1f)
					{
						m_fCurrentRotation += 2f;
					}
				}
				
				if(m_fCurrentRotation < 0f)
				{
					if(m_bFirstUpdate)
					{				
						m_bFirstUpdate = false;
					}
				}
				else
				{
					if(!m_bFirstUpdate)
					{
						p_FlipStatus = FlipStatus.NOT_FLIPPING;
						
						m_fCurrentRotation = Mathf.Round(m_fCurrentRotation);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Flips the blade a bit, stopping when
	/// the rotation is completed.
	/// </summary>
	private void FlipForward()
	{
		// Both targets are reached by raising progress, mirroring FlipBackward.
		if(p_FlipStatus == FlipStatus.FLIPPING_TO_TOP)
		{
			if(m_fCurrentRotation == 0.0f)
			{
				p_FlipStatus = FlipStatus.NOT_FLIPPING;
			}
			else
			{
				m_fCurrentRotation += Time.deltaTime * p_fRotationMod;
				
				while(m_fCurrentRotation > 1f)
				{
					m_fCurrentRotation -= 2f;
				}
				
				// The flag clears only on a non-positive value. Starting from the bottom at 1, the
				// first step wraps to about -0.98, and progress then climbs until it passes 0,
				// where it stops and rounds to 0.
				if(m_fCurrentRotation > 0f)
				{
					if(!m_bFirstUpdate)
					{				
						p_FlipStatus = FlipStatus.NOT_FLIPPING;
						
						m_fCurrentRotation = Mathf.Round(m_fCurrentRotation);
					}
				}
				else
				{
					if(m_bFirstUpdate)
					{					
						m_bFirstUpdate = false;
					}
				}
			}
		}
		else
		{				
			if(m_fCurrentRotation == 1.0f || m_fCurrentRotation == -1.0f)
			{
				p_FlipStatus = FlipStatus.NOT_FLIPPING;
			}
			else
			{
				m_fCurrentRotation += Time.deltaTime * p_fRotationMod;
				
				// Trace from rest at 0 with a step of 0.02: 0.02 clears the flag and progress
				// climbs to 1. Then 1.02 wraps to -0.98; that non-positive value, with the flag
				// cleared, stops the flip and rounds to -1, which is -180 degrees.
				while(m_fCurrentRotation > 1f)
				{
					m_fCurrentRotation -= 2f;
				}
				
				if(m_fCurrentRotation > 0f)
				{
					if(m_bFirstUpdate)
					{					
						m_bFirstUpdate = false;
					}
				}
				else
				{						
					if(!m_bFirstUpdate)
					{						
						p_FlipStatus = FlipStatus.NOT_FLIPPING;
						
						m_fCurrentRotation = Mathf.Round(m_fCurrentRotation);
					}
				}
			}
		}
	}
}
