/*
 * Calls LODManager.LODManagerUpdate at most once per frame, roughly every LODFixedDelay seconds,
 * and draws an editor gizmo icon.
 */
using UnityEngine;

public class LODUpdate : MonoBehaviour {
	public float LODFixedDelay = 0.2f;
	float LODtimeCount;
	
	void Update () {
		if(Time.timeSinceLevelLoad > LODtimeCount) {
			LODManager.LODManagerUpdate();
			LODtimeCount+=LODFixedDelay;	
		}
	}
	
	void OnDrawGizmos () {
		Gizmos.DrawIcon (gameObject.transform.position, "LODManagerGizmo.tga");
	}
}
