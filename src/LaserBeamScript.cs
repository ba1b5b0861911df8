/*
 * Draws a pulsing beam with a LineRenderer from startPoint to a point 50 units below it, and
 * updates both ends every frame so the beam follows startPoint. It also scrolls the material's
 * _NoiseTex offset over time.
 */
using UnityEngine;
using System.Collections;

public class LaserBeamScript : MonoBehaviour 
{
	public GameObject endPoint = null;
	public GameObject startPoint = null;
	public GameObject	audioSource;
	
	void Start () 
	{
		tr = transform;
		lRenderer = gameObject.GetComponent<LineRenderer>();
		aniTime = 0.0f;
		
		levelEndCalled = false;
		// Any endPoint set in the Inspector is replaced by this new empty object.
		endPoint = new GameObject("EndPoint");
				
		// endPointOffset starts at zero, so this makes it (0, -50, 0).
		endPointOffset += new Vector3(0, -50, 0);
	}
	
	void Update () 
	{
		endPoint.transform.position = startPoint.transform.position + endPointOffset;
		
		float offsetX = renderer.material.mainTextureOffset.x;
		float offsetY = renderer.material.mainTextureOffset.y;

		offsetX += GameController.deltaTime * aniDir * scrollSpeed;
		renderer.material.SetTextureOffset("_NoiseTex", new Vector2(-Time.time * aniDir * scrollSpeed, 0f));
		
		// The width ping-pongs between 0 and 1, is raised to at least minWidth, and is then scaled
		// by maxWidth. With the defaults it runs from 0.1 to 0.5.
		float t = Mathf.PingPong(Time.time * pulseSpeed, 1.0f );
		t = Mathf.Max(minWidth, t);
		t *= maxWidth;

		lRenderer.SetWidth(t, t);
		
 		lRenderer.SetPosition(0, startPoint.transform.position);
		
		lRenderer.SetPosition(1, endPoint.transform.position);
	
		if ( Physics.Linecast( startPoint.transform.position, endPoint.transform.position, collidableLayers ) ) 
		{
		}
		
	}
		
	public float 		scrollSpeed = 0.5f;
	public float 		pulseSpeed = 1.5f;
	public float 		noiseSize = 1.0f;
	
	public float 		maxWidth = 0.5f;
	public float 		minWidth  = 0.2f;
	
	public LayerMask 	collidableLayers = -1; 
	
	private float 		aniDir = 1.0f;
	
	/// <summary>
	/// Each pass moves minWidth a fifth of the way toward a random value between 0.1 and 1. The
	/// wait works out to Random.value × 2, so anywhere from 0 to 2 seconds.
	/// </summary>
	IEnumerator ChoseNewAnimationTargetCoroutine () 
	{
    	while (true) 
		{
			// 80% of random value towards new target, so that we are never "too far away" if we chose some random value
        	minWidth = minWidth * 0.8f + Random.Range (0.1f, 1.0f) * 0.2f;
			 
			// wait a while before changing target randomly again
        	yield return new WaitForSeconds (1.0f + Random.value * 2.0f - 1.0f);
    	}
	}
	
	
	private LineRenderer	lRenderer;
	private float			aniTime;
	private int 			count;
	
	private RaycastHit 		hitInfo;
	
	private Transform 		tr;
	
	private bool 			levelEndCalled;
	
	private Vector3 		endPointOffset = new Vector3(0, 0, 0);
	
}
