/*
 * One component plays two roles. As a scene pickup, touching the player or a Shield-layer object
 * adds a fresh Magnet there, calls Init and hides the pickup. On the player, Init sets a timed
 * passive lifetime and turns magnet state on. Update then calls DoPowerUp every frame, and
 * DoPowerUp turns the magnet off shortly before the component is destroyed.
 */
using UnityEngine;

public class Magnet : PowerUp {
    private Camera cam;
    private float delaytime;
    private PlayerMotor _player;

    public string displayName = "Magnet";

	// Use this for initialization
	public void Start () {
        _player = GameController.m_playerRef;
        isActive = false;
	}
    public override void Init()
    {
        isPassive = true;
        // On an object without PlayerMotor, such as a shield, Init only marks the component
        // passive and sets no timer.
        if (GetComponent<PlayerMotor>())
        {
            passiveLifetime = 10;
            _player = GameController.m_playerRef;
            // Each upgrade level adds two seconds; for example, upgrade 2 gives 10 + 4 = 14
            // seconds.
            passiveLifetime += _player.m_MagnetUpgrade * 2;
            Destroy(this, passiveLifetime);
            dieAt = Time.time + passiveLifetime;
            _player.isTimerRunning = false;
            GameManager.m_SoundManager.StopAudioSourceMusic(_player.policeSiren);
            _player.isMagnet = true;
            _player.magnetfx.SetActiveRecursively(true);
            _player.gameObject.AddComponent<PlaySoundAndDestroy>().Initialize(Resources.Load("sfx/PowerUp_Boost") as AudioClip);
        }
    }
	// Update is called once per frame
	private void Update () {
        // Scene pickups have no PlayerMotor, so their Update exits here and only the copy on the
        // player acts.
        if (!GetComponent<PlayerMotor>()) return;
        if ((isPassive)) { DoPowerUp(); return; }
        if ((isActive) && (Input.GetButtonDown("Jump")))
        {
            DoPowerUp();
        }
	}
    private void OnTriggerEnter(Collider other)
    {
        GameObject collier = other.gameObject;
        if (!((collier.tag == "Player") || collier.layer == LayerMask.NameToLayer("Shield"))) return;
        // Removing the old Magnet first means the new copy's lifetime replaces the running one
        // instead of stacking.
        if (collier.GetComponent<Magnet>())
        {
            Destroy(collier.GetComponent<Magnet>());
        }
        PowerUp pw = collier.AddComponent<Magnet>();
        pw.icon = icon;
        pw.Init();
        gameObject.SetActiveRecursively(false);
    }
    private void OnBecameInvisible()
    {
        // During slow motion, a pickup that leaves the view stays active.
        if(GameController.m_playerRef.cam_state != CAMState.SLOWMOTION)
        gameObject.SetActiveRecursively(false);
    }







    private void DoPowerUp()
    {
        // Within the final second before the scheduled Destroy, the player's magnet flag and
        // effect are cleared.
        if ((dieAt - Time.time) < 1)
        {
            _player.isMagnet = false;
            _player.magnetfx.SetActiveRecursively(false);
        }
    }
}
