using UnityEngine;

public class Rush : PowerUp {
	private PlayerMotor _player;
	// Counts rush pickups across the fresh Rush each pickup adds.
	private static int m_rush;
	public Rush() { uses = 4; }
	// Use this for initialization
	
	void Start(){
		_player = GameController.m_playerRef;
		//this powerup is always active.
		isActive = true;
	}
	public string displayName = "Rush";	
	/// <summary>
	/// Only the copy added to the player, which carries PlayerMotor, does this work. The pickup
	/// lying in the world skips it.
	/// </summary>
	public override void Init(){	//intit the powerups here.
		//ttoltip title
		toolTip = displayName;
		if(GetComponent<PlayerMotor>()) {
			_player = GameController.m_playerRef;
			PowerUp[] _Chkpowerups = GetComponents<PowerUp> ();
			isActive = true;		//set to true so it can interact

			_player.dialogHandler.ChangeDialog(2);
			_player.m_powerUps++;
			m_rush++;
			//remember the rush
			_player.m_overallRush++;
			//achievements
			if(_player.m_powerUps >= 2){
				// Each mission flag is set only while it still reads 0, so passing a threshold
				// again leaves it alone.
				if(GameManager.m_missionManager.Get2powerups() == 0) {
					GameManager.m_missionManager.Set2powerups(1);
				}
			}
			if(_player.m_powerUps >= 5){
				if(GameManager.m_missionManager.GetPickup5powerups() == 0) {
					GameManager.m_missionManager.SetPickup5powerups(1);
				}
			}
			if(m_rush >= 10){
				if(GameManager.m_missionManager.GetRush10Times() == 0) {
					GameManager.m_missionManager.SetRush10Times(1);
				}
			}
			if(_player.m_overallRush >= 25){
				if(GameManager.m_missionManager.GetRush25() == 0) {
					GameManager.m_missionManager.SetRush25(1);
				}
			}
		}
	}
	/// <summary>
	/// OnGUI runs once per GUI event; only the repaint, once a frame, spends a use.
	/// </summary>
	void OnGUI () {
		if(isPassive && Event.current.type == EventType.Repaint){
			DoPowerUp();
		}
	}
	void Update () {
		if(_player == null){return;}
	}
	void OnTriggerEnter (Collider other) {
		GameObject go = other.gameObject;
		// Only the first of these power-ups found is removed, then a fresh Rush replaces it and
		// the pickup is hidden.
		if (go.tag == "Player" || go.tag == "Shield") {
			if(go.GetComponent<Rush>()){
				Destroy(go.GetComponent<Rush>());
			}else
			if(go.GetComponent<SpeedUp>()){
				Destroy(go.GetComponent<SpeedUp>());
			}else
			if(go.GetComponent<Shield>()){
				Destroy(go.GetComponent<Shield>());
			} else
			if(go.GetComponent<Magnet>()){
				Destroy(go.GetComponent<Magnet>());
			}
			PowerUp bSpeed;
			
			bSpeed = go.AddComponent<Rush>();
			bSpeed.icon = icon;
			PowerUp[] _Chkpowerups = go.GetComponents<PowerUp> ();
			bSpeed.Init();
			gameObject.SetActiveRecursively(false);
		}
	}
	void OnBecameInvisible() {
		// Pickups leaving the view are hidden, except during slow motion.
		if(GameController.m_playerRef.cam_state != CAMState.SLOWMOTION)
			gameObject.SetActiveRecursively(false);
	}
	
	void DoPowerUp() {
		// uses drops before the check, so uses 4 gives two +25 speed boosts and the next call
		// destroys the component.
		uses--;
		
		if(uses > 1){
			_player = GameController.m_playerRef;
			_player.speed += 25;
			_player.isTimerRunning = false;
			GameManager.m_SoundManager.StopAudioSourceMusic(_player.policeSiren);
			_player.gameObject.AddComponent<PlaySoundAndDestroy> ().Initialize (Resources.Load ("sfx/PowerUp_Pick") as AudioClip);
		} else {
			Destroy(this);
		}
	}
	
}
