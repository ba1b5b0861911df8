/*
 * Scrolls mat's main texture offset by speed per second along X, or along Y when X is off.
 */
using UnityEngine;

public class UVAnimation : MonoBehaviour {

	public Material mat;
	public float speed = 0.1f;
	public bool animateinX;
	public bool animateinY;
	private float offsetX , offsetY;
	// Use this for initialization
	void Start () {
		offsetX = 1f;
		offsetY = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		// X takes priority, so when both flags are set only X moves.
		if(animateinX)
			offsetX +=  Time.deltaTime*speed;
		else if(animateinY)
			offsetY +=  Time.deltaTime*speed;
		
		// Each offset wraps from 100 back to 1. At speed 0.1 that takes about 990 seconds.
		if(offsetX >= 100)
			offsetX = 1;
		if(offsetY >= 100)
		    offsetY = 1;
			
		mat.SetTextureOffset ("_MainTex", new Vector2(offsetX, offsetY));
				
	}
}
