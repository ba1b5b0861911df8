/*
 * On disable it compares onDelete with the game object's active state.
 */
using UnityEngine;

public class PlayClipOnDisable : MonoBehaviour {
	
	public AudioClip soundToPlay;
	public bool onDelete;
	
	void OnDisable()
	{
		if(onDelete)
		{
			if(gameObject.active)
			{
			}
		
		}else{
			
			if(!gameObject.active)
			{
			}
				
		}
		
		
	}
}
