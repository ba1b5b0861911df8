/*
 * Shows one of six status materials, clamping fileStatus to 1..6 every frame and using
 * statusMaterials[fileStatus-1].
 */
using UnityEngine;

public class DownloadStatus : MonoBehaviour 
{
	public Material[] statusMaterials;
	public Renderer statusRenderer;
	
	public int fileStatus = 0;

	
	void Update () 
	{
		fileStatus = Mathf.Clamp(fileStatus,1,6);
		
		statusRenderer.material = statusMaterials[fileStatus-1];
	}
	
	
}
