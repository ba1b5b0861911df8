/*
 * Moves the main texture offset by sideintensity per second along the chosen axes, on the
 * renderer's first material.
 */
using UnityEngine;

public class Waves : MonoBehaviour {
	
	public Mesh mesh;
	public float rate = 0.03f;
	public float speed = 0.9f;
	public float upintensity = 0.005f;
	public float sideintensity = -0.5f;
	
	public bool offsetX,offsetY;
	
	private Vector3[] verts ;
	private Vector2[] uvs0;
	private Vector2[] uvs;
	private int size;
	private Vector2 uv;
	private Vector3 v, upMotion;
	
	private Vector3 orginalPos;
	
	private Texture waterMat;
	
	private float t;
	
	void Start () 
	{
		
		waterMat = renderer.material.mainTexture;
		verts = mesh.vertices;
		uvs0  = mesh.uv;
		size = verts.Length;
		uvs = new Vector2[size];
		
		orginalPos = transform.position;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		//for global wind
		t += Time.deltaTime*sideintensity;
			// t falls by 0.5 per second at the default sideintensity of -0.5. An axis whose flag
			// is off keeps offset 0.
			if(offsetX)
				uv.x = t; 
			if(offsetY)
				uv.y = t;
			
		renderer.materials[0].SetTextureOffset("_MainTex", uv);
		
		upMotion = new Vector3(0,Mathf.Sin(Time.time)*upintensity*speed,0);
		
		
	}
}
