/*
 * Spinning coin pickup that is pulled toward the player while the magnet is on. Collecting it
 * hides it and spawns the HUD flight, and OnEnable shows it again so a reused coin reappears.
 */
using UnityEngine;

public class Dollar : MonoBehaviour {


    Transform myTransform;
    Quaternion q_rotation;
    public GameObject dollarHUD;
    PlayerMotor _player;

	void Start () {
        myTransform = transform;
        renderer.enabled = true;
        _player = GameController.m_playerRef;
    }

    void OnEnable()
    {
        renderer.enabled = true;
    }

    void Update()
    {
        
        // The rate is re-rolled every frame between 150 and 300 degrees per second (0.5 to 1 times
        // 300).
        myTransform.Rotate(0, GameController.deltaTime * UnityEngine.Random.Range(0.5f, 1) * 300, 0);

        if ( _player.isMagnet == true && Vector3.Distance(transform.position, _player.mytransform.position) < 20) 
        {
            transform.position = Vector3.Lerp(transform.position, GameController.m_playerRef.mytransform.position, Time.deltaTime * 5);
        }

    }


    public void OnCollect()
    {
        renderer.enabled = false;
        Instantiate(dollarHUD);
        
    }

   
}
