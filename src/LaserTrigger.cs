/*
 * Sniper laser zone that times how long the player stays inside and forwards enter, stay and exit
 * to the event manager. After more than 1 second inside, a lock-on sound plays once. After 2
 * seconds, each stay call reaches OnLaserTriggerStay unless the player is animating or the game is
 * not in PLAY. The helicopter sound runs while this component is enabled.
 */
using UnityEngine;
using System.Collections;

public class LaserTrigger : MonoBehaviour 
{
	int m_layer;
	GameObject m_Laser;
	EvtManager m_evtManager;

	float triggerTime;
    public AudioSource HeliAudio;

    bool isLaserSounddone;
	
	void Start () 
	{
		m_layer = LayerMask.NameToLayer("Player");
		// Mask of every layer except Player, so the handlers act only on Player-layer colliders;
		// with Player on layer 9, every bit but bit 9 is set.
		m_layer = ~(1 << m_layer);
		m_Laser = transform.parent.gameObject;
		m_evtManager = GameController.m_instance.m_evtManager;
        triggerTime = 0;
	}

    void OnEnable()
    {
        if(HeliAudio != null)
        GameManager.m_SoundManager.PlayAudioSourceMusic(HeliAudio,true);
    }

    void OnDisable()
    {
        GameManager.m_SoundManager.StopAudioSourceMusic(HeliAudio);
    }
	
	void OnTriggerEnter (Collider a_collider) 
	{
		GameObject col = a_collider.gameObject;
        // Entries made while the player is animating are ignored and do not start the timer; the
        // first stay then starts it.
        if (((1 << col.layer) & m_layer) != 0 || GameController.m_playerRef.is_animation)
        {
            return;
		}

        triggerTime = Time.time;

        // The first roll plays S_1 one time in ten; only if it misses does a second roll play S_2,
        // so S_2 comes about 9 times in a hundred.
        if (UnityEngine.Random.Range(0, 10) == 9)
        {
            GameController.m_soundHandler.PlayVoice("VoiceOver/S/S_1");
        }
        else if (UnityEngine.Random.Range(0, 10) == 5)
        {
            GameController.m_soundHandler.PlayVoice("VoiceOver/S/S_2");
        }
		m_evtManager.OnLaserTriggerEnter(a_collider);
        
	}
	
	void OnTriggerExit (Collider a_collider) 
	{
		GameObject col = a_collider.gameObject;
        
        if (((1 << col.layer) & m_layer) != 0)
        {
            return;
        }

        // Exit clears the timer and the sound flag so the next entry starts fresh.
        triggerTime = 0;
        isLaserSounddone = false;
		m_evtManager.OnLaserTriggerExit(a_collider);
		
	}
	
	void OnTriggerStay (Collider a_collider) 
	{
        if(GameController.m_playerRef.gameSate != GameState.PLAY)
        {
            return;
        }

        GameObject col = a_collider.gameObject;
        if (((1 << col.layer) & m_layer) != 0)
        {
            return;
        }
        if (triggerTime == 0)
            triggerTime = Time.time;

        // The lock-on warning starts after 1 second inside. The flag stops it until the collider
        // exits.
        if (Time.time - triggerTime > 1 && !isLaserSounddone)
        {
            GameController.m_soundHandler.Play("sfx/SniperLockDown");
            isLaserSounddone = true;

            StartCoroutine(WaitforSound());
        }
        
        // From this point OnLaserTriggerStay is called on every stay callback, not just once.
        if((Time.time - triggerTime > 2))
        {
            if (GameController.m_playerRef.is_animation)
            {
                return;
            }
            m_evtManager.OnLaserTriggerStay(a_collider);
        }
		
	}

    IEnumerator WaitforSound()
    {
        yield return new WaitForSeconds(1);

        isLaserSounddone = true;
    }
}
