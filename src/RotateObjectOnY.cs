/*
 * Turns the object about its local y axis at fMoveSpeed degrees per second and back again, resting
 * fPauseTime real seconds at each limit. The open arc from fLowPoint to fHighPoint in the 0 to 360
 * euler range acts as the barrier: reaching it halts the turn, snaps the angle to that limit and
 * reverses.
 */
using UnityEngine;

public class RotateObjectOnY : MonoBehaviour {
	
	// represents the distance that the fan moves in one direction
	public float fHighPoint = 0.0f;
	public float fLowPoint = 0.0f;
	public float fPauseTime = 0.0f;
	private float fPauseTimer = 0.0f;
	
	public bool initialDirClockwise = true;
	public bool bActive = true;
	
	public float fMoveSpeed = 5.0f;
	
	// either -1 or 1
	private int fRotateDirection = -1;
	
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
			if(transform.eulerAngles.y < fHighPoint && transform.eulerAngles.y > fLowPoint)
			{
				// E.g. with low 30, high 330, turning negative: at y 329.6 the turn halts while
				// this timer runs, then y snaps to 330 with x and z zeroed, and it turns back
				// through 0 towards 30.
				fPauseTimer += Time.deltaTime / Time.timeScale;
				if (fPauseTimer >= fPauseTime) 
				{
					fPauseTimer = 0.0f;
					
					// reset
					transform.eulerAngles = new Vector3(0.0f, fLowPoint, 0.0f);
					
					// direction changed
					fRotateDirection *= -1;
				}
			}
		}
		else
		{
			if(transform.eulerAngles.y < fHighPoint && transform.eulerAngles.y > fLowPoint)
			{
				fPauseTimer += Time.deltaTime / Time.timeScale;
				if (fPauseTimer >= fPauseTime) 
				{
					fPauseTimer = 0.0f;
					
					// reset
					transform.eulerAngles = new Vector3(0.0f, fHighPoint, 0.0f);
					
					// direction changed
					fRotateDirection *= -1;
				}
			}
		}
		// move object back and forth
		if(fPauseTimer == 0.0f)
			transform.Rotate(0, Time.deltaTime * fMoveSpeed * fRotateDirection, 0);
	}
}
