/*
 * Parents any object whose name contains "Marble" or "Crate" to this platform while it touches or
 * overlaps it, so the object rides along with the platform, and moves it back to the scene root
 * when contact ends.
 */
using System;
using UnityEngine;

public class StayOnPlatform : MonoBehaviour {
	void OnTriggerEnter (Collider other)
	{
		// IndexOf != -1 is a case-sensitive substring test, so names such as "Metal Marble" or
		// "Crate2" both match.
		if(other.name.IndexOf("Marble") != -1 || other.name.IndexOf("Crate") != -1)
			other.transform.parent = gameObject.transform;
	}
	
	void OnTriggerStay(Collider other)
	{
		if(other.name.IndexOf("Marble") != -1 || other.name.IndexOf("Crate") != -1)
			other.transform.parent = gameObject.transform;
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.name.IndexOf("Marble") != -1 || other.name.IndexOf("Crate") != -1)
			other.transform.parent = null;
	}
	
	void OnCollisionEnter (Collision other)
	{
		if(other.gameObject.name.IndexOf("Marble") != -1 || other.gameObject.name.IndexOf("Crate") != -1)
			other.transform.parent = gameObject.transform;
	}
	
	void OnCollisionStay(Collision other)
	{
		if(other.gameObject.name.IndexOf("Marble") != -1 || other.gameObject.name.IndexOf("Crate") != -1)
			other.transform.parent = gameObject.transform;
	}
	
	void OnCollisionExit(Collision other)
	{
		if(other.gameObject.name.IndexOf("Marble") != -1 || other.gameObject.name.IndexOf("Crate") != -1)
			other.transform.parent = null;
	}
}
