using System;
using System.Collections.Generic;
using UnityEngine;
using UnityHost;

/// <summary>
/// The game scene, "Occlution_test v4": the managers, the player's car, the chase camera with the
/// HUD and its panels, and the loop of zones (a corner each, with WP1, WP2, a turning trigger before
/// the corner and a wall beyond it).
/// </summary>
public static class GameScene
{
	/// <summary>
	/// The way out of each zone's corner as PlayerMotor's sides (0 -x, 1 +x, 2 +z, 3 -z): a closed
	/// staircase loop of 24 corners, every one a turn. The first road runs along +z: the car's
	/// steering starts from the way's x, so a start along x would steer off with no tilt.
	/// </summary>
	public static readonly int[] Sides = { 2, 0, 2, 0, 2, 0, 3, 0, 3, 0, 3, 0, 3, 1, 3, 1, 3, 1, 2, 1, 2, 1, 2, 1 };
	public static readonly Vector3[] Dirs = { Vector3.left, Vector3.right, Vector3.forward, Vector3.back };
	/// <summary>
	/// Road length from a corner to the next: long enough for a stretch where TrafficManager places
	/// cars (150 units ahead of the player, and not while that point is in the next corner's 50-unit
	/// sphere). The first road (and the one across the top, to close the loop) is longer still, for
	/// the intro comic and the first tutorial.
	/// </summary>
	public const float Step = 640, LongStep = 800;
	/// <summary>
	/// The turning trigger spans 60 to 20 units before the corner; the wall starts 12 beyond it.
	/// </summary>
	public const float TriggerNear = 20, TriggerFar = 60, WallGap = 12, WallDepth = 100;
	public static readonly string[] CarClips = { "NormalState", "Hit", "WallHit", "Left_01", "Right_01", "SpikeHit_01" };
	
	public static void Build()
	{
		Scenes.Obj("GameController", null, typeof(GameController));
		// Its Start (which finds the helicopter) comes before the car's, whose start in a zone past
		// 15 starts an event.
		Scenes.Obj("EvtManager", null, typeof(EvtManager));
		Camera cam = Scenes.MainCamera("Main Camera", new Vector3(0, 3, -20));
		cam.gameObject.AddComponent<ButtonRayCast>();
		Transform hud = Scenes.Obj("HUD", cam.transform).transform;
		hud.localPosition = new Vector3(0, 0, 5);
		PlayerMotor pm = BuildCar(hud);
		BuildZones();
		GameObject tm = Scenes.Obj("TrafficManager", null, typeof(TrafficManager));
		TrafficParts.Fill(tm.GetComponent<TrafficManager>(), null);
		GameObject heli = Child("Helicopter", null, true);
		heli.transform.position = new Vector3(0, 20, 0);
		GameObject laser = Scenes.Obj("Laser", heli.transform, typeof(Animation), typeof(LineRenderer));
		Clips(laser.animation, "Sniper");
		TrafficParts.Join(pm, laser);
		SoundHandler sh = Scenes.Obj("SoundHandler", null, typeof(SoundHandler)).GetComponent<SoundHandler>();
		sh.audio1 = Source("Sfx1", sh.transform);
		sh.audio2 = Source("Sfx2", sh.transform);
		sh.audio3 = Source("Sfx3", sh.transform);
		sh.audio4 = Source("Sfx4", sh.transform);
		sh.m_voiceOver = Source("VoiceOver", sh.transform);
		BuildPopups(hud);
		BuildInput(hud, pm);
	}
	
	static AudioSource Source(string name, Transform parent)
	{
		return Scenes.Obj(name, parent, typeof(AudioSource)).audio;
	}
	
	static void Clips(Animation anim, params string[] names)
	{
		foreach(string n in names)
			anim.AddClip(new AnimationClip(n, 1f), n);
		anim.clip = anim.GetClip(names[0]);
	}
	
	static TextMesh Text(string name, Transform parent, Vector3 localPosition, string text)
	{
		GameObject go = Scenes.Obj(name, parent, typeof(MeshRenderer), typeof(TextMesh));
		go.transform.localPosition = localPosition;
		TextMesh tm = go.GetComponent<TextMesh>();
		tm.text = text;
		return tm;
	}
	
	static GameObject Child(string name, Transform parent, bool active)
	{
		GameObject go = Scenes.Obj(name, parent, typeof(MeshRenderer));
		go.renderer.material = new Material("Diffuse");
		go.active = active;
		return go;
	}
	
	static GameObject Prefab(string name, string text, params Type[] components)
	{
		using(Engine.PrefabScope())
		{
			GameObject go = Scenes.Obj(name, null, components);
			if(text != null)
				Text(name + "Text", go.transform, Vector3.zero, text);
			return go;
		}
	}
	
	/// <summary>
	/// A 3D HUD button (layer 25, pressed through the camera's ButtonRayCast) with its label.
	/// </summary>
	static GameObject Button(string name, Transform parent, Vector3 localPosition, string label, string tag = "Untagged")
	{
		GameObject go = Scenes.Box(name, parent, localPosition, new Vector3(1.2f, 0.5f, 0.2f), 25);
		go.tag = tag;
		go.renderer.material = new Material("Diffuse");
		go.AddComponent<TextureComponent3D>().buttonName = name;
		go.renderer.material.mainTexture = Scenes.Texture(name);
		Text(name + "Label", go.transform, Vector3.zero, label);
		return go;
	}
	
	/// <summary>
	/// The car as SpawnSystem finds it: body first (GetChild(0)) with its clips and mesh, the sound
	/// sources under "Sound" (what SoundManager mutes on pause), the effects and the HUD parts.
	/// </summary>
	static PlayerMotor BuildCar(Transform hud)
	{
		GameObject car = Scenes.Obj("DonCar", null);
		car.tag = "Player";
		car.layer = 10;
		GameObject body = Scenes.Obj("Body", car.transform, typeof(Animation), typeof(CarAnim));
		Clips(body.animation, CarClips);
		GameObject mesh = Child("Don_Car_Msh", body.transform, true);
		Transform sound = Scenes.Obj("Sound", car.transform).transform;
		car.AddComponent<Rigidbody>();
		BoxCollider box = car.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 0.75f, 0);
		box.size = new Vector3(2, 1.5f, 4);
		PlayerMotor pm = car.AddComponent<PlayerMotor>();
		car.AddComponent<PlayerLife>();
		CollisionEffectController ce = car.AddComponent<CollisionEffectController>();
		ce.damageObjList = new List<Damage>();
		ce.m_leavesfx = Prefab("Leaves", null);
		ce.m_leavesSidefx = Prefab("LeavesSide", null);
		ce.m_hurdleStonefx = Prefab("Stones", null);
		ce.m_hurdleSmokefx = Prefab("Smoke", null);
		ce.flashfx = Prefab("Flash", null);
		pm.playerAudio = Source("Engine", sound);
		pm.policeSiren = Source("PoliceSiren", sound);
		pm.HeliAudio = Source("HeliAudio", sound);
		pm.Loosing = Source("Loosing", sound);
		pm.WallScrap = Source("WallScrap", sound);
		pm.m_donCarMesh = mesh;
		pm.shieldObj = Child("ShieldFx", car.transform, false);
		pm.speedfx = Child("SpeedFx", car.transform, false);
		pm.magnetfx = Child("MagnetFx", car.transform, false);
		pm.m_LeftSidefx = Child("LeftSparks", car.transform, false);
		pm.m_RightSidefx = Child("RightSparks", car.transform, false);
		pm.siren = Child("Siren", car.transform, false);
		pm.shadow = Child("Shadow", car.transform, true);
		pm.m_lifeObj = Child("LifeBar", hud, true);
		pm.m_lifeObj.transform.localPosition = new Vector3(-3, 2.4f, 0);
		GameObject arrow = Scenes.Obj("SwipeArrow", null, typeof(GUITexture));
		arrow.transform.position = new Vector3(0.5f, 0.6f, 0);
		pm.swipe_arrow = arrow.GetComponent<GUITexture>();
		pm.arrow_left = Scenes.Texture("arrow_left");
		pm.arrow_right = Scenes.Texture("arrow_right");
		pm.busted_explosion = Prefab("BustedExplosion", "BUSTED!");
		pm.Fire = Prefab("Fire", null);
		pm.cam_height = 2;
		pm.cam_maxheight = 3;
		pm.cam_lookdistance = 10;
		GameObject comic = Prefab("ComicCam", "Intro comic: the cops are on to you! (touch to skip)", typeof(Camera));
		GameObject comicCar = new GameObject("Don_Car_Msh");
		comicCar.transform.parent = comic.transform;
		comicCar.AddComponent<SkinnedMeshRenderer>().material = new Material("Diffuse");
		pm.comicCam = comic;
		GameObject crash = Prefab("CrashPanel", "Game over: busted!", typeof(GUITexture), typeof(ComicPanel));
		crash.GetComponent<ComicPanel>().comicPanels = new Texture[] { Scenes.Texture("Comic_Restart"), Scenes.Texture("Comic_GameOver") };
		pm.crashPanel = crash;
		Transform holder = Scenes.Obj("ReviveHolder", hud).transform;
		GameObject revive = Scenes.Obj("RevivePanel", holder);
		Text("ReviveText", revive.transform, new Vector3(0, 1, 0), "Busted! Revive for 500 coins?");
		Button("Revive", revive.transform, new Vector3(-1.8f, 0, 0), "Revive");
		Button("GiveUp", revive.transform, new Vector3(1.8f, 0, 0), "Give up");
		pm.RevivePrefab = revive;
		return pm;
	}
	
	/// <summary>
	/// The WorldTrigger object's children "1_Zone".."24_Zone" (11 the beach, 20 the forest), each
	/// at its corner with WP1 on the corner, WP2 along the way out, the turning trigger across the
	/// road before the corner and the wall beyond it.
	/// </summary>
	static void BuildZones()
	{
		GameObject world = Scenes.Obj("WorldTriggers", null);
		world.tag = "WorldTrigger";
		Vector3 corner = Vector3.zero;
		int n = Sides.Length;
		for(int i = 0; i < n; i++)
		{
			Vector3 dirIn = Dirs[Sides[(i + n - 1) % n]], dirOut = Dirs[Sides[i]];
			string name = (i + 1) + (i == 10 ? "_Beach" : i == 19 ? "_Forest" : "_Zone");
			GameObject zone = Scenes.Obj(name, world.transform);
			zone.transform.position = corner;
			Scenes.Obj("WP1", zone.transform).transform.position = corner;
			Scenes.Obj("WP2", zone.transform).transform.position = corner + dirOut * 20;
			Vector3 across = new Vector3(Mathf.Abs(dirIn.z), 0, Mathf.Abs(dirIn.x));
			Vector3 along = new Vector3(Mathf.Abs(dirIn.x), 0, Mathf.Abs(dirIn.z));
			float depth = TriggerFar - TriggerNear;
			GameObject trigger = Scenes.Box("TurningTrigger", zone.transform, Vector3.zero, across * 30 + along * depth + Vector3.up * 4, 0);
			trigger.transform.position = corner - dirIn * (TriggerNear + depth / 2) + Vector3.up * 2;
			trigger.collider.isTrigger = true;
			trigger.AddComponent<TurningTrigger>().side = Sides[i];
			GameObject wall = Scenes.Box("Wall", zone.transform, Vector3.zero, across * 40 + along * WallDepth + Vector3.up * 6, 9);
			wall.transform.position = corner + dirIn * (WallGap + WallDepth / 2) + Vector3.up * 3;
			wall.tag = "wall";
			corner += dirOut * (i == 0 || i == 12 ? LongStep : Step);
		}
	}
	
	/// <summary>
	/// Tutorial, dialog and achievement boxes (parked at y -100 until shown) and the miles and coins
	/// counters, on the HUD.
	/// </summary>
	static void BuildPopups(Transform hud)
	{
		TutorialHandler th = Scenes.Obj("TutorialHandler", hud, typeof(TutorialHandler)).GetComponent<TutorialHandler>();
		th.defaultText = Text("TapText", th.transform, new Vector3(0, -1, 0), "");
		th.dialogText = Text("TutorialText", th.transform, Vector3.zero, "");
		th.currentActor = Child("TutorialActor", th.transform, true);
		th.actor_texture = new Texture2D[] { Scenes.Texture("Actor1") };
		th.tiltTutor = Child("TiltTutor", th.transform, true);
		Clips(th.tiltTutor.AddComponent<Animation>(), "Tilt");
		th.swipeTutor = Child("SwipeTutor", th.transform, true);
		Clips(th.swipeTutor.AddComponent<Animation>(), "Swipe");
		DialogHandler dh = Scenes.Obj("DialogHandler", hud, typeof(DialogHandler)).GetComponent<DialogHandler>();
		dh.dialogText = Text("DialogText", dh.transform, Vector3.zero, "");
		dh.currentActor = Child("DialogActor", dh.transform, true);
		AchievementPopUp ap = Scenes.Obj("AchievementsPopup", hud, typeof(AchievementPopUp)).GetComponent<AchievementPopUp>();
		ap.dialogText = Text("AchievementText", ap.transform, Vector3.zero, "");
		ap.currentActor = Child("AchievementIcon", ap.transform, true);
		Text("MilesText", hud, new Vector3(-3, 2.8f, 0), "");
		Text("ScoreText", hud, new Vector3(3, 2.8f, 0), "");
	}
	
	/// <summary>
	/// The InputHandler (with FrameworkUtilitiesManager for Escape), the pause button, the pause menu
	/// with its three mission boxes and resume, and the game-over way out.
	/// </summary>
	static void BuildInput(Transform hud, PlayerMotor pm)
	{
		Button("PauseButton", hud, new Vector3(3.2f, 2.3f, 0), "||", "PauseButton");
		GameObject menu = Scenes.Obj("PauseMenu", hud, typeof(PauseMissions));
		Text("PausedText", menu.transform, new Vector3(0, 2, 0), "Paused");
		PauseMissions missions = menu.GetComponent<PauseMissions>();
		missions.missions = new GameObject[3];
		missions.missionBox = new Texture2D[3];
		for(int i = 0; i < 3; i++)
		{
			missions.missions[i] = Child("Mission" + (i + 1), menu.transform, true);
			missions.missions[i].transform.localPosition = new Vector3(0, 1.2f - i * 0.8f, 0);
			Text("MissionText", missions.missions[i].transform, Vector3.zero, "");
			missions.missionBox[i] = Scenes.Texture("MissionBox" + (i + 1));
		}
		missions.missionComplete = Scenes.Texture("MissionDone");
		Button("ResumeButton", menu.transform, new Vector3(0, -1.6f, 0), "Resume", "ResumeButton");
		GameObject wayOut = Scenes.Obj("GameOverMenu", hud);
		Button("MainMenu", wayOut.transform, new Vector3(-2.8f, -1, 0), "Main menu");
		Button("Restart", wayOut.transform, new Vector3(0, -1, 0), "Restart");
		Button("Store", wayOut.transform, new Vector3(2.8f, -1, 0), "Store");
		GameObject input = Scenes.Obj("InputHandler", null, typeof(InGameInputHandler), typeof(FrameworkUtilitiesManager));
		input.tag = "InputHandler";
		InGameInputHandler handler = input.GetComponent<InGameInputHandler>();
		handler.pauseMenu = menu;
		handler.reviveObj = wayOut;
	}
}
