/*
 * Each frame it sets the bar's x scale from currentProgress and keeps the y and z scale read in
 * Awake.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour {
	
	public Vector2 scaleValues;
	
	public float currentProgress;
	
	public Transform progressBar;
	
	Vector3 currentScale;
	
	void Awake()
	{
		currentScale = progressBar.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Mathf.Lerp clamps progress to 0..1. For example, scaleValues (0.5, 2) at 0.5 gives x =
		// 1.25.
		currentScale.x = Mathf.Lerp(scaleValues.x,scaleValues.y,currentProgress);
		
		progressBar.localScale = currentScale;
		
	}
}
