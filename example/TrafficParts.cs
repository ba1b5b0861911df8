using UnityEngine;
using UnityHost;

/// <summary>
/// The game scene's traffic parts: TrafficManager's prefabs (AI cars by difficulty, the knockdown
/// car, coin series, the five power-up pickups, obstacle patterns) as an inspector would fill them,
/// and the helicopter's laser trigger. Lanes lie across the road at +6.5, +3, -3 and -6.5 from the
/// spawn point; coins and patterns come at its centre.
/// </summary>
public static class TrafficParts
{
	/// <summary>
	/// The coin triggers' layer, the built-in "Ignore Raycast": off the layers that mark a lane as
	/// taken.
	/// </summary>
	public const int CoinLayer = 2;
	
	public static void Fill(TrafficManager trafficManager, Transform sceneRoot)
	{
		using(Engine.PrefabScope())
		{
			GameObject hud = HUDIcon();
			trafficManager.m_carEasy = new GameObject[] { Car("AICar_Easy", Difficulty.low, false, false), Car("AICar_Van", Difficulty.low, false, false) };
			trafficManager.m_carMedium = new GameObject[] { Car("AICar_Medium", Difficulty.Medium, false, false), Car("AICar_Pickup", Difficulty.Medium, false, false) };
			trafficManager.m_carHard = new GameObject[] { Car("AICar_Hard", Difficulty.high, true, false), Car("AICar_Truck", Difficulty.high, true, false) };
			trafficManager.m_takedownArray = new GameObject[] { Car("KnockdownCar", Difficulty.low, false, true) };
			trafficManager.m_dollarPrefArray = new GameObject[] {
				Coins("Coins_Line", hud, 0, 0, 0, 0, 0, 0),
				Coins("Coins_Wave", hud, 0, 1.5f, 3, 3, 1.5f, 0, -1.5f, -3) };
			trafficManager.m_powerupArray = new GameObject[] {
				Pickup<Shield>("ShieldPickup"), Pickup<Magnet>("MagnetPickup"), Pickup<SpeedUp>("SpeedUpPickup"),
				Pickup<Rush>("RushPickup"), Pickup<Healthup>("HealthupPickup") };
			// Each pattern leaves a way through; driving straight down the middle breaks the boxes and
			// barricades but meets no spike or roadblock.
			trafficManager.m_PatternEasyArray = new GameObject[] {
				Pattern("Pattern_Boxes", "Boxes", 0, 0, "wood", -6.5f, 4, "wood", 6.5f, 4),
				Pattern("Pattern_Barricade", "wood", 0, 0, "Boxes", 5, 8) };
			trafficManager.m_PatternMediumArray = new GameObject[] {
				Pattern("Pattern_Spikes", "spike", -4.75f, 0, "wood", 0, 6, "concrete", 6.5f, 6),
				Pattern("Pattern_Spikes2", "spike", 4.75f, 0, "Boxes", 0, 6, "concrete", -6.5f, 6) };
			trafficManager.m_PatternDifficultArray = new GameObject[] {
				Pattern("Pattern_Roadblock", "concrete", -6.5f, 0, "spike", 4.75f, 0, "bustTrigger", -3.5f, 10, "Boxes", 0, 14),
				Pattern("Pattern_Roadblock2", "concrete", 6.5f, 0, "spike", -4.75f, 0, "bustTrigger", 3.5f, 10, "wood", 0, 14) };
		}
	}
	
	static GameObject Obj(string name, GameObject parent, float x, float y, float z, params System.Type[] components)
	{
		GameObject go = Scenes.Obj(name, parent == null ? null : parent.transform, components);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
	
	static Animation Clips(GameObject go, params string[] names)
	{
		Animation anim = go.GetComponent<Animation>();
		if(anim == null)
			anim = go.AddComponent<Animation>();
		foreach(string name in names)
			anim.AddClip(new AnimationClip(name, 0.5f), name);
		return anim;
	}
	
	/// <summary>
	/// An AI car: tagged aiCar (the knockdown car takedown, so a ram is not a hit on the player) on
	/// the AICar layer, with its hit and knockdown clips, a body whose DollarVisibility recycles the
	/// car once it leaves the view, a shadow, an arrow and the blocking targets ahead of it.
	/// </summary>
	static GameObject Car(string name, Difficulty difficulty, bool aggressive, bool knockdown)
	{
		GameObject car = Obj(name, null, 0, 0, 0, typeof(Rigidbody), typeof(BoxCollider), typeof(Animation), typeof(AICar));
		car.tag = knockdown ? "takedown" : "aiCar";
		car.layer = LayerMask.NameToLayer("AICar");
		BoxCollider box = car.GetComponent<BoxCollider>();
		box.size = new Vector3(2.4f, 1.6f, 4.8f);
		box.center = new Vector3(0, 0.8f, 0);
		Clips(car, "Drive", "LHIt", "RHIt", "ForceRightGetHit", "ForceLeftGetHit", "KnockDown_Right", "KnockDown_Left");
		AICar ai = car.GetComponent<AICar>();
		ai.m_difficulty = difficulty;
		ai.m_aggresiveMode = aggressive;
		ai.isKnockdownCar = knockdown;
		GameObject body = Obj("Body", car, 0, 0.8f, 0, typeof(MeshRenderer), typeof(DollarVisibility));
		body.transform.localScale = new Vector3(2.4f, 1.6f, 4.8f);
		ai.shadow = Obj("Shadow", body, 0, -0.45f, 0, typeof(MeshRenderer)).transform;
		ai.m_arrow = Obj("Arrow", car, 0, 3, 0, typeof(MeshRenderer));
		ai.m_arrow.SetActiveRecursively(knockdown);
		// Normal blocking moves one lane across, aggressive blocking cuts in hard and close.
		ai.leftTarget = Obj("LeftTarget", car, -3, 0, 30).transform;
		ai.rightTarget = Obj("RightTarget", car, 3, 0, 30).transform;
		ai.leftAggressiveTarget = Obj("LeftAggressiveTarget", car, -4.5f, 0, 12).transform;
		ai.rightAgressiveTarget = Obj("RightAggressiveTarget", car, 4.5f, 0, 12).transform;
		return car;
	}
	
	/// <summary>
	/// The coin icon Dollar.OnCollect sends flying to the corner.
	/// </summary>
	static GameObject HUDIcon()
	{
		GameObject hud = Obj("DollarHUD", null, 0.5f, 0.5f, 0, typeof(GUITexture), typeof(DollarHUD));
		hud.GetComponent<GUITexture>().texture = Scenes.Texture("coin_icon");
		hud.GetComponent<GUITexture>().pixelInset = new Rect(-16, -16, 32, 32);
		return hud;
	}
	
	/// <summary>
	/// A series of coins 6 units apart at these offsets across the road; each coin's child is the
	/// dollar-tagged trigger the player's CollisionEffectController collects. The last coin's
	/// DollarVisibility recycles the series once it has left the view.
	/// </summary>
	static GameObject Coins(string name, GameObject hud, params float[] xs)
	{
		GameObject series = new GameObject(name);
		for(int i = 0; i < xs.Length; i++)
		{
			GameObject coin = Obj("Coin" + i, series, xs[i], 1, i * 6, typeof(MeshRenderer), typeof(Dollar));
			coin.GetComponent<Dollar>().dollarHUD = hud;
			GameObject trigger = Obj("CoinTrigger", coin, 0, 0, 0, typeof(SphereCollider));
			trigger.tag = "dollar";
			trigger.layer = CoinLayer;
			trigger.GetComponent<SphereCollider>().isTrigger = true;
			trigger.GetComponent<SphereCollider>().radius = 1.2f;
			if(i == xs.Length - 1)
				coin.AddComponent<DollarVisibility>();
		}
		return series;
	}
	
	/// <summary>
	/// A pickup lying in the level: inactive and not passive, as its inspector sets it, so only the
	/// copy added to the player acts.
	/// </summary>
	static GameObject Pickup<T>(string name) where T : PowerUp
	{
		GameObject go = Obj(name, null, 0, 0, 0, typeof(MeshRenderer), typeof(SphereCollider), typeof(T));
		SphereCollider sphere = go.GetComponent<SphereCollider>();
		sphere.isTrigger = true;
		sphere.radius = 1.5f;
		sphere.center = new Vector3(0, 1, 0);
		PowerUp p = go.GetComponent<T>();
		p.isActive = false;
		p.isPassive = false;
		p.icon = Scenes.Texture(name);
		// Healthup has no OnBecameInvisible of its own: its model recycles it.
		if(p is Healthup)
			Obj("Model", go, 0, 1, 0, typeof(MeshRenderer), typeof(DollarVisibility));
		return go;
	}
	
	/// <summary>
	/// An obstacle pattern from (tag, x, z) triples. Pieces are triggers the player's
	/// CollisionEffectController reads by tag: Boxes (their first child animates), wood and concrete
	/// (animation in themselves), spike (a hit or a bust), bustTrigger (a bust). The farthest piece
	/// recycles the pattern once it has left the view.
	/// </summary>
	static GameObject Pattern(string name, params object[] pieces)
	{
		GameObject pattern = new GameObject(name);
		GameObject last = null;
		for(int i = 0; i + 2 < pieces.Length; i += 3)
		{
			string tag = (string)pieces[i];
			float x = System.Convert.ToSingle(pieces[i + 1]), z = System.Convert.ToSingle(pieces[i + 2]);
			GameObject piece = Obj(tag, pattern, x, 0.75f, z, typeof(MeshRenderer), typeof(BoxCollider));
			piece.tag = tag;
			piece.layer = LayerMask.NameToLayer(tag == "concrete" ? "concrete" : "collision");
			piece.transform.localScale = new Vector3(tag == "spike" ? 5 : 3, 1.5f, 1);
			piece.GetComponent<BoxCollider>().isTrigger = true;
			if(tag == "Boxes")
				Clips(Obj("Crates", piece, 0, 0, 0), "Break");
			else if(tag == "wood" || tag == "concrete")
				Clips(piece, "Break");
			if(last == null || z >= last.transform.localPosition.z)
				last = piece;
		}
		last.AddComponent<DollarVisibility>();
		return pattern;
	}
	
	/// <summary>
	/// What the traffic needs on the player and the helicopter: the player's damage entry for AI car
	/// hits (CollisionEffectController reads it by tag), and the sniper's beam, a trigger box along
	/// the laser (the helicopter's first child, which EvtManager aims at the player) carrying
	/// LaserTrigger and the helicopter sound.
	/// </summary>
	public static void Join(PlayerMotor player, GameObject laser)
	{
		Damage hit = new Damage();
		hit.tag = "aiCar";
		hit.damageClipPath = "sfx/CarCollision";
		using(Engine.PrefabScope())
			hit.damageObjectPreafab = Obj("CarHitSparks", null, 0, 0, 0, typeof(TimeToLive));
		player.GetComponent<CollisionEffectController>().damageObjList.Add(hit);
		// The laser hangs at the helicopter, where EvtManager aims it from.
		laser.transform.localPosition = Vector3.zero;
		GameObject beam = Obj("LaserTrigger", laser, 0, 0, 20, typeof(BoxCollider), typeof(AudioSource), typeof(LaserTrigger));
		beam.GetComponent<BoxCollider>().isTrigger = true;
		beam.GetComponent<BoxCollider>().size = new Vector3(3, 3, 40);
		beam.GetComponent<LaserTrigger>().HeliAudio = beam.GetComponent<AudioSource>();
	}
}
