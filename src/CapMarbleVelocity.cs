/*
 * Clamps the attached marble's rigidbody velocity every frame, using the input, camera, water and
 * boost state held by the MainGame singleton. Start snapshots the inspector caps as baselines for
 * the water penalties. Update turns a single held arrow into a direction from the follow camera,
 * widens the small X and Z parts of that direction, and scales the X and Z caps by their
 * magnitudes. Y gets its own cap that does not depend on direction.
 */
using UnityEngine;

public class CapMarbleVelocity : MonoBehaviour {

	/// <summary>
	/// Baselines captured in Start. The water adjustments below always start from these, so
	/// repeated frames in water never lower the caps further.
	/// </summary>
	private float m_fInitialMaxVelX;
	private float m_fInitialMaxVelY;
	private float m_fInitialMaxVelZ;

	public float m_fMaxVelocityX = 20f;
	public float m_fMaxVelocityY = 20f;
	public float m_fMaxVelocityZ = 20f;
	/// <summary>
	/// Smallest magnitude allowed for the X and Z direction parts, so the other axis keeps at least
	/// 40% of its cap when the camera points almost along one axis.
	/// </summary>
	private float speed = 0.4f;
	
	// Use this for initialization
	void Start () {
		m_fInitialMaxVelX = m_fMaxVelocityX;
		m_fInitialMaxVelY = m_fMaxVelocityY;
		m_fInitialMaxVelZ = m_fMaxVelocityZ;
	}

	// Update is called once per frame
	void Update () {

		MainGame mgInstance = MainGame.GetInstance();

		bool bPressingUp = mgInstance.m_bPressingUp;
		bool bPressingDown = mgInstance.m_bPressingDown;
		bool bPressingLeft = mgInstance.m_bPressingLeft;
		bool bPressingRight = mgInstance.m_bPressingRight;

		if ( mgInstance.m_bIsPaused ) return;

		Transform tCam = mgInstance.m_MarbleFollowCam.transform;

		Vector3 vTmpForward = Vector3.one;

		// Exactly one arrow must be held. Any combination of arrows, or none, falls to the final
		// branch, whose Vector3.one leaves the full caps on both axes.
		if ( bPressingUp == true && bPressingRight == false && bPressingLeft == false && bPressingDown == false  )
		{
			vTmpForward = tCam.forward;
			// Values in [0, speed) become speed and values in (-speed, 0] become -speed; only the
			// magnitude is used later. Example: camera forward (0.1, 0, 0.99) gives x 0.4, so with
			// a cap of 20 the X limit is 8 and the Z limit 19.8.
			if (vTmpForward.x >= 0 && vTmpForward.x < speed)
			{
				vTmpForward.x = speed;
			}
			else if (vTmpForward.x > -speed && vTmpForward.x <= 0)
			{
				vTmpForward.x = -speed;
			}
			if (vTmpForward.z >= 0 && vTmpForward.z < speed)
			{
				vTmpForward.z = speed;
			}
			else if (vTmpForward.z > -speed && vTmpForward.z <= 0)
			{
				vTmpForward.z = -speed;
			}
		}
		else if ( bPressingUp == false && bPressingRight == true && bPressingLeft == false && bPressingDown == false )
		{
			vTmpForward = tCam.right;
			if (vTmpForward.x >= 0 && vTmpForward.x < speed)
			{
				vTmpForward.x = speed;
			}
			else if (vTmpForward.x > -speed && vTmpForward.x <= 0)
			{
				vTmpForward.x = -speed;
			}
			if (vTmpForward.z >= 0 && vTmpForward.z < speed)
			{
				vTmpForward.z = speed;
			}
			else if (vTmpForward.z > -speed && vTmpForward.z <= 0)
			{
				vTmpForward.z = -speed;
			}
		}
		else if ( bPressingUp == false && bPressingRight == false && bPressingLeft == true && bPressingDown == false  ) 
		{
			vTmpForward = -tCam.right;
			if (vTmpForward.x >= 0 && vTmpForward.x < speed)
			{
				vTmpForward.x = speed;
			}
			else if (vTmpForward.x > -speed && vTmpForward.x <= 0)
			{
				vTmpForward.x = -speed;
			}
			if (vTmpForward.z >= 0 && vTmpForward.z < speed)
			{
				vTmpForward.z = speed;
			}
			else if (vTmpForward.z > -speed && vTmpForward.z <= 0)
			{
				vTmpForward.z = -speed;
			}
		}
		else if(bPressingUp == false && bPressingRight == false && bPressingLeft == false && bPressingDown == true ) 
		{
			vTmpForward = -tCam.forward;
			if (vTmpForward.x >= 0 && vTmpForward.x < speed)
			{
				vTmpForward.x = speed;
			}
			else if (vTmpForward.x > -speed && vTmpForward.x <= 0)
			{
				vTmpForward.x = -speed;
			}
			if (vTmpForward.z >= 0 && vTmpForward.z < speed)
			{
				vTmpForward.z = speed;
			}
			else if (vTmpForward.z > -speed && vTmpForward.z <= 0)
			{
				vTmpForward.z = -speed;
			}
		}
		else 
		{
			vTmpForward = Vector3.one;
		}
		
		// water MOD
		if ( mgInstance.m_bRubberInWater == true )
		{
			// Only objects with this exact name are affected. With the default caps of 20, the
			// rubber marble's X and Z limits drop to 6 while it is in water.
			if(gameObject.name == "Rubber Marble")
			{
				m_fMaxVelocityX = m_fInitialMaxVelX - 14f;
				m_fMaxVelocityZ = m_fInitialMaxVelZ - 14f;
			}
		}
		else
		{
			if(gameObject.name == "Rubber Marble")
			{
				m_fMaxVelocityX = m_fInitialMaxVelX;
				m_fMaxVelocityZ = m_fInitialMaxVelZ;
			}
		}
		// Same scheme for the metal marble with a smaller penalty: 20 becomes 10.
		if ( mgInstance.m_bMetalInWater == true )
		{
			if(gameObject.name == "Metal Marble")
			{
				m_fMaxVelocityX = m_fInitialMaxVelX - 10f;
				m_fMaxVelocityZ = m_fInitialMaxVelZ - 10f;
			}
		}
		else
		{
			if(gameObject.name == "Metal Marble")
			{
				m_fMaxVelocityX = m_fInitialMaxVelX;
				m_fMaxVelocityZ = m_fInitialMaxVelZ;
			}
		}

		// The empty branch skips the X clamp. The vertical-blowing flag is not tied to a marble
		// name, so it lifts the cap for whichever object carries this script.
		if ( ( gameObject.name == "Metal Marble" && mgInstance.m_bMetalIsBoosting == true ) 
		     || ( gameObject.name == "Paper Marble" && mgInstance.m_bPaperBeingBlownHorizontal == true )
		     || mgInstance.m_bPaperBeingBlownVertical == true )
		{
		
		}
		else if(rigidbody.velocity.x > (m_fMaxVelocityX * Mathf.Abs(vTmpForward.x)))
		{
			Vector3 tmp = rigidbody.velocity;
			tmp.x = (m_fMaxVelocityX * Mathf.Abs(vTmpForward.x));
			rigidbody.velocity = tmp;
		}
		else if(rigidbody.velocity.x < (-m_fMaxVelocityX * Mathf.Abs(vTmpForward.x)))
		{
			Vector3 tmp = rigidbody.velocity;
			tmp.x = (-m_fMaxVelocityX * Mathf.Abs(vTmpForward.x));
			rigidbody.velocity = tmp;
		}

		// Y has no exemption: boosting or blown marbles are still held within ±m_fMaxVelocityY.
		if(rigidbody.velocity.y > m_fMaxVelocityY)
		{
			Vector3 tmp = rigidbody.velocity;
			tmp.y = m_fMaxVelocityY;
			rigidbody.velocity = tmp;
		}
		else if(rigidbody.velocity.y < -m_fMaxVelocityY)
		{
			Vector3 tmp = rigidbody.velocity;
			tmp.y = -m_fMaxVelocityY;
			rigidbody.velocity = tmp;
		}
		
		if ( ( gameObject.name == "Metal Marble" && mgInstance.m_bMetalIsBoosting == true ) 
		     || ( gameObject.name == "Paper Marble" && mgInstance.m_bPaperBeingBlownHorizontal == true )
		     || mgInstance.m_bPaperBeingBlownVertical == true )
		{
		
		}
		else if(rigidbody.velocity.z > (m_fMaxVelocityZ * Mathf.Abs(vTmpForward.z)))
		{
			Vector3 tmp = rigidbody.velocity;
			tmp.z = (m_fMaxVelocityZ * Mathf.Abs(vTmpForward.z));
			rigidbody.velocity = tmp;
		}
		else if(rigidbody.velocity.z < (-m_fMaxVelocityZ * Mathf.Abs(vTmpForward.z)))
		{
			Vector3 tmp = rigidbody.velocity;
			tmp.z = (-m_fMaxVelocityZ * Mathf.Abs(vTmpForward.z));
			rigidbody.velocity = tmp;
		}
	}
}
