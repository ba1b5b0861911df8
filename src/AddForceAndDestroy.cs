/*
 * Start schedules this object's destruction after two seconds. It then gives the object and every
 * child a Rigidbody, a BoxCollider and an upward push, so the pieces scatter before they are
 * removed.
 */
using UnityEngine;

public class AddForceAndDestroy : MonoBehaviour {

	Transform [] childtrans;
	 
	// Use this for initialization
	void Start () 
	{
		Destroy(gameObject, 2f);
		Initialize();
		
	}
	
	void Initialize ()  
	{
		childtrans = gameObject.GetComponentsInChildren<Transform>();
		foreach(Transform item in childtrans)
		{
			item.gameObject.AddComponent<Rigidbody>();
			item.gameObject.AddComponent<BoxCollider>();
			item.rigidbody.AddRelativeForce(transform.up * 50, ForceMode.Force );
		}
	}

}
