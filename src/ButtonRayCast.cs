/*
 * Handles 3D buttons for the camera this sits on. On every mouse press or release it sphere-casts
 * from the pointer against layer 25 only. If the hit object has a TextureComponent3D, it shows
 * that object's active texture. On release it also flips toggle buttons and reports the click,
 * with the button's name, to the InputHandler's ButtonClickProcessor.
 */
using UnityEngine;

public class ButtonRayCast : MonoBehaviour {
	
	public ButtonClickProcessor			_bcProcessor;
	
	 Camera currentCamera;
	
	void Awake()
	{
		_bcProcessor = GameObject.FindGameObjectWithTag("InputHandler").GetComponent<ButtonClickProcessor>();
	}
	
	// Use this for initialization
	void Start () {
		currentCamera = GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI()
	{
		if(Event.current.type == EventType.MouseDown || Event.current.type == EventType.MouseUp)
		{	
			Ray ray = currentCamera.ScreenPointToRay(Input.mousePosition);				
			
			Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);
			
			LayerMask buttonmask = 1 << 25;
			RaycastHit hit;
			if(Physics.SphereCast(ray, 1.0f,  out hit, 1000, buttonmask))
			{
				TextureComponent3D curTex = hit.collider.gameObject.GetComponent<TextureComponent3D>();
				
				if(curTex == null)
					return;
				
				// Change the display		
				curTex.ChangeToActiveTexture();
				if(Event.current.type == EventType.MouseUp)
				{
					if(curTex.isToggle)
						curTex.ChangeToggleTexture();
					
					_bcProcessor.ButtonClicked(hit.collider.gameObject,curTex.buttonName);
				}
			}			
		}
	}
}
