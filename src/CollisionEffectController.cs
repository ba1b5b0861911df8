/*
 * Reacts to the player car's physics contacts and trigger overlaps: wall scrapes, busts,
 * car-to-car hits, spike strips, breakable obstacles, leaves and coin pickups. Each handler first
 * drops objects whose layer is in m_layer, then branches on the other object's layer or tag,
 * calling into PlayerMotor, the sound managers and the mission and achievement managers. Counters
 * for spikes, boxes, barricades and aggressive-car hits feed mission flags. The OnEnter flag,
 * reopened by ChangeOnEnter after a delay, limits damage effects to one per window. Rigidbody
 * rotation is frozen during contact and freed on exit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using P31RestKit;

public class CollisionEffectController : MonoBehaviour {

    /// <summary>
    /// Matched by tag in OnCollisionEnter; only the first matching entry with a prefab acts,
    /// because acting clears OnEnter for the rest of the loop.
    /// </summary>
    public List<Damage> damageObjList;

    /// <summary>
    /// Any layer listed here is skipped by every collision and trigger handler in this class.
    /// </summary>
    public LayerMask m_layer;

	public GameObject m_leavesfx;
    public GameObject m_leavesSidefx;
	public GameObject m_hurdleStonefx;
	public GameObject m_hurdleSmokefx;
    public GameObject flashfx ;
	
	private SoundHandler m_soundHandler;
    private PlayerMotor m_player;

    /// <summary>
    /// Time.time of the latest wall contact; OnCollisionStay busts the car once a scrape has lasted
    /// more than 2 seconds from it.
    /// </summary>
    float delayTime;

    int m_barricades = 0;
    int m_spikes;
    int m_boxes;
    int m_aggressiveCarHit = 0;

    /// <summary>
    /// Gate for damage effects: a damage hit or a spike closes it, and ChangeOnEnter reopens it
    /// after 2.5 or 0.5 seconds.
    /// </summary>
    bool OnEnter = true;
    public AudioClip m_CoinClip;

    void Start()
    {
        m_soundHandler = GameController.m_soundHandler;
        m_player = gameObject.GetComponent<PlayerMotor>();
        m_CoinClip = Resources.Load("sfx/Coin_Collect") as AudioClip;

    }

    void OnCollisionExit(Collision collision)
    {
        if (m_player.gameSate == GameState.GAMEOVER)
        {
            return;
        }

        // Skips objects whose layer bit is set in the mask; for layer 8 the test is 256 & m_layer.
        if(((1 << collision.collider.gameObject.layer) & m_layer) != 0){
            return;
        }

        // Leaving a wall clears the scrape timer, turns off both side sparks and stops the scrape
        // sound.
        if (collision.collider.gameObject.tag == "wall")
        {
            delayTime = 0;
            m_player.m_LeftSidefx.SetActiveRecursively(false);
            m_player.m_RightSidefx.SetActiveRecursively(false);
            GameManager.m_SoundManager.StopAudioSourceSFX(m_player.WallScrap);
           
        }
        if (m_player.WallScrap.isPlaying)
        {
            m_player.WallScrap.Stop();
        }
        
        // Lets the rigidbody rotate again once contact ends; enter and stay freeze rotation.
        transform.rigidbody.constraints = RigidbodyConstraints.None;
    }

    void OnCollisionStay(Collision collision)
    {
        // Stay contacts do nothing during game over, revive or pause.
        if (m_player.gameSate == GameState.GAMEOVER
            || m_player.gameSate == GameState.REVIVE
            || m_player.gameSate == GameState.PAUSE)
        {
            return;
            
        }
		
		if(((1 << collision.collider.gameObject.layer) & m_layer) != 0){
			return;
		}
        
        if (collision.collider.gameObject.layer == LayerMask.NameToLayer("wall"))
        {
            // A scrape lasting over 2 seconds busts the car; bustedtheCar stops it from happening
            // again.
            if ((Time.time - delayTime > 2) &&
                (m_player.bustedtheCar == false))
            {

                m_player.cam_state = CAMState.BUST;
                m_player.CreateBust();
                m_player.bustedtheCar = true;



            }

            // Each stay call takes 0.5 off speed while speed is above 10, so 12 falls to 10 after
            // four calls and then holds.
            if (m_player.speed > 10)
            {

                m_player.speed -= .5f;

            }
        }
        transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
    }

    void OnCollisionEnter (Collision collision)
    {
        if (m_player.gameSate == GameState.GAMEOVER
            || m_player.gameSate == GameState.REVIVE
            || m_player.gameSate == GameState.PAUSE)
        {
            return;

        }
        GameObject col = collision.collider.gameObject;
        // The first contact point is where any damage prefab is spawned.
        Vector3 effectPoint = collision.contacts[0].point;
		
		if(((1 << col.layer) & m_layer) != 0){
			return;
		}

        if (col.layer == LayerMask.NameToLayer("wall"))
        {
            delayTime = Time.time;

            GameManager.m_SoundManager.PlayAudioSourceSFX(m_player.WallScrap, true);

            // The wall's position in the car's local space; a negative x puts it on the left, so
            // the left sparks turn on.
            Vector3 dir = transform.InverseTransformPoint(collision.transform.position);
            if (dir.x < 0.0f)
                m_player.m_LeftSidefx.SetActiveRecursively(true);
            else
                m_player.m_RightSidefx.SetActiveRecursively(true);            

            // Hitting a wall while more than 1 unit high busts the car at once.
            if (m_player.mytransform.position.y > 1f)
            {
                m_player.CreateBust();
                m_player.bustedtheCar = true;
            }
        }

        // Touching an object on the PlayerTrigger layer busts the car, but only during PLAY.
        if (col.layer == LayerMask.NameToLayer("PlayerTrigger") && GameController.m_playerRef.gameSate == GameState.PLAY)
        {
            m_player.cam_state = CAMState.BUST;
            m_player.CreateBust();
        }

        transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;

        foreach (Damage damage in damageObjList)
        {
            // Needs a tag match, an open gate and a prefab; the gate then closes so later entries
            // and later hits within the delay spawn nothing.
            if (col.tag == damage.tag && OnEnter && damage.damageObjectPreafab != null)
            {
                OnEnter = false;
                GameObject go = (GameObject)Instantiate(damage.damageObjectPreafab, effectPoint, Quaternion.identity);

                if (col.tag == "aiCar")
                {
                    //**SFX call for car-car collision
                    if (damage.damageClipPath != null)
                    {
                        m_soundHandler.Play(damage.damageClipPath);
                    }

                    // If the player is not animating, the AI car is handed to physics and the
                    // player stops and counts a hit; otherwise the AI car stops and gets mass 10
                    // while the player keeps its speed.
                    if (m_player.is_animation == false)
                    {
                        col.rigidbody.constraints = RigidbodyConstraints.None;
                        col.rigidbody.isKinematic = false;
                        m_player.speed = 0;
                        m_player.carAnim.Play("Hit");
                        m_player.HitCount();
                    }
                    else
                    {
                        col.GetComponent<AICar>().speed = 0;
                        m_player.carAnim.Play("Hit");
                        col.rigidbody.isKinematic = false;
                        col.rigidbody.mass = 10;
                    }

					//Aggressive car hit achievement
					if(col.GetComponent<AICar>().m_difficulty == Difficulty.high){
						m_aggressiveCarHit++;
						// The second hit by a high-difficulty AI car counted by this component
						// sets the mission, once.
						if( m_aggressiveCarHit >= 2 && GameManager.m_missionManager.GetHitByAggressiveCar2() == 0)
						{
							GameManager.m_missionManager.SetHitByAggressiveCar2(1);
						}
					}

                }
                // Any matching tag reopens the gate after 2.5 seconds.
                StartCoroutine(ChangeOnEnter(2.5f));
            }
        }
    }

    /// <summary>
    /// Waits val seconds, then reopens the damage gate.
    /// </summary>
    IEnumerator ChangeOnEnter(float val)
    {
        yield return new WaitForSeconds(val);
        OnEnter = true;
    }

    void OnTriggerEnter(Collider a_collider)
    {

		GameObject col = a_collider.gameObject;
		if(((1 << col.layer) & m_layer) != 0){
			return;
		}
		
        if (col.tag == "dollar")
        {
			Vector3 effectPoint = col.transform.position;

            // The coin's parent carries the Dollar script, which hides the coin and spawns the HUD
            // icon.
            col.transform.parent.GetComponent<Dollar>().OnCollect();

            col.AddComponent<PlaySoundAndDestroy>().Initialize(m_CoinClip);

            GameObject go = (GameObject)Instantiate(flashfx, effectPoint, Quaternion.identity);

            m_player.coins_collected++;

            // The else-if chain posts at most one achievement per coin: at 150 coins with Hoarder
            // still unset, Hoarder is posted and Money waits for the next coin; LikeMoney uses the
            // overall total instead.
            if (m_player.coins_collected >= 50 && AchievementSaveManager.GetHoarder() == 0)
            {
                GameManager.m_achievementManager.PostAchievement(AchievementName.Hoarder);
                AchievementSaveManager.SetHoarder(1);
            }
            else if (m_player.coins_collected >= 150 && AchievementSaveManager.GetMoney() == 0)
            {
                GameManager.m_achievementManager.PostAchievement(AchievementName.Money);
                AchievementSaveManager.SetMoney(1);
            }
            else if (m_player.m_overallCoins >= 1000 && AchievementSaveManager.GetLikeMoney() == 0)
            {
                GameManager.m_achievementManager.PostAchievement(AchievementName.LikeMoney);
                AchievementSaveManager.SetLikeMoney(1);
            }

            if (m_player.coins_collected >= 50 && GameManager.m_missionManager.GetCollect50coins() == 0)
            {
                GameManager.m_missionManager.SetCollect50coins(1);
            }

            if (m_player.m_overallCoins >= 1000 && GameManager.m_missionManager.GetCollect1000CoinsOverall() == 0)
            {
                GameManager.m_missionManager.SetCollect1000CoinsOverall(1);
            }

        }
		else if (col.tag == "spike")
		{
            // A spike closes the damage gate for only 0.5 seconds, so a car hit right after a
            // strip spawns no damage effect.
            OnEnter = false;


			m_spikes++;
			// Missions at 2 and 10 spikes are each set only once, guarded by their stored flags.
			if( m_spikes >= 2 && GameManager.m_missionManager.GetRunover2spike() == 0)
			{
				GameManager.m_missionManager.SetRunover2spike(1);
			}
			
			if( m_spikes >= 10 && GameManager.m_missionManager.Get10spikestrips() == 0)
			{
				GameManager.m_missionManager.Set10spikestrips(1);
			}
			
			m_player.carAnim.Play("Hit");

            m_soundHandler.Play("sfx/CarCollision");
            GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_9");
            
			m_player.carAnim.CrossBlend("SpikeHit_01");
			
			m_player.HitCount();
			
			StartCoroutine(ChangeOnEnter(0.5f));
		}
        else if (col.tag == "bustTrigger")
        {
            if(GameController.m_playerRef.gameSate == GameState.PLAY)
            {
                m_player.cam_state = CAMState.BUST;
                m_player.CreateBust();
            }
        }
        else if (col.tag == "Boxes")
        {
            m_boxes++;
            // Boxes and barricades share the 100-obstacle mission.
            int totalObstacles = m_boxes + m_barricades;
			if(m_boxes >= 50 && GameManager.m_missionManager.GetRam50boxes() == 0)
			{
				GameManager.m_missionManager.SetRam50boxes(1);
			}
			
			if(totalObstacles >= 100 && GameManager.m_missionManager.GetBreak100obstacles() == 0)
			{
				GameManager.m_missionManager.SetBreak100obstacles(1);
			}
			
			Vector3 effectPoint = col.transform.position;
			// Effects spawn 1 unit above the obstacle and 2 units toward negative z.
			effectPoint += new Vector3(0, 1, -2);

            Instantiate(m_hurdleStonefx, effectPoint, Quaternion.identity);
			Instantiate(m_hurdleSmokefx, effectPoint, Quaternion.identity);
			
            // The box's first child holds its break animation.
            col.transform.GetChild(0).animation.Play();
            
            m_soundHandler.Play("sfx/Collision_Boxes");
        }
        else if (col.tag == "wood")
        {
            m_soundHandler.Play("sfx/Collision_Barricade");
            m_barricades++;
            int totalObstacles = m_boxes + m_barricades;
			if(m_barricades >= 10 && GameManager.m_missionManager.GetBreak10barricades() == 0)
			{
				GameManager.m_missionManager.SetBreak10barricades(1);
			}
			
			if(m_barricades >= 20 && GameManager.m_missionManager.GetBreak20barricades() == 0)
			{
				GameManager.m_missionManager.SetBreak20barricades(1);
			}
			
			if(totalObstacles >= 100 && GameManager.m_missionManager.GetBreak100obstacles() == 0)
			{
				GameManager.m_missionManager.SetBreak100obstacles(1);
			}
			
			Vector3 effectPoint = col.transform.position;
			effectPoint += new Vector3(0, 1, -2);
			
			Instantiate(m_hurdleStonefx, effectPoint, Quaternion.identity);
			Instantiate(m_hurdleSmokefx, effectPoint, Quaternion.identity);
			col.transform.GetComponentInChildren<Animation>().Play();

            // Range on ints excludes the upper bound and returns 0 to 4, so the voice line plays
            // on about one barricade in five.
            if (UnityEngine.Random.Range(0, 5) == 4)
            {
                GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_19");
            }
        }

        else if (col.tag == "concrete")
        {

            Vector3 effectPoint = col.transform.position;
            effectPoint += new Vector3(0, 1, -2);

            Instantiate(m_hurdleStonefx, effectPoint, Quaternion.identity);
            Instantiate(m_hurdleSmokefx, effectPoint, Quaternion.identity);
            col.transform.GetComponentInChildren<Animation>().Play();

            m_soundHandler.Play("sfx/CarCollision");
        }
		else if (col.layer == LayerMask.NameToLayer ("leaf"))
        {
            m_leavesfx.SetActiveRecursively(true);
            m_leavesSidefx.SetActiveRecursively(true);
        }
    }

    void OnTriggerExit(Collider a_collider)
    {
		GameObject col = a_collider.gameObject;
		
		if(((1 << col.layer) & m_layer) != 0){
			return;
		}
		
        if (col.layer == LayerMask.NameToLayer ("leaf"))
        {
            m_leavesfx.SetActiveRecursively(false);
            m_leavesSidefx.SetActiveRecursively(false);
        }
    }
}

/// <summary>
/// Inspector entry pairing a collider tag with an effect prefab and a sound path; the sound plays
/// only for "aiCar" hits.
/// </summary>
[Serializable]
public class Damage
{
    public GameObject damageObjectPreafab;
    public string tag = string.Empty;
    public string damageClipPath;
}
