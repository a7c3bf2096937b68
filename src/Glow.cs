/*
 * Pulses a material outline while hilite is set and restores the outline captured in Awake once it
 * is cleared. Nothing changes while MainGame reports a pause.
 */
using UnityEngine;

public class Glow : MonoBehaviour
{
    public bool hilite = false;
    public Color color = Color.green;
    public float width = 1.0f;
    public float duration = 2.0f;
	
	private float initialWdith = 1.0f;    
	private Color initialColor = Color.black;

	void Awake()
	{
		initialWdith = renderer.material.GetFloat("_Outline");
		initialColor = renderer.material.GetColor("_OutlineColor");
	}

    void Update()
    {
		if ( MainGame.GetInstance().m_bIsPaused )return;
		
        if (hilite)
        {
            renderer.material.SetFloat("_Outline", width * 0.005f);
            Color col = color * Sinusoid(duration, 0.5f, 1.0f);
            renderer.material.SetColor("_OutlineColor", col);
        }
        else if (!hilite && renderer.material.GetColor("_OutlineColor") != initialColor)
        {
            renderer.material.SetColor("_OutlineColor", initialColor);
            renderer.material.SetFloat("_Outline", initialWdith);
        }
    }
    
    /// <summary>
    /// Returns a value swinging between min and max with the given period in seconds. With 0.5 and
    /// 1.0 it is 0.75 at time 0 and peaks at 1.0 a quarter period later.
    /// </summary>
    private float Sinusoid(float period, float min, float max)
    {
        float midpoint = (min + max) / 2;
        float amplitude = (max - min) / 2;
        return amplitude * Mathf.Sin(2 * Mathf.PI * Time.time / period) + midpoint;
    }
}
