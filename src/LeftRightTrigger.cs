/*
 * When this object's collider enters one tagged "border", it pushes its parent's rigidbody along
 * x: positive for "TLeft", negative for "TRight".
 */
using UnityEngine;
public class LeftRightTrigger : MonoBehaviour {
    void OnTriggerEnter(Collider a_collider) {
        if (a_collider.gameObject.tag == "border") {
            if (gameObject.collider.name == "TLeft") {
                transform.parent.rigidbody.AddForce(900000, 0, 0);
            } else if (gameObject.collider.name == "TRight") {
                transform.parent.rigidbody.AddForce(-900000, 0, 0);
            }
        }
    }
}
