/*
 * Holds inspector-set data as public fields: a camera rotation in degrees, plus a restart position
 * and an at-checkpoint flag per marble.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {

    public Vector3 m_fDegreesToRotateCam;
    public Vector3 m_PaperPosOnRestart;
    public Vector3 m_RubberPosOnRestart;
    public Vector3 m_MetalPosOnRestart;
    public bool m_bPaperAtCheckpoint;
    public bool m_bRubberAtCheckpoint;
    public bool m_bMetalAtCheckpoint;
	// Use this for initialization
	void Start () 
    {
	
	}

}
