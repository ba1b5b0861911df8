/*
 * Publishes the most recently enabled instance through a static field. At Start it caches the
 * player's PlayerMotor and collects the WorldTrigger object's children as trigger objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelHandler : MonoBehaviour {
    public static LevelHandler m_levelhandler = null;
    void OnEnable () {
        // Each enable overwrites the static reference, so with several instances the last one
        // enabled wins.
        m_levelhandler = this;
    }

    public PlayerMotor m_playermotor;
    public List<GameObject> m_triggers = new List<GameObject>();

    void Start () {
        m_playermotor = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMotor>();
        
        Transform trigger = GameObject.FindGameObjectWithTag("WorldTrigger").transform;
        int childCount = trigger.GetChildCount();
        // Only direct children are collected; grandchildren of the WorldTrigger object are not
        // added.
        for (int i = 0; i < childCount; i++) {
            m_triggers.Add(trigger.GetChild(i).gameObject);
        }
    }

    void Update () {
    }
}
