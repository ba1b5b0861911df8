/*
 * On Awake, finds the world rectangle the main camera shows at this object's depth. It can then
 * place the object at a fraction of that rectangle and rescale it to fit.
 */
using UnityEngine;

public class PlaceAccordingToResolution : MonoBehaviour {

	public bool affectPosition;
	public bool affectScale;
	
	public float xPositionPercentage;
	public float yPositionPercentage;
	
	public float addOffsetX;
	
	public float actualXLength = 1;
	public float actualYLength = 1;

	Camera _mainCamera;

	
	void Awake () {
		_mainCamera = Camera.main;
		
		Init();
	}
	
	void Init()
	{
		Vector3 startingPoint = _mainCamera.ScreenToWorldPoint(new Vector3(0,0,transform.localPosition.z - _mainCamera.transform.position.z));
		Vector3 endingPoint = _mainCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, transform.localPosition.z - _mainCamera.transform.position.z));
		
		float worldXLength = endingPoint.x - startingPoint.x;
		float worldYLength = endingPoint.y - startingPoint.y;
		
		if(affectPosition)
		{
			// Fractions are measured from the bottom-left corner. With a view spanning x from -8
			// to 8, 0.25 gives -8 + 16*0.25 = -4.
			transform.position = new Vector3(startingPoint.x + worldXLength * xPositionPercentage, startingPoint.y + worldYLength * yPositionPercentage, endingPoint.z);
		}
			
		
		if(affectScale)
		{
			// Scale is multiplied by the visible size over actualXLength and actualYLength, so 16
			// over 8 doubles x.
			transform.localScale = new Vector3(transform.localScale.x * (worldXLength/actualXLength), transform.localScale.y * (worldYLength/actualYLength), transform.localScale.z);
		}
	}
	
	
	// Update is called once per frame
	void Update () {

	}
}
