using UnityEngine;

public class UITouchController : MonoBehaviour {

	RaycastHit hit;
	Ray ray;
	LayerMask layer;
	
	 void Awake()
	{
		// Raycast expects a bit mask, so the layer number is shifted into a single bit.
		layer = 1 << LayerMask.NameToLayer("UI");
	}

	void OnGUI()
	{
		// Press sends "OnClickDown" and release "OnClickUp" to the first collider on the UI layer
		// within 1000 units.
		if (Event.current.type == EventType.MouseDown)
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 1000, layer))
			{
				hit.collider.gameObject.SendMessage("OnClickDown", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		if (Event.current.type == EventType.MouseUp)
		{
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 1000, layer))
			{
				hit.collider.gameObject.SendMessage("OnClickUp", SendMessageOptions.DontRequireReceiver);
			}
		}
		
		
	}
}
