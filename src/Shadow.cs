/*
 * Keeps a shadow object active and, each frame, copies its parent's rotation and sits at a fixed
 * offset from the parent.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
	#region Members

	public GameObject parent;
	Quaternion quaternion;
	Vector3 worldDirection;

	#endregion

	#region Methods

	void Start()
	{
		gameObject.SetActiveRecursively(true);
	}

	void OnEnable()
	{
		gameObject.SetActiveRecursively(true);
	}

	void Update()
	{
		if (parent != null)
		{
			transform.rotation = parent.transform.rotation;
			// The offset is added in world space, so it does not turn with the parent.
			transform.position = new Vector3(-0.02f, 0.2f, -0.5f) + parent.transform.position;
		}
	}

	#endregion
}
