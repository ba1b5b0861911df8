/*
 * Shield pickup: when the player, or a player already on the Shield layer, touches it, any Shield
 * on that object is replaced by a fresh one, which is initialized, and the pickup is hidden. On
 * the player, Init schedules the component's destruction, moves the player to the Shield layer and
 * shows the shield object. Update then runs DoPowerUp every frame, which blinks the shield in its
 * last five seconds and turns it off in the last second.
 */
using UnityEngine;

public class Shield : PowerUp {

	Camera cam;
    float delaytime;
	// Use this for initialization

    Vector4 colorStart, colorEnd = Color.clear;
	
	float colorValue = 255f;
	float shieldtime = 2f;
	float duration = 0.1f;
	
	PlayerMotor _player;
	public string displayName = "Shield";
	
	public void Start(){
		_player = GameController.m_playerRef;
		isActive = false;
		
		 cam =Camera.mainCamera.GetComponent<Camera>();
	}
	public override void Init () {
		isPassive = true;
		// Init does nothing on an object without PlayerMotor, so only a copy added to the player's
		// object takes effect.
		if(GetComponent<PlayerMotor>()){
			passiveLifetime = 10f;
			_player = GameController.m_playerRef;
			// Each shield upgrade level adds two seconds, e.g. level 3 gives 10 + 6 = 16; dieAt
			// uses the same value, so DoPowerUp's countdown ends when the component is destroyed.
			passiveLifetime += _player.m_ShieldUpgrade*2;
			Destroy(this,passiveLifetime);
			dieAt = Time.time + passiveLifetime;
			_player.isTimerRunning = false;
			
			colorStart = _player.shieldColorStart;
			GameManager.m_SoundManager.StopAudioSourceMusic(_player.policeSiren);
			_player.gameObject.layer = LayerMask.NameToLayer("Shield");
			_player.shieldObj.renderer.material.color = colorStart;
			_player.shieldObj.SetActiveRecursively(true);
			_player.gameObject.AddComponent<PlaySoundAndDestroy> ().Initialize (Resources.Load ("sfx/PowerUp_Shield") as AudioClip);
			_player.m_powerUps++;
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
			if(go.GetComponent<Shield>()){
				Destroy(go.GetComponent<Shield>());
			}
			PowerUp newShield;
			
			newShield = go.AddComponent<Shield>();
			newShield.icon = icon;
			newShield.Init();
			gameObject.SetActiveRecursively(false);
		}
	}
	void OnBecameInvisible() {
		if(GameController.m_playerRef.cam_state != CAMState.SLOWMOTION) 
			gameObject.SetActiveRecursively(false);
	}
	void DoPowerUp() {
		float timeleft = (dieAt-Time.time);
		// With a second or less left, the player is back on the Player layer and the shield is
		// hidden before the component itself goes.
		if(timeleft <= 1.0f) {
			_player.shieldObj.renderer.material.color = colorStart;
			_player.gameObject.layer = LayerMask.NameToLayer("Player");
			_player.shieldObj.SetActiveRecursively(false);
		} else
		if(timeleft < 5f && timeleft > 1f){
			// PingPong over 0.1 s makes lerp swing 0 to 1 and back every 0.2 s, blinking between
			// the start color and clear.
			float lerp = Mathf.PingPong(Time.time, duration) / duration;
			_player.shieldObj.renderer.material.color = Color.Lerp(colorStart, colorEnd, lerp);
		}
	}
}
