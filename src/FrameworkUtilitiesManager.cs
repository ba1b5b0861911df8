/*
 * Records the viewport positions of the latest press, release and drag in static fields that
 * buttons read. It turns Escape into a click on the object tagged ResumeButton or PauseButton,
 * depending on isPaused.
 */
using UnityEngine;

public class FrameworkUtilitiesManager : MonoBehaviour {
	public static Vector3 _touchPoint, _releasePoint;
	public static Vector3 _currentPoint;
	[HideInInspector]
	public ButtonClickProcessor _buttonCtrl;
	
	public static bool isPaused;
	
	private Camera mainCamera;
	
	void Awake()
	{
		mainCamera = Camera.mainCamera;
		if(GameObject.FindGameObjectWithTag("InputHandler") != null)
			_buttonCtrl = GameObject.FindGameObjectWithTag("InputHandler").GetComponent<ButtonClickProcessor>();
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && _buttonCtrl != null)
		{
			if(isPaused)
				_buttonCtrl.ButtonClicked(GameObject.FindGameObjectWithTag("ResumeButton"),string.Empty);
			else
				_buttonCtrl.ButtonClicked(GameObject.FindGameObjectWithTag("PauseButton"),string.Empty);
		}
	}
	
	void OnGUI()
	{		
		if(Event.current.type == EventType.MouseDown)
		{	
			// Viewport coordinates run from 0 to 1 across the screen, the same units as
			// ButtonComponent's boxes and drag threshold.
			_touchPoint = mainCamera.ScreenToViewportPoint(Input.mousePosition);			
		}
		if(Event.current.type == EventType.MouseUp)
		{
			_releasePoint = mainCamera.ScreenToViewportPoint(Input.mousePosition);
		}
		
		if(Event.current.type == EventType.MouseDrag)
		{
			_currentPoint = mainCamera.ScreenToViewportPoint(Input.mousePosition);
		}
	}
	
	void OnDisable()
	{
		// Statics outlive this component, so the paused flag is cleared when it is disabled.
		isPaused = false;
	}
}
