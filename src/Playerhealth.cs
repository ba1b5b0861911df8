using UnityEngine;

/// <summary>
/// Holds a player motor reference and a health value; Start does nothing.
/// </summary>
public class Playerhealth : MonoBehaviour {
	
	private PlayerMotor pm;
	private float health;
	// Use this for initialization
	void Start () {
	}
}
