/*
 * Returns the object to m_vRespawnLocation once it drops below the level's low point. It restores
 * the rigidbody's starting constraints and clears its velocity and rotation, then fades it back in
 * by raising the material alpha from 0 to 1 over about one real second. Crates lose all
 * constraints while no ground lies within 256 units below them, so they can tumble as they fall.
 */
using UnityEngine;

public class RespawnFallenObject : MonoBehaviour {
	
	public Vector3 m_vRespawnLocation;
	public bool m_bMakeTransparent = true;
	public bool m_bRemoveConstraints = true;
	
	private RigidbodyConstraints m_OriginalConstraints;
	
	// Use this for initialization
	void Start () 
	{
		if(rigidbody != null)
			m_OriginalConstraints = rigidbody.constraints;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// if it's a crate, remove the constraints
		if(tag == "Crate" && m_bRemoveConstraints == true)
		{
			RaycastHit hit;
			
			if (Physics.Raycast(transform.position, -Vector3.up, out hit, 256.0f)) 
			{
				// do nothing
			}
			else
			{
				// remove freeze constraints
				if(rigidbody != null)
					rigidbody.constraints = RigidbodyConstraints.None;
			}
		}
		
		if(transform.position.y < MainGame.GetInstance().m_fCurrentLevelLowPoint)
		{
			// make the model fade in
			if(m_bMakeTransparent == true)
				renderer.material.shader = Shader.Find("Toon/LightedTransparent");

			transform.position = m_vRespawnLocation;
			
			if(rigidbody != null)
			{
				rigidbody.rotation = Quaternion.identity;
				rigidbody.velocity = Vector3.zero;
				rigidbody.constraints = m_OriginalConstraints;
			}

			// get color
			Color imageColor = renderer.material.color;
			// change the alpha
			imageColor.a = 0.0f;
			// set it
			renderer.material.color = imageColor;
		}
		
		// E.g. at timeScale 0.5 with deltaTime 0.01, alpha rises by 0.02 per frame; nothing
		// changes while time is stopped at scale 0.
		if(renderer.material.color.a < 1.0f)
		{
			// get color
			Color imageColor = renderer.material.color;
			
			if(Time.timeScale != 0.0f)
				imageColor.a += (Time.deltaTime / Time.timeScale);
			
			if(imageColor.a > 1.0f)
			{
				// change shader back
				if(m_bMakeTransparent == true)
					renderer.material.shader = Shader.Find("Toon/Lighted");

				imageColor.a = 1.0f;
			}
			
			// set it
			renderer.material.color = imageColor;
		}
	}
}
