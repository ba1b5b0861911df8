/*
 * Samples a Catmull-Rom spline through the positions of a list of transforms; fewer than two nodes
 * returns an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplineCalculation
{
	
	public static List<Vector3> NewCatmullRom(List<Transform> nodes, int slices, bool loop)
	{
		var result = new List<Vector3>();
		if (nodes.Count >= 2)
		{
			result.Add(GetPosition(nodes[0]));

			// Open paths have Count − 1 segments; a loop adds a closing segment from the last node
			// back to node 0.
			for (int last = nodes.Count-1, current = 0; (loop == false && current < last) || (loop && current <= last); ++current)
			{
				// At an open end the missing neighbour repeats the endpoint.
				var previous = current == 0 ? (loop ? last : current) : current - 1;
				var start = current;
				var end = (current == last) ? (loop ? 0 : current) : current + 1;
				var next = (end == last) ? (loop ? 0 : end) : end + 1;
				
				// Steps run 1 to max, so t ends at exactly 1, e.g. slices 3 gives t = 0.25, 0.5,
				// 0.75, 1.
				var max = slices + 1;
				for (var step = 1; step <= max; ++step)
				{
					result.Add(CatmullRom(
						GetPosition(nodes[previous]),
						GetPosition(nodes[start]),
						GetPosition(nodes[end]),
						GetPosition(nodes[next]),
						step,
						max
						));
				}
			}
		}
		
		return result;
	}
	

	static Vector3 CatmullRom(
		Vector3 previous,
		Vector3 start,
		Vector3 end,
		Vector3 next,
		float elapsedTime,
		float duration)
	{
		float t = elapsedTime / duration;
		float t2 = t * t;
		float t3 = t2 * t;

		// At t = 1 these weights are 0, 0, 1, 0, so each segment ends exactly on its end node.
		float P1 = -0.5f * t3 + t2 - 0.5f * t;
		float P2 = 1.5f * t3 + -2.5f * t2 + 1.0f;
		float P3 = -1.5f * t3 + 2.0f * t2 + 0.5f * t;
        float P4 = 0.5f * t3 - 0.5f * t2;
		
		return
			previous * P1 +
			start * P2 +
			end * P3 +
			next * P4;
		

	}
	
	static Vector3 GetPosition(Transform t)
	{
		return t.position;
	}
	

}
