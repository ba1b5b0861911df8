/*
 * Holds a total life count that starts at 6; Start and Update do nothing.
 */
using UnityEngine;

public class PlayerLife : MonoBehaviour {
    PlayerMotor pm;
    public int m_totalLife = 6;
	void Start () {
	}
	void Update () {
	}
}
