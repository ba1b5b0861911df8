using UnityEngine;

/// <summary>
/// One script, two roles. Without a PlayerMotor it is the pickup in the level; on the player it is
/// the held power-up.
/// </summary>
public class Healthup : PowerUp
{
	[HideInInspector]
	public PlayerMotor playerMotor;
	public string displayName = "Health Up";
	
	void Start ()
	{
		// if the object DOES NOT have the playerMotor Component
		if( !GetComponent<PlayerMotor>() )
		{
			// Get a reference to the SphereCollider
			SphereCollider sphereCollider = GetComponent<SphereCollider> ();
			// if the there is no SphereCollider on this gameobject
			if( !sphereCollider )
			{
				// add a new SphereCollider
				sphereCollider = gameObject.AddComponent<SphereCollider> ();
			}
			// give the SphereCollider a defualt radius size
			sphereCollider.radius = 0.5f;
			// set the type of the SphereCollider to trigger for pickups
			sphereCollider.isTrigger = true;
			
			
			isActive = false;
		}
	}	
	
	
	/// <summary>
	/// Only acts on the player. Every PowerUp is deactivated, this one included, and then this one
	/// alone is reactivated.
	/// </summary>
	public override void Init ()
	{
		toolTip = displayName;
		
		// if the object HAS the playerMotor Component
		if( GetComponent<PlayerMotor>() )
		{
			// get a list of all the PowerUps on the GameObject
			PowerUp[] powerUpList = GetComponents<PowerUp> ();
			// loop through a list of all the powerups on the player
			foreach( PowerUp pu in powerUpList )
			{
				// Disable the PowerUp
				pu.isActive = false;
			}
			
			isActive = true;
		}
	}
	
	
	/// <summary>
	/// Only the copy on the player runs. Passive ones fire every frame; active ones fire when Jump
	/// is pressed.
	/// </summary>
	void Update ()
	{
		// If this gameObject does not have a player motor
		if( !GetComponent<PlayerMotor>() )
		{
			return;
		}
		
		// if the powerup is passive, performpoweruppassively
		if(isPassive == true)
		{
			DoPowerUp ();
		}
		else
		{
			// if the powerup is active and the player hits the jump key, perform the powerup
			if( isActive == true && Input.GetButtonDown ("Jump") )
			{
				DoPowerUp ();
			}
		}
	}
	
	
	// called when the powerup object that the Script is attached to collides with another Collider
	void  OnTriggerEnter(Collider other)
	{
		// Get a reference to the gameObject colliding with the Object
		
		GameObject go = other.gameObject;
		// if the gameObject is the player - pickup the powerup
		if( go.tag == "Player" )
		{
            // Replaces any Healthup already on the player instead of stacking. Destroy is deferred
            // to the end of the frame, so the new Init still sees and deactivates the old one.
            if (go.GetComponent<Healthup>())
            {
				// Destroy the PowerUp currently on the player
                Destroy (go.GetComponent<Healthup>());
            }

			// Add the Healthup to the Player
			PowerUp powerUp = go.AddComponent<Healthup> ();
			// Get the current list of powerUps on the player
			PowerUp[] powerUps = go.GetComponents<PowerUp> ();
			// Initialize the PowerUp - Deactivate all other powerups and activate this one
			powerUp.Init ();
            // Destroy the PowerUp from the Level
			Destroy (gameObject);
		}
	}
	
	
	/// <summary>
	/// Each call spends one use, and the script removes itself once uses reach 0. With uses at 3,
	/// the third call removes it.
	/// </summary>
	void  DoPowerUp()
	{
		// use up one charge; once none are left, remove this script
		uses--;
		
		if(uses > 0)
		{
			return;
		}
		
		Destroy (this);
	}
}
