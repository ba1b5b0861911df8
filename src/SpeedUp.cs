/*
 * Speed boost pickup: touching it as the player, or as a player on the Shield layer, replaces any
 * SpeedUp on that object with a new one and hides the pickup. On the player, Init raises
 * CARMAXSPED to 60 and speed to 55, shows the speed effect and plays sounds. Update runs DoPowerUp
 * every frame, which lowers CARMAXSPED to 40 and hides the effect in the final second.
 */
using UnityEngine;

public class SpeedUp : PowerUp {

	Camera cam;
    float delaytime;
	// Use this for initialization
	PlayerMotor _player;
	public string displayName = "Speed Up";
	
	public void Start(){
		_player = GameController.m_playerRef;
		isActive = false;
	}
	public override void Init(){
		isPassive = true;
		if(GetComponent<PlayerMotor>()){
			passiveLifetime = 10f;
			_player = GameController.m_playerRef;
			// Each nitro upgrade level adds two seconds, e.g. level 2 gives 14; dieAt matches the
			// scheduled destruction.
			passiveLifetime += _player.m_NitroUpgrade*2;
			Destroy(this,passiveLifetime);
			dieAt = Time.time + passiveLifetime;
			_player.isTimerRunning = false;
			
			GameManager.m_SoundManager.StopAudioSourceMusic(_player.policeSiren);
			
			_player.CARMAXSPED = 60;
			_player.speed = 55;
			//add fx
			_player.speedfx.SetActiveRecursively(true);
			
			_player.gameObject.AddComponent<PlaySoundAndDestroy> ().Initialize (Resources.Load ("sfx/PowerUp_Boost") as AudioClip);
			// Integer Random.Range excludes its upper bound, so 0 and 1 are equally likely and
			// each voice line plays half the time.
			if(Random.Range(0,2) == 1)
				GameController.m_soundHandler.PlayVoice("VoiceOver/CC/CC_3");
			else
				GameController.m_soundHandler.PlayVoice("VoiceOver/R/R_1");
			_player.m_powerUps++;
			// A mission flag is only set while it reads 0, so later pickups leave it unchanged.
			if(_player.m_powerUps >= 2){
				if(GameManager.m_missionManager.Get2powerups() == 0) {
					GameManager.m_missionManager.Set2powerups(1);
				}
			}
			if(_player.m_powerUps >= 5){
				if(GameManager.m_missionManager.GetPickup5powerups() == 0) {
					GameManager.m_missionManager.SetPickup5powerups(1);
				}
			}
		}
	}
	void Update () {
		if(_player == null){return;}
		if(isPassive){
			DoPowerUp();
		} else if(isActive && Input.GetButtonDown("Jump")) {
			DoPowerUp();
		}
	}
	void OnTriggerEnter (Collider other) {
		GameObject go = other.gameObject;
		
		if (go.tag == "Player" || go.layer == LayerMask.NameToLayer("Shield")){
			if(go.GetComponent<SpeedUp>()){
				Destroy(go.GetComponent<SpeedUp>());
			}
			PowerUp bSpeed;
			bSpeed = go.AddComponent<SpeedUp>();
			bSpeed.icon = icon;
			bSpeed.Init();
			
			gameObject.SetActiveRecursively(false);
		}
	}
	void OnBecameInvisible() {
		if(GameController.m_playerRef.cam_state != CAMState.SLOWMOTION) 
			gameObject.SetActiveRecursively(false);
	}
	void DoPowerUp() {
		float timeleft = (dieAt-Time.time);
		if(timeleft < 1.0f) {
			//decrease speed?
			_player.CARMAXSPED = 40;
			_player.speedfx.SetActiveRecursively(false);
			
		}
	}
}
