/*
 * Shows or hides a drop-down. OnToggle(true) activates this object and all its children and plays
 * dropDownObj's animation. OnToggle(false), or enabling the object while untoggled, deactivates
 * only the first child and its descendants.
 */
using UnityEngine;

public class DropDown : MonoBehaviour 
{
	public GameObject dropDownObj;
	bool toggle;
	
	void Start () {
	
	}
		
	void Update () 
	{	
	}
	
	void OnEnable()
	{
		if(!toggle)
		{
			transform.gameObject.transform.GetChild(0).gameObject.SetActiveRecursively(false);
		}		
	}
	
	public void OnToggle(bool toggle) 
	{
		this.toggle = toggle;
		// "toggle" is a boolean that will come as parameter
    	if(toggle) 
		{
			Debug.Log("Ontoggle entred");
			gameObject.SetActiveRecursively(true);
			dropDownObj.animation.Play();
  		}
    	else 
		{
			transform.gameObject.transform.GetChild(0).gameObject.SetActiveRecursively(false);
		}
	}
	
	
}
