/*
 * Swings the object about its local z axis at fMoveSpeed degrees per second between two limits,
 * pausing fPauseTime real seconds at each end. The open arc from fLowPoint to fHighPoint, in the 0
 * to 360 euler range, is where it stops, snaps back and reverses.
 */
using UnityEngine;

public class RotateObjectOnZ : MonoBehaviour {
	
	// represents the distance that the fan moves in one direction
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
			if(transform.eulerAngles.z < fHighPoint && transform.eulerAngles.z > fLowPoint)
			{
				// E.g. with low 10, high 350, turning positive: at z 10.4 the rotation halts while
				// this timer runs, then z snaps to 10 with x and y zeroed, and the swing heads
				// back through 0 towards 350.
				fPauseTimer += Time.deltaTime / Time.timeScale;
				if (fPauseTimer >= fPauseTime) 
				{
					fPauseTimer = 0.0f;
					
					// reset
					transform.eulerAngles = new Vector3(0.0f, 0.0f, fLowPoint);
					
					// direction changed
					fRotateDirection *= -1;
				}
			}
		}
		else
		{
			if(transform.eulerAngles.z < fHighPoint && transform.eulerAngles.z > fLowPoint)
			{
				fPauseTimer += Time.deltaTime / Time.timeScale;
				if (fPauseTimer >= fPauseTime) 
				{
					fPauseTimer = 0.0f;
					
					// reset
					transform.eulerAngles = new Vector3(0.0f, 0.0f, fHighPoint);
					
					// direction changed
					fRotateDirection *= -1;
				}
			}
		}
		// move object back and forth
		if(fPauseTimer == 0.0f)
			transform.Rotate(0, 0, Time.deltaTime * fMoveSpeed * fRotateDirection);
	}
}
