/*
 * Moves the object up and down by moveSpeed each physics step, between yInitPos plus higherLimit
 * and yInitPos minus lowerLimit, turning around at each limit while canMove is true. For example,
 * with higherLimit 1 and the default moveSpeed, going up takes 500 steps.
 */
using UnityEngine;

public class LaserBaseController : MonoBehaviour 
{
	public bool startInverse = false;
	public float lowerLimit = 0;
	public float higherLimit = 0;
	public float moveSpeed = 0.002f;
	
	private float up;
	private float down;
	
	public bool canMove = true;
	private float yInitPos;
	
	void Start () 
	{
		yInitPos = transform.position.y;
		
		if(startInverse)
		{
			// startInverse makes the first movement go downward.
			isMovingUp = false;
		}
		
	}
	
	void Update () 
	{
			
	}
	private bool isMovingUp = true;
	void FixedUpdate()
	{
		float yPos = transform.position.y;
		 
		float up = yInitPos + higherLimit;
		float down = yInitPos - lowerLimit;
		
		this.down = lowerLimit;
		
		if(canMove)
		{
			if(isMovingUp)
			{
				if(yPos < up)
				{
					yPos += moveSpeed;
				}
				else
				{
					// The direction only flips on the step after a limit is passed, so the object
					// can overshoot a limit by less than moveSpeed.
					isMovingUp = false;
				}
			}
			else
			{
				if(yPos > down)
				{
					yPos -= moveSpeed;
				}
				else
				{
					isMovingUp = true;
				}
			}
		}
		
		transform.position = new Vector3(transform.position.x, yPos, transform.position.z);
	}
}
