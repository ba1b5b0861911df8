/*
 * Abstract receiver for click, selection and drag notifications. Buttons and
 * FrameworkUtilitiesManager find it on the object tagged InputHandler.
 */
using UnityEngine;

public abstract class ButtonClickProcessor : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		print("start of click processor");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public abstract void DragEnd(GameObject _obj);
	public abstract void ButtonClicked(GameObject button, string buttonName = "");
	public abstract void ButtonSelected(GameObject _obj);
	public abstract void DragStarted(GameObject _obj);
}
