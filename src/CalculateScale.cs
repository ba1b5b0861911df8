/*
 * At start, stretches each target object to fill the camera's view by dividing the visible world
 * width and height, measured at -depthZ, by the reference size actualScaleX by actualScaleY.
 */
using UnityEngine;

public class CalculateScale : MonoBehaviour {
	
	public GameObject[] targetObjects;
	
	private float scale_X;
	private float scale_Y;
	
	public float actualScaleX = 637f;
	public float actualScaleY = 398.2f;
	public float depthZ = 100;
	
	// Use this for initialization
	void Start () 
	{
		
		Vector3 Min = gameObject.camera.ScreenToWorldPoint(new Vector3(0, Screen.height / 2f, -depthZ));
		Vector3 Max = gameObject.camera.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height, -depthZ));
		Vector3 Temp = gameObject.camera.ScreenToWorldPoint(new Vector3(Screen.width / 2f, Screen.height / 2f, -depthZ));
		
		// Doubling the edge-to-center distance gives the full visible width w, and 1 /
		// (actualScaleX / w) equals w / actualScaleX, so a view 637 units wide yields scale 1.
		scale_X = Mathf.Abs(Min.x - Temp.x) * 2;
		scale_X = 1 / (actualScaleX / scale_X);
		
		scale_Y = Mathf.Abs(Max.y - Temp.y) * 2;
		scale_Y = 1 / (actualScaleY / scale_Y);
		
		for (int i = 0; i < targetObjects.Length; i++)
		{
			targetObjects[i].transform.localScale = new Vector3(scale_X, scale_Y, 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
