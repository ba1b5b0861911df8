/*
 * On every enable, poses the object at the first frame of its animation clip.
 */
using UnityEngine;

public class ResetAnimation : MonoBehaviour
{
	#region Methods

	void OnEnable()
	{
		gameObject.SampleAnimation(animation.clip, 0);
	}

	#endregion
}
