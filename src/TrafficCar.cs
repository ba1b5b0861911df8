/*
 * Moves a traffic car forward along its local z at speed per game deltaTime, but only after
 * Respawn has placed it, set its facing and started its engine.
 */
using UnityEngine;

public class TrafficCar : MonoBehaviour {

	bool collided;
	float elapsedTime;

	Vector3 position, direction;
	bool start_engine;
	
	Transform mytransform;
	public float speed = 5;
	// Use this for initialization
	void Start () {
		mytransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (!start_engine)
			return;
		transform.Translate(0,0,speed * GameController.deltaTime);
		
		if(elapsedTime > 3){
			collided = false;
		}
	}

	void OnCollisionEnter (Collision other) {
		if(other.gameObject.layer == 10){
			collided = true;
			Vector3 diff =  other.gameObject.transform.position- transform.position;
		}
	}

	void OnCollisionEnterWP (Collision other) {
		if(other.gameObject.layer == 10){
			collided = true;
			Vector3 diff =  other.gameObject.transform.position- transform.position;
		}
	}

	public void Respawn(Vector3 pos, Vector3 direction) {
		this.position = pos;
		this.direction = direction;
		this.start_engine = true;
		mytransform.position = position;
		// Setting forward turns the car so its local z points along direction, the axis Update
		// then drives along.
		mytransform.forward = direction;
	}
}
