using UnityEngine;

public class LookAt : MonoBehaviour 
{
	public LookAtType m_lookAtType;
	public Transform m_target;
	// Use this for initialization
	void Start () 
	{
		// Without a target the component removes itself; ONCE aims a single time and then removes
		// itself.
		if(m_target == null)
			Destroy(this);
		
		if(m_lookAtType == LookAtType.ONCE)
		{
			transform.LookAt(m_target);
		     Destroy(this);
		}
		
		
	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{
		transform.LookAt(m_target);
	}
}
