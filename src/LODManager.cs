/*
 * Keeps a static list of objects whose mesh is swapped by camera distance. Each entry is an
 * ArrayList with fixed slots: 0 object, 1 distance, 2 meshes, 3 filter, 4 current level, 5
 * percentages. LODManagerUpdate walks the entries, drops destroyed objects, picks a level, and
 * assigns a mesh only when the level changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LODManager : MonoBehaviour {
	static List<ArrayList> LODManagerObjectArray = new List<ArrayList>();
	static ArrayList LODPushArray;
	static ArrayList LODGameArray;
	static GameObject LODgameObject;
	static Mesh[] LODgameMesh;
	static float[] perLODPercentage;
	static int LODindex;
	static float LODCameraDistance;
	static float LODobjectPercentage;
	static int LODpercentageIndex;
	static MeshFilter LODmeshFilter;
	static float LODcurrent;	
	
	public static void addLODObject (GameObject newLODObject, float LODDistance, Mesh[] LODMeshes, MeshFilter LODmeshFilter, float[] LODPercentages) {
		LODPushArray = new ArrayList();
		LODPushArray.Add(newLODObject);
		LODPushArray.Add(LODDistance);
		LODPushArray.Add(LODMeshes);
		LODPushArray.Add(LODmeshFilter);
		// Evaluates to 0, stored as a boxed float so the later (float) unboxing of this slot
		// works.
		LODPushArray.Add(Mathf.Abs(Mathf.Floor(0 / (LODDistance / LODMeshes.Length))));
		LODPushArray.Add(LODPercentages);
		LODManagerObjectArray.Add(LODPushArray);
	}
	
	public static void removeLODObject (int LODArrayPosition) {
		// Later entries shift down one place.
		LODManagerObjectArray.RemoveAt(LODArrayPosition);
	}
	
	public static void LODManagerUpdate () {
		for(LODindex = 0;LODindex <= LODManagerObjectArray.Count-1; LODindex++) {			
			LODGameArray = LODManagerObjectArray[LODindex];
			LODgameObject = LODGameArray[0] as GameObject;
			// Unity treats destroyed objects as false; stepping the index back keeps the shifted
			// next entry from being skipped.
			if(LODgameObject==false) {
				removeLODObject(LODindex);
				LODindex--;
				continue;
			}
			LODgameMesh = (Mesh[])LODGameArray[2];
			LODmeshFilter = (MeshFilter)LODGameArray[3];
			perLODPercentage = (float[])LODGameArray[5];
			// Equal distance bands: distance 100 with 4 meshes gives bands of 25, so a camera at
			// 60 gives floor(60/25) = 2.
			if(perLODPercentage.Length != LODgameMesh.Length) {
				LODCameraDistance = Vector3.Distance(Camera.main.transform.position, LODgameObject.transform.position);
				LODcurrent = Mathf.Abs(Mathf.Floor(LODCameraDistance / ((float)LODGameArray[1] / LODgameMesh.Length)));				
			} else {
				LODCameraDistance = Vector3.Distance(Camera.main.transform.position, LODgameObject.transform.position);
				LODobjectPercentage = LODCameraDistance / ((float)LODGameArray[1] / 100f);
				LODcurrent = perLODPercentage.Length-1;
				// Scanning downward, the lowest index whose threshold is at least the percentage
				// wins; thresholds {25,50,75,100} and 60 give level 2.
				for(LODpercentageIndex = perLODPercentage.Length-1; LODpercentageIndex >= 0;LODpercentageIndex--) {
					if(LODobjectPercentage <= perLODPercentage[LODpercentageIndex]) {
						LODcurrent = LODpercentageIndex;
					}
				}
			}
			if((float)LODGameArray[4] != LODcurrent) {
				LODGameArray[4] = Mathf.Clamp(LODcurrent, 0, LODgameMesh.Length-1);
				// Beyond the LOD distance the last mesh is used.
				if(LODCameraDistance > (float)LODGameArray[1]) {
					LODmeshFilter.mesh = LODgameMesh[LODgameMesh.Length-1];
				} else if(LODcurrent < LODgameMesh.Length) {
					LODmeshFilter.mesh = LODgameMesh[(int)LODcurrent];				
				}
			}
		}
	}

}
