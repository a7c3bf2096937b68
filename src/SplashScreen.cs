/*
 * Waits timer seconds after the scene starts, then begins loading the scene named by levelToLoad
 * in the background.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {
	public float timer = 2.0f;
	public string levelToLoad = "LM_Menu";
	// Use this for initialization
	void Start () 
	{
		StartCoroutine("DisplayScene");
	}
	
	IEnumerator DisplayScene()
	{
		yield return new WaitForSeconds(timer);
		Application.LoadLevelAsync(levelToLoad);
	}
}
