/*
 * Each late frame, turns this object to point along the light: it copies a directional light's
 * rotation, and otherwise looks directly away from the light's position.
 */
using UnityEngine;

public class ShadowAlign : MonoBehaviour
{
	#region Members

	public Light lightSource;

	#endregion

	#region Methods

	void LateUpdate()
	{
		if (lightSource.type == LightType.Directional)
		{
			transform.rotation = lightSource.transform.rotation;
		}
		else
		{
			transform.LookAt(transform.position + (transform.position - lightSource.transform.position));
		}
	}

	#endregion
}
