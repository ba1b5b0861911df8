/*
 * Resets the main camera to the origin with no rotation, then parents this object to it.
 */
using UnityEngine;

public class AttachHUDtoCam : MonoBehaviour {

	
	void Awake () {
        Camera.mainCamera.transform.rotation = Quaternion.identity;
        Camera.mainCamera.transform.position = Vector3.zero;

	    transform.parent = Camera.mainCamera.transform;
	}
	
	void Update () {
	
	}
}
