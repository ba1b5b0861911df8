/*
 * Sets solverIterationCount on every child rigidbody during Awake, then removes this component.
 */
using UnityEngine;

public class ReduceSolverInChildren : MonoBehaviour 
{

	public int m_newSolverIterations = 1;
	
	void Awake()
	{
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
		for(int i=0; i < rigidbodies.Length; i++)
		{
			rigidbodies[i].solverIterationCount = m_newSolverIterations;
		}
		
		Destroy(this);
	}	
}
