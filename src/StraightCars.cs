/*
 * Once Start has run, drives the object along its own forward axis at speed units per second,
 * scaled by the game's deltaTime.
 */
using UnityEngine;

public class StraightCars : MonoBehaviour {
    public AudioSource m_TruckAudio;
    public AudioClip m_truckIdle;
    Transform player;
	private bool start = false;
    public float speed = 15, rotationSpeed = 2;

    void Start()
    {
		start = true;
    }

    void Update()
    {
		if(start){
			Vector3 dir = transform.forward;
	
			// Slerps toward a rotation facing the current forward with world up, by rotationSpeed
			// times deltaTime each frame.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * GameController.deltaTime);
			transform.Translate(0f, 0f, GameController.deltaTime * speed);
		}
    }

    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            if (contact.otherCollider.tag == "Player")
            {
			}
        }
    }

}
