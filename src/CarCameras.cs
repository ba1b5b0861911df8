using UnityEngine;

//Chase camera logic for the third-person view
public class CarCameras : MonoBehaviour {
    //Camera info
    public Transform CameraLookAtPoint;
    public Transform MainCamera;
    public float viewDistance = 10f;    //Distance from player to chase cam
    public float viewHeight = 2f;       //Height of chase cam above the look-at point
    public float viewDamping = 3f;      //Damping of view

    private int m_currentFixedCam;
    private Vector3 m_DriverViewAngles;

    bool isGameOver = false;

    public Vector3 getDriverViewAngles() {
        return m_DriverViewAngles;
    }

    // Use this for initialization
    void Start() {
    }

    void GameOver() {
        isGameOver = true;
    }

    // Update is called once per frame
    void Update() {

        // Target point viewHeight above the look-at point. The camera closes a fraction deltaTime
        // * viewDamping of the remaining gap each frame, e.g. 0.02 * 3 = 6%. Vector3.Lerp clamps
        // that fraction to 1, so a long frame snaps the camera onto the point.
        Vector3 posWParentOffset = new Vector3(CameraLookAtPoint.position.x, CameraLookAtPoint.position.y + viewHeight, CameraLookAtPoint.position.z);

        // Check if the game is over
        // If it's over, the camera stops following and only keeps looking at the car
        if (isGameOver) {
            // Position is no longer updated here, so the camera stays where it was and only turns.
            MainCamera.LookAt(posWParentOffset);
        } else {
            //Main movement of camera
            MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, posWParentOffset, GameController.deltaTime * viewDamping);
            //Camera look at
            MainCamera.LookAt(posWParentOffset);
        }

    }
}
