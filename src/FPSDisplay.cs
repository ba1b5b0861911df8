using UnityEngine;

/// <summary>
/// Averages timeScale divided by deltaTime over each updateInterval. Frames of 0.02 s at timeScale
/// 1 give 50 each, shown as "50.00 FPS".
/// </summary>
public class FPSDisplay : MonoBehaviour
{
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	public float updateInterval = 0.5f;
    
    void  Start()
    {		
        // Turns itself off when there is no GUIText to write to.
        if( !guiText ) 
		{
			print ("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;  
	}

	
	void  Update()
    {
        timeleft -= GameController.deltaTime;
        accum += Time.timeScale / GameController.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0d ) 
		{
            // display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			guiText.text = format;
            guiText.material.color = Color.magenta;

            timeleft = updateInterval;
			accum = 0.0f;
            frames = 0;   
	}
}
}
