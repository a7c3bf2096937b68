/*
 * Keeps this object inside hand-set X and Z bounds while it overlaps certain triggers. Entering
 * any trigger caches the MainGame singleton and records the selected marble's position in
 * FirstPos. Each physics step inside a trigger then tests the other object's name against
 * substrings. For each match it snaps the X or Z coordinate back to that trigger's limit and
 * leaves Y alone.
 */
using UnityEngine;

public class DontGoThroughThings : MonoBehaviour {

    private MainGame m_MainGameInstance;
    private Vector3 FirstPos;
    void OnTriggerEnter(Collider other)
    {
        m_MainGameInstance = MainGame.GetInstance();
        
        FirstPos = m_MainGameInstance.m_SelectedMarble.transform.position;

    }

    void OnTriggerStay(Collider other)
    {
		// IndexOf is a substring test, so this block also runs for objects named Wall2, Wall3 or
		// WallStop, and their extra limits stack on top of these outer bounds.
		if(other.gameObject.name.IndexOf("Wall")!= -1)
		{
			// setting the max X and Z on the slope
	    	if(gameObject.transform.localPosition.x < 336)
			{
				gameObject.transform.position = new Vector3(336, gameObject.transform.position.y, gameObject.transform.position.z);
			}
			if(gameObject.transform.localPosition.x > 414.3726)
			{
				gameObject.transform.position = new Vector3(414.3726f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		
			if(gameObject.transform.localPosition.z < -149.3682)
			{
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -149.3682f);
			}
			if(gameObject.transform.localPosition.z > -9.148252)
			{
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -9.148252f);
			}
		}
		if(other.gameObject.name.IndexOf("Wall2")!= -1)
		{
			// X is clamped only when both thresholds are passed at once. A position with X above
			// 366.7302 but Z at or above -62.56785 is left untouched.
			if(gameObject.transform.localPosition.x > 366.7302)
			{
				if(gameObject.transform.localPosition.z < -62.56785)
				{
					gameObject.transform.position = new Vector3(366.7302f, gameObject.transform.position.y, gameObject.transform.position.z);
				}
			}
		}
		if(other.gameObject.name.IndexOf("Wall3")!= -1)
		{
			if(gameObject.transform.localPosition.z < -61.88284)
			{
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -61.88284f);
			}
		}
		if(other.gameObject.name.IndexOf("WaterTileRamp")!= -1)
		{
			if(gameObject.transform.localPosition.x > 392.4899)
			{
				gameObject.transform.position = new Vector3(392.4899f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		}
		if(other.gameObject.name.IndexOf("WaterNormalTile1")!= -1)
		{
			if(gameObject.transform.localPosition.x > 394.5792)
			{
				gameObject.transform.position = new Vector3(394.5792f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		}
		if(other.gameObject.name.IndexOf("WallStop")!= -1)
		{
			if(gameObject.transform.localPosition.z > -49.6728)
			{
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -49.6728f);
			}
		}
		// Like the Wall2 case, this is a two-condition clamp: X is raised to 376.0804 only while Z
		// is above -28.97429.
		if(other.gameObject.name.IndexOf("WaterTile1")!= -1)
		{
			if(gameObject.transform.localPosition.x < 376.0804)
			{
				if(gameObject.transform.localPosition.z > -28.97429)
				{
					gameObject.transform.position = new Vector3(376.0804f, gameObject.transform.position.y, gameObject.transform.position.z);
				}
			}
		}
		if(other.gameObject.name.IndexOf("WaterTile2")!= -1)
		{
			if(gameObject.transform.localPosition.x > 336.1798)
			{
				gameObject.transform.position = new Vector3(336.1798f, gameObject.transform.position.y, gameObject.transform.position.z);
			}
		}
		if(other.gameObject.name.IndexOf("WaterTile3")!= -1)
		{
			if(gameObject.transform.localPosition.z > -29.25133)
			{
				gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -29.25133f);
			}
		}


    }
}
