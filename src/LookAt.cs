using UnityEngine;


public class Lookat : MonoBehaviour {

	private Transform m_transform ;
	// Use this for initialization
	void Start () {
		m_transform = Camera.main.transform ;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Turns this object toward the main camera's position every frame; the camera transform is
		// read once in Start.
		transform.LookAt(m_transform.position);
	
	}
}
