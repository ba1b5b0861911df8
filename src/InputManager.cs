/*
 * Turns mouse events received in OnGUI into touch messages for objects under the pointer. A press,
 * or a drag with no recorded press, sphere-casts from the main camera, remembers the hit object
 * and sends it OnTouchDown. Drags send OnMove with the shared InputData, and a release sends
 * OnTouchUp to the pressed object and resets all gesture state.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
	/// <summary>
	/// Static, so other scripts can read it; set only when a MouseDown hits an object, and cleared
	/// on release.
	/// </summary>
	public static bool onInterface = false;
	/// <summary>
	/// Keeps a second MouseDown from restarting the gesture before MouseUp clears it.
	/// </summary>
	private bool _isTouchDown;
	/// <summary>
	/// One instance reused for every gesture, so OnMove receivers see the same object being
	/// overwritten.
	/// </summary>
	private InputData _input;
	private GameObject _touchDownObj;
	private GameObject _touchUpObj;

	// Use this for initialization
	void Start ()
	{
		// The `as` cast yields null if the created type is not InputData.
		_input = ScriptableObject.CreateInstance ("InputData") as InputData;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnGUI ()
	{
		// if got Mouse Down event
		if (Event.current.type == EventType.MouseDown && !_isTouchDown) {
			_input.startPos = Input.mousePosition;
			_input.endPos = Input.mousePosition;
			_input.prevPos = Input.mousePosition;

			// Get touch down object
			_touchDownObj = castRay ();
			if (_touchDownObj != null) {
				// Handle touch down
				handleDownObject (_touchDownObj);
				onInterface = true;
			}

			_isTouchDown = true;
		}

		// if got mouse drag
		if (Event.current.type == EventType.MouseDrag) {
			// Starts the gesture as MouseDown does, but without setting onInterface.
			if (!_isTouchDown) {
				_input.startPos = Input.mousePosition;
				_input.endPos = Input.mousePosition;
				_input.prevPos = Input.mousePosition;
				// Get touch down object
				_touchDownObj = castRay ();
				if (_touchDownObj != null) {
					// Handle touch down
					handleDownObject (_touchDownObj);
                
				}
				_isTouchDown = true;
			}

			_input.endPos = Input.mousePosition;
			// During the OnMove call prevPos still holds the last sent position, so endPos minus
			// prevPos is the step since then.
			if (_input.endPos != _input.startPos) {
				if (_touchDownObj != null) {
					handleDragObject (_touchDownObj, _input);
				}
				_input.prevPos = _input.endPos;
			}
		}

		// if got Mouse up event
		if (Event.current.type == EventType.MouseUp) {
			_touchUpObj = castRay ();
			// A click needs the release to land on the same object that was pressed.
			if (_touchDownObj != null && _touchUpObj == _touchDownObj) {
				objectClicked (_touchDownObj);
			}

			// OnTouchUp goes to the pressed object even if the pointer has left it.
			if (_touchDownObj != null) {
				// Handle touch up
				handleUpObject (_touchDownObj);
			}

            
			_isTouchDown = false;
			_touchDownObj = null;
			_touchUpObj = null;
            onInterface = false;

			_input.startPos = Vector3.zero;
			_input.prevPos = Vector3.zero;
			_input.endPos = Vector3.zero;
		}
	}

	private void handleDownObject (GameObject obj)
	{
		if (obj.active) {
			obj.SendMessage ("OnTouchDown");
		}
	}

	private void handleUpObject (GameObject obj)
	{
		if (obj.active) {
			obj.SendMessage ("OnTouchUp");
		}
	}

	private void handleDragObject (GameObject obj, InputData inputD)
	{
		if (obj.active) {
			obj.SendMessage ("OnMove", inputD);
		}
	}

	// Caste Ray method
	private GameObject castRay ()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;

		// Radius 1, range 1000, and mask 1 << 24 limits hits to layer 24; when nothing is hit,
		// hit.transform stays null.
		Physics.SphereCast(ray, 1f, out hit, 1000f, 1 << 24);
		if (hit.transform != null) {
			return hit.transform.gameObject;
		}

		return null;
	}

	private void objectClicked (GameObject obj)
	{
	}
}
