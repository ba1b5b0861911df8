using UnityEngine;

public class TreeLookAt : MonoBehaviour 
{
	public Camera cameraToLookAt;
	public Vector3 Rotations;
	
	public  Transform[] trees;
	// Use this for initialization
	void Awake ()
	{
	Rotations =  new Vector3(0, 90f, 0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		AllTreeRotation();
	}
	
	void AllTreeRotation ()
	{
		for (int i = 0; i < trees.Length; i++ )
		{
			if(trees[i].renderer != null)
			{
				// cache the vector
				Vector3 v = cameraToLookAt.transform.position - trees[i].transform.position;
				// Only the height difference is kept, so each tree looks at the camera's height at
				// its own position and turns only about its own axis.
				v.x = 0f;
				v.z = 0f;
				trees[i].transform.LookAt(cameraToLookAt.transform.position - v);
				// The extra 90 degree yaw lines up the tree mesh's facing with the look direction.
				trees[i].transform.Rotate(Rotations);
			}
		}
	}
}
