/*
 * Keeps a trigger sphere of radius 4 placed 20 units ahead of the player car on z, and recomputes
 * four lane positions around it every frame while active.
 */
using UnityEngine;

public class SpawnSystem : MonoBehaviour
{
   private PlayerMotor player_motor;
   private Vector3[] spawnPos= new Vector3[4];
   private Vector3 spwanTriggerPosition;
   private SphereCollider m_collider;
   private Rigidbody _rigidBody;
   public GameObject Triggers;
   void Awake()
   {
	   player_motor = GameObject.Find ("DonCar").GetComponent<PlayerMotor>();
	   // A kinematic rigidbody lets the trigger report events without physics moving this object.
	   _rigidBody = gameObject.AddComponent<Rigidbody>();
	   _rigidBody.isKinematic = true;
	   
       m_collider = gameObject.AddComponent<SphereCollider>();
       m_collider.radius = 4.0f;
       m_collider.isTrigger= true;
       // x and y are taken from Triggers once here; afterwards only z is updated.
       spwanTriggerPosition = Triggers.transform.position;
   }

    void OnEnable()
    {
        InitializePos();
    }

	void InitializePos()
	{
		//real z pos = player_postion + n
        spwanTriggerPosition.z = player_motor.gameObject.transform.position.z +20.0f;
        transform.position = spwanTriggerPosition;
		Vector3 SpawnPostion = transform.position;
        // Lanes sit at x offsets −6, −3, +3 and +6, e.g. a trigger at x = 0 gives −6, −3, 3 and 6,
        // all at the trigger's y and z.
        spawnPos[0] = new Vector3(SpawnPostion.x - 6.0f, spwanTriggerPosition.y, spwanTriggerPosition.z);
        spawnPos[1] = new Vector3(SpawnPostion.x - 3.0f, spwanTriggerPosition.y, spwanTriggerPosition.z);
        spawnPos[2] = new Vector3(SpawnPostion.x + 3.0f, spwanTriggerPosition.y, spwanTriggerPosition.z);
        spawnPos[3] = new Vector3(SpawnPostion.x + 6.0f, spwanTriggerPosition.y, spwanTriggerPosition.z);
	}

    void Update()
    {
        if (!gameObject.active)
            return;
        InitializePos();
    }
	
	void OnTriggerEnter (Collider a_collider)
	{
	}
	void OnTriggerExit (Collider a_collider)
	{
	}
}
