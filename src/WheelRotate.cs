/*
 * Spins rear wheels about X, and steers and spins front wheels from device tilt or, in the editor,
 * the horizontal axis.
 */
using UnityEngine;

public class WheelRotate : MonoBehaviour {

	public bool isfront;
	
	// Update is called once per frame
	void Update () {
		
		// Tilt is clamped to -1..1, so steering reaches at most ±80 degrees.
		float dir = Mathf.Clamp(-Input.acceleration.y, -1, 1);
	
		if(Application.isEditor)
		{
			dir = Mathf.Clamp(Input.GetAxis("Horizontal"),-1,1);
		}
		
		if(!isfront)
			transform.Rotate(Time.deltaTime*200f,0,0);
		else 
		{
			Vector3 euler = transform.localEulerAngles;
			euler.y = dir*80f;
			transform.localEulerAngles = euler;
			
			// The first child carries the wheel's spin, so the parent can hold the steering yaw.
			transform.GetChild(0).Rotate(0,0,Time.deltaTime*200f);
			
		
		
		}
	
	}
}
