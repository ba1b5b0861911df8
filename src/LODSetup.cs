/*
 * Registers its GameObject with LODManager at Start, passing the inspector meshes, distance,
 * percentages and its own MeshFilter.
 */
using UnityEngine;

[AddComponentMenu("LOD/C#/LODSetup")]
public class LODSetup : MonoBehaviour {
	public Mesh[] LODMeshes;
	public float LODDistance = 100;
	public float[] LODPercentages;
	
	void Start () {
		LODManager.addLODObject(gameObject, LODDistance, LODMeshes, gameObject.GetComponent(typeof (MeshFilter)) as MeshFilter, LODPercentages);
	}
}
