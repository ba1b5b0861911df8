/*
 * Draws a full-screen black overlay whose alpha is stepped in OnGUI, fading from opaque after
 * fadeIn or to opaque after fadeOut. ComicDone stops the drawing one second later.
 */
using UnityEngine;
using System.Collections;

public class ComicPanelFade : MonoBehaviour {
	public  Texture2D	fadeOutTexture;		// Here you can specify the texture to use
	
	private float		fadeSpeed;			// How quickly to fade
	private int			drawDepth	= -1000;	// Where in the order should the fader draw
		
	private float		alpha = 1.0f;		// The texture's alpha value between 0 and 1
	private int			fadeDir = -1;	

	private bool isComicDone = false;
	
	
	void Start ()
	{
		fadeIn();
	}
	
	void OnGUI ()
	{
		if(!isComicDone && fadeOutTexture != null)
		{
	    	// Alpha changes by fadeSpeed per second and is clamped. fadeIn's 0.3 clears in about
	    	// 3.3 seconds, and fadeOut's 1 covers the screen in 1 second.
	    	alpha += fadeDir * fadeSpeed * Time.deltaTime;	// Change the alpha of the texture depending on the fading direction
			alpha = Mathf.Clamp01(alpha);				// Clamp the value between 0 (transparent) and 1 (opaque)
			
			GUI.color = new Color (0, 0, 0, alpha);	// Set the alpha of the color for the drawn texture
			GUI.depth = drawDepth;									// Make sure the texture is on top of everything
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), fadeOutTexture);	// Draw the texture to fill the entire screen area
		}
	}
	
	public void ComicDone()
	{
		StartCoroutine(Wait());
	}
	
	IEnumerator Wait()
	{
  		yield return new WaitForSeconds(1);
		isComicDone = true;
	}
	
	public void fadeIn()
	{
		fadeSpeed		= 0.3f;
		alpha			= 1;
		fadeDir			= -1;
	}
			
	public void fadeOut()
	{
		fadeSpeed		= 1f;
		alpha			= 0;
		fadeDir 		= 1;
	}
}
