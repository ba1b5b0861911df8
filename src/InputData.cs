using UnityEngine;

/// <summary>
/// One touch: where it started, where it was at the previous move and where it is now, in screen
/// points.
/// </summary>
public class InputData : ScriptableObject
{
	public Vector3 startPos;
	public Vector3 endPos;
	public Vector3 prevPos;
	
	/// <summary>
	/// World-space move along axis (0 x, 1 y, 2 z) from prevPos to endPos, at world depth z.
	/// </summary>
	public float GetDiffWorldPoint(float z, int axis)
	{
		return (ToWorld(endPos, z) - ToWorld(prevPos, z))[axis];
	}
	
	/// <summary>
	/// World-space move along axis from endPos back to startPos, at world depth z: the scroll lists
	/// ease by minus this, so their swing goes on the way the drag went.
	/// </summary>
	public float GetDistanceCoveredWorld(float z, int axis)
	{
		return (ToWorld(startPos, z) - ToWorld(endPos, z))[axis];
	}
	
	Vector3 ToWorld(Vector3 screenPoint, float z)
	{
		Camera cam = Camera.main;
		return cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, z - cam.transform.position.z));
	}
}
