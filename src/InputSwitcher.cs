using UnityEngine;

/// <summary>
/// Has no behaviour; the component does nothing at runtime.
/// </summary>
public class InputSwitcher : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
