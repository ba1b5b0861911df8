/*
 * Spins its object about its local X axis at 300 degrees per second.
 */
using UnityEngine;

public class ParticleRotation : MonoBehaviour
{
	private void Start()
	{
	}
	
	private void Update()
	{
		base.transform.Rotate(Vector3.right, Time.deltaTime * 300f, Space.Self);
	}
}
