using UnityEngine;

public class UVAnimation : MonoBehaviour {

	public Material mat;
	public float speed = 0.1f;
	public bool animateinX;
	public bool animateinY;
	private float scaleX , scaleY;
	// Use this for initialization
	void Start () {
		scaleX = 1f;
		scaleY = 1f;
	}
	
	// Update is called once per frame
	void Update () {
		// Only one axis scrolls; X takes priority when both flags are set.
		if(animateinX)
			scaleX +=  Time.deltaTime*speed;
		else if(animateinY)
			scaleY +=  Time.deltaTime*speed;
		
		// The offset wraps back to 1 at 100 to keep the float from growing without bound.
		if(scaleX >= 100)
			scaleX = 1;
		if(scaleY >= 100)
		    scaleY = 1;
			
		mat.SetTextureOffset ("_MainTex", new Vector2(scaleX, scaleY));
				
	}
}
