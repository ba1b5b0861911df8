/*
 * When a player or shield collider enters the trigger, it moves the player along a Catmull-Rom
 * path through the player and the parent's WP1 and WP2. It then resets the car. Start reads the
 * player from GameController, so that reference must be set first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TurningTrigger : MonoBehaviour
{	
	bool loop = false;
	
	public bool start_animation;
	
    Transform player_main;
	PlayerMotor player_motor;
	
	float elapsed_time;
	public int side;
	
	public bool enable_spline;
	List<Transform> waypoints = new List<Transform>();
	List<Vector3> sequence = new List<Vector3>();
	
	public bool show;
	public Color color = Color.white;
	
	 int index = 0;

    public Transform testpoint;
	
	public int m_triggerindex;
	
	public LayerMask m_layerMask;
	
	bool fillpath = false;
	
	 [HideInInspector]
    public Vector3 direction;
	
	// Use this for initialization
	void Start () 
	{
		player_motor = GameController.m_playerRef;
		player_main = player_motor.mytransform;
		string name = transform.parent.gameObject.name;
		// The parent's name must begin with a number and an underscore. For example, "3_Turn"
		// gives 3. A name with no underscore makes Substring throw.
		m_triggerindex = Convert.ToInt32(name.Substring(0, name.IndexOf("_")));
		Vector3 pos = transform.parent.position;
		waypoints.Add(transform.parent.FindChild("WP1").transform);
		waypoints.Add(transform.parent.FindChild("WP2").transform);
		// WP2 is flattened to y = 0 before the path is built.
		pos = waypoints[1].position;pos.y = 0;
		waypoints[1].position = pos;
		start_animation = false;
		
	}
	
	void GetDirection()
	{
		switch(side)
		{
		case 0:  direction = Vector3.left; 
			 break;
		case 1:  direction = Vector3.right; 
			 break;
		case 2:  direction = Vector3.forward; 
			 break;
		case 3:  direction = Vector3.back; 
			 break;
		// Any other side value leaves direction unchanged.
		default: break;		
		}
		
	}


    private void FillPath(List<Transform> new_points)
    {
        sequence = SplineCalculation.NewCatmullRom(new_points, 5, loop);

        // If no spline comes back, sequence stays null and Update's indexing will fail.
        if (sequence == null) return;

        int count = sequence.Count;

        for (int i = 0; i < count; i++)
        {
            if (i >= (count - 1))
                if (loop)
                    Debug.DrawLine(sequence[count - 1], sequence[0], color);

        }
    }
	
	// Update is called once per frame
	void Update () 
	{
		if(start_animation && player_motor.is_animation)
		{
			// The path is built once per trigger from the player's position on the first animated
			// frame. Neither Rest nor the end of the path resets fillpath.
			if(!fillpath)
			{
				fillpath = true;
				List<Transform> temp_points = new List<Transform>();
				temp_points.Add(player_main);
				for(int i=0; i< waypoints.Count; i++)
				{
					temp_points.Add(waypoints[i]);
				}
				FillPath(temp_points);
			}
			
			Vector3 new_pos = sequence[index];
			Vector3 diff = new_pos - player_main.position;
			diff.y = 0;
			float diff_magni = diff.magnitude;
			diff.Normalize();
			
			// The player moves 25 units per second toward the current point, only in the XZ plane,
			// because diff.y is zeroed.
			player_main.position += diff*25f*GameController.deltaTime;
				
			// Within 4 units it moves on to the next point. After the last one it resets the car
			// and rewinds the index.
			if( diff_magni < 4f)
			{
				index++;
				if(index >= sequence.Count)
				{
					 player_motor.ResetCar();
					start_animation = false;
					index = 0;
				}
			}
			
			
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		GameObject collided_obj = other.gameObject;
		// Objects on layers in m_layerMask are ignored.
		if(((1 << collided_obj.layer) & m_layerMask) != 0)
			return;
		
		// Only layer 10 or the Shield layer starts the turn, and only once while it is running.
		if(collided_obj.layer == 10 || other.gameObject.layer == LayerMask.NameToLayer("Shield"))
		{
			if(!start_animation)
			{
				player_motor.CheckAcceleration(side, m_triggerindex);
				start_animation = true;
			}
		}
	}
	
	/// <summary>
	/// Stops the turn and rewinds the index but keeps the path already built.
	/// </summary>
	public void Rest()
	{
		start_animation = false;
		index = 0;
	}
	
}
