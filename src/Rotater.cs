/*
 * Spins the object in place each frame about the world X, Y and Z axes through its own position,
 * at the given degrees per second. Rotation stops while the game is paused.
 */
using UnityEngine;

public class rotater : MonoBehaviour {
    public float xSpeed = 0.4f;
    public float ySpeed = 0.4f;
    public float zSpeed = 0.4f;

    void Update () {
		if (MainGame.GetInstance().m_bIsPaused) return;
        transform.RotateAround(this.transform.position, new Vector3(1.0f, 0.0f, 0.0f), xSpeed * Time.deltaTime);
        transform.RotateAround(this.transform.position, Vector3.up, ySpeed * Time.deltaTime);
        transform.RotateAround(this.transform.position, Vector3.forward, zSpeed * Time.deltaTime);
    }
}
