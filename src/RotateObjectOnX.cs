/*
 * Rocks the object about its local x axis at fMoveSpeed degrees per second, pausing fPauseTime
 * real seconds at each end. Entering the open arc between fLowPoint and fHighPoint, as the 0 to
 * 360 euler value reads it, stops the motion, snaps the angle back to the limit just crossed, and
 * reverses.
 */
using UnityEngine;

public class RotateObjectOnX : MonoBehaviour {
	
	// represents the distance that the sphere moves in one direction
	public float fHighPoint = 0.0f;
	public float fLowPoint = 0.0f;
	public float fPauseTime = 0.0f;
	private float fPauseTimer = 0.0f;
	
	public bool initialDirClockwise = true;
	public bool bActive = true;
	
	public float fMoveSpeed = 5.0f;
	
	// either -1 or 1
	private int fRotateDirection = 1;
	
	// Use this for initialization
	void Start () 
	{
		if(initialDirClockwise == false)
			fRotateDirection = -1;
		else
			fRotateDirection = 1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// if disabled, don't process
		if (bActive == false)
			return;
		
		if(MainGame.GetInstance().m_bIsPaused == true)
			return;
		
		// always adhere to a timeScale of 1
		if (fRotateDirection == 1) 
		{
			// prevent it from falling off its path
			if(transform.eulerAngles.x < fHighPoint && transform.eulerAngles.x > fLowPoint)
			{
				// E.g. with low 20, high 340, turning positive: at x 20.3 the rotation halts while
				// this timer runs, then x snaps to 20 with y and z zeroed, and the direction flips
				// back through 0 towards 340.
				fPauseTimer += Time.deltaTime / Time.timeScale;
				if (fPauseTimer >= fPauseTime) 
				{
					fPauseTimer = 0.0f;
					
					// reset
					transform.eulerAngles = new Vector3(fLowPoint, 0.0f, 0.0f);
					
					// direction changed
					fRotateDirection *= -1;
				}
			}
		} 
		else
		{
			if(transform.eulerAngles.x < fHighPoint && transform.eulerAngles.x > fLowPoint)
			{
				fPauseTimer += Time.deltaTime / Time.timeScale;
				if (fPauseTimer >= fPauseTime) 
				{
					fPauseTimer = 0.0f;
					
					// reset
					transform.eulerAngles = new Vector3(fHighPoint, 0.0f, 0.0f);
					
					// direction changed
					fRotateDirection *= -1;
				}
			}
		}
		// move object back and forth
		if(fPauseTimer == 0.0f)
			transform.Rotate(Time.deltaTime * fMoveSpeed * fRotateDirection, 0, 0);
	}
}
