using UnityEngine;

public class AnimateShield : MonoBehaviour {
	public float scrollSpeed = 0.5f;
	float scrollspeed2 = 0.1f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	  // Offset grows with Time.time without wrapping.
	  float offset = Time.time * scrollSpeed;
		
		renderer.material.SetTextureOffset( "_MainTex", new Vector2(0, offset ) );
	}
}
