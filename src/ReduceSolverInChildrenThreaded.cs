/*
 * Sets solverIterationCount on every child rigidbody through a coroutine, logs the count, then
 * removes itself.
 */
using UnityEngine;
using System.Collections;

public class ReduceSolverInChildrenThreaded : MonoBehaviour 
{

	public int m_newSolverIterations = 1;
	
	void Awake ()
	{
		StartCoroutine(SetSolverIterations());
	}
	
	IEnumerator SetSolverIterations()
	{
		//reduce solver iterations
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();
		int numBodies = rigidbodies.Length;
		Debug.Log("Num rigidbodies : " + numBodies);
		for(int i=0; i < numBodies; i++)
		{
			rigidbodies[i].solverIterationCount = m_newSolverIterations;
		}
		
		// The body before the first yield runs at once inside StartCoroutine, so the bodies change
		// during Awake.
		Destroy(this);
		yield return 1;
	}
}
