using UnityEngine;
using UnityHost;

/// <summary>
/// The "MainMenu" scene: an orthographic main camera with one world unit a pixel (origin at the
/// screen's centre), the menu handler, the billing listener, and the panels with their 3D buttons.
/// </summary>
public static class MainMenuScene
{
	public const float Z = 100;
	
	public static void Build()
	{
		Camera cam = Scenes.MainCamera("Main Camera", Vector3.zero);
		cam.orthographic = true;
		cam.orthographicSize = 384;
		cam.gameObject.AddComponent<ButtonRayCast>();
		cam.gameObject.AddComponent<InputManager>();
		
		GameObject input = Scenes.Obj("InputHandler", null, typeof(MainMenuEvtHandler), typeof(InAppAndroid));
		input.tag = "InputHandler";
		MainMenuEvtHandler handler = input.GetComponent<MainMenuEvtHandler>();
		input.GetComponent<InAppAndroid>().coinPacks = new int[] { 5000, 15000, 40000, 100000 };
		Scenes.Obj("AdMobAdapter", null, typeof(AdMobAndroidAdapter));
		
		Transform menu = Group("MainMenu", "MainMenuGroup");
		Animation anim = menu.gameObject.AddComponent<Animation>();
		anim.clip = new AnimationClip("MenuIn", 1);
		Buttons(menu, "PlayGame", 0, 250, "Upgrade", -300, 100, "Missions", -300, 0, "Achivement", -300, -100,
			"LeaderBoard", 300, 100, "Store", 300, 0, "Credits", 300, -100, "TwitterButton", -100, -250, "FBButton", 0, -250, "MoreGames", 100, -250);
		GameObject options = Button("Options", menu, 420, 320);
		options.GetComponent<TextureComponent3D>().isToggle = true;
		options.GetComponent<TextureComponent3D>().toggleState = false;
		Transform panel = Scenes.Obj("OptionsPanel", options.transform, typeof(Animation)).transform;
		options.AddComponent<DropDown>().dropDownObj = panel.gameObject;
		Buttons(panel, "Music", 420, 220, "Sound", 420, 140);
		panel.Find("Music").gameObject.AddComponent<MusicOnOff>();
		panel.Find("Sound").gameObject.AddComponent<SoundOnOff>();
		foreach(Transform t in panel)
			t.GetComponent<TextureComponent3D>().isToggle = true;
		
		BuildUpgrades();
		BuildStore();
		BuildMessages(handler);
		
		Transform missions = Group("MissionsObjects", "MissionsGroup");
		PauseMissions pause = missions.gameObject.AddComponent<PauseMissions>();
		pause.missions = new GameObject[3];
		pause.missionBox = new Texture2D[3];
		for(int i = 0; i < 3; i++)
		{
			pause.missions[i] = Skin(Scenes.Box("Mission" + (i + 1), missions, new Vector3(0, 100 - i * 100, Z), new Vector3(400, 80, 1), 0));
			Text("Text", pause.missions[i].transform, 0, 0, "");
			pause.missionBox[i] = Scenes.Texture("MissionBox" + i);
		}
		pause.missionComplete = Scenes.Texture("MissionComplete");
		Buttons(missions, "pPlane9ss", 250, 200);
		
		Transform achievements = Group("AchievementsObjects", "AchievementsGroup");
		Buttons(achievements, "AC_Back", -420, 320);
		GameObject list = Scenes.Box("AchievementList", achievements, new Vector3(0, 0, Z), new Vector3(700, 500, 1), 24);
		AchievementsScroll scroll = list.AddComponent<AchievementsScroll>();
		list.SetActiveRecursively(false);
		scroll.lockedMaterial = new Material("Locked");
		scroll.unlockedMaterial = new Material("Unlocked");
		scroll.achivementPref = Engine.Prefab("AchievementRow");
		scroll.achivementPref.AddComponent<MeshRenderer>();
		using(Engine.PrefabScope())
		{
			Skin(Scenes.Obj("Icon", scroll.achivementPref.transform, typeof(MeshRenderer)));
			Scenes.Obj("Description", scroll.achivementPref.transform, typeof(MeshRenderer), typeof(TextMesh));
			Scenes.Obj("Name", scroll.achivementPref.transform, typeof(MeshRenderer), typeof(TextMesh));
		}
		
		Transform leaderBoard = Group("LeaderBoardObjects", "LeaderBoardGroup");
		Buttons(leaderBoard, "LB_Back", -420, 320);
		OnlineParts.AddLeaderBoard(leaderBoard);
		
		handler.creditsPrefab = Engine.Prefab("Credits");
		using(Engine.PrefabScope())
		{
			CreditsScreen credits = handler.creditsPrefab.AddComponent<CreditsScreen>();
			credits.CreditsList = Scenes.Obj("CreditsList", handler.creditsPrefab.transform);
			credits.creditPref = Scenes.Obj("CreditText", null, typeof(GUIText)).GetComponent<GUIText>();
			credits.creditPrefSD = credits.creditPref;
		}
		handler.comicCamPrefab = Engine.Prefab("ComicCam");
		using(Engine.PrefabScope())
		{
			handler.comicCamPrefab.AddComponent<Camera>();
			handler.comicCamPrefab.AddComponent<ComicPanelFade>().fadeOutTexture = Scenes.Texture("Comic_End");
		}
	}
	
	static Transform Group(string holder, string group)
	{
		return Scenes.Obj(group, Scenes.Obj(holder, null).transform).transform;
	}
	
	/// <summary>
	/// A 3D button on ButtonRayCast's layer, sending its own name.
	/// </summary>
	public static GameObject Button(string name, Transform parent, float x, float y)
	{
		GameObject go = Scenes.Box(name, parent, Vector3.zero, new Vector3(60, 40, 1), 25);
		go.transform.position = new Vector3(x, y, Z);
		Skin(go);
		go.AddComponent<TextureComponent3D>().buttonName = name;
		return go;
	}
	
	/// <summary>
	/// Buttons from (name, x, y) triples.
	/// </summary>
	static void Buttons(Transform parent, params object[] spec)
	{
		for(int i = 0; i < spec.Length; i += 3)
			Button((string)spec[i], parent, System.Convert.ToSingle(spec[i + 1]), System.Convert.ToSingle(spec[i + 2]));
	}
	
	static GameObject Skin(GameObject go)
	{
		go.renderer.material = new Material("Diffuse");
		go.renderer.material.mainTexture = Scenes.Texture(go.name);
		return go;
	}
	
	static GameObject Text(string name, Transform parent, float x, float y, string text)
	{
		GameObject go = Scenes.Obj(name, parent, typeof(MeshRenderer), typeof(TextMesh));
		go.transform.position = new Vector3(x, y, Z);
		go.GetComponent<TextMesh>().text = text;
		return go;
	}
	
	static void BuildUpgrades()
	{
		Transform group = Group("UpgradeRoot", "UpgradeGroup");
		UpgradeHandler up = Scenes.Obj("UpgradeObjects", group, typeof(UpgradeHandler)).GetComponent<UpgradeHandler>();
		up.shieldValues = new int[] { 500, 1000, 2000, 4000, 8000 };
		up.healthValues = new int[] { 500, 1000, 2000, 4000, 8000 };
		up.nitroValues = new int[] { 500, 1000, 2000, 4000, 8000 };
		up.magnetValues = new int[] { 500, 1000, 2000, 4000, 8000 };
		Buttons(group, "UpgradeBack", -420, 320, "ShieldBuy", 200, 150, "HealthBuy", 200, 50, "NitroBuy", 200, -50, "MagnetBuy", 200, -150,
			"Red", -100, -280, "blue", 0, -280, "gray", 100, -280);
		string[] kinds = { "Shield", "Health", "Nitro", "Magnet" };
		GameObject[] bits = new GameObject[4], labels = new GameObject[4], prices = new GameObject[4];
		for(int k = 0; k < 4; k++)
		{
			float y = 150 - k * 100;
			labels[k] = Text("txt" + kinds[k], group, -300, y, kinds[k].ToUpper());
			prices[k] = Text("txtCoin" + kinds[k], group, 100, y, "");
			bits[k] = Scenes.Obj(kinds[k] + "Bits", group);
			for(int i = 0; i < 6; i++)
				Scenes.Box(i < 5 ? "Bit" + i : "Frame", bits[k].transform, new Vector3(-200 + i * 30, y, Z), Vector3.one, 0);
		}
		up.shieldBits = bits[0]; up.healthBits = bits[1]; up.nitroBits = bits[2]; up.magnetBits = bits[3];
		up.txtShield = labels[0]; up.txtHealth = labels[1]; up.txtNitro = labels[2]; up.txtMagnet = labels[3];
		up.txtCoinShield = prices[0]; up.txtCoinHealth = prices[1]; up.txtCoinNitro = prices[2]; up.txtCoinMagnet = prices[3];
		up.txtTotalCoins = Text("txtTotalCoins", group, 0, 300, "");
		up.txtColors = Text("txtColors", group, -250, -280, "COLORS");
		up.coinsGroup = Scenes.Obj("CoinsGroup", group);
		for(int k = 0; k < 4; k++)
			Scenes.Box("Coin" + k, up.coinsGroup.transform, new Vector3(60, 150 - k * 100, Z), Vector3.one, 0);
		up.carTextures = new Texture2D[] {
			Resources.Load("CarTexture/Don_caar_Red") as Texture2D,
			Resources.Load("CarTexture/Don_caar_Blue") as Texture2D,
			Resources.Load("CarTexture/Don_caar_Black") as Texture2D };
		up.carObject = Skin(Scenes.Box("Car", group, new Vector3(0, -200, Z), Vector3.one, 0));
		up.coinsPopUp = Text("CoinsPopUp", null, 0, 0, "NOT ENOUGH COINS. BUY MORE?");
		Buttons(up.coinsPopUp.transform, "UP_Yes", -60, -60, "UP_No", 60, -60);
		up.coinsPopUp.SetActiveRecursively(false);
	}
	
	static void BuildStore()
	{
		Transform group = Group("StoreObjects", "StoreGroup");
		Buttons(group, "StoreBack", -420, 320);
		GameObject rows = Scenes.Obj("StoreRows", group);
		for(int i = 0; i < 4; i++)
		{
			float y = 200 - i * 120;
			Transform row = Scenes.Obj("Row" + (i + 1), rows.transform).transform;
			Text("_txtCoins", row, -300, y, "");
			Text("_txtDollars", row, 0, y, "");
			Text("_txtDescription", row, -150, y, "");
			Button("Buy_" + (i + 1), group, 250, y);
		}
		rows.AddComponent<StoreHandler>().totalCoins = Text("_txtStoreTotalCoins", group, 0, 320, "");
	}
	
	static void BuildMessages(MainMenuEvtHandler handler)
	{
		handler.inAppMessageFailure = Message("InAppFailure", "PURCHASE FAILED", "InAppFailureOk");
		handler.inAppMessageLoading = Message("InAppLoading", "PLEASE WAIT...", null);
		handler.inAppMessageSucess = Message("InAppSucess", "PURCHASE SUCCESSFUL", "InAppSucessOk");
		handler.inAppNoInternet = Message("InAppNoInternet", "NO INTERNET CONNECTION", "InAppFailureOk");
		handler.inAppCancelled = Message("InAppCancelled", "PURCHASE CANCELLED", "InAppFailureOk");
	}
	
	static GameObject Message(string name, string text, string ok)
	{
		GameObject go = Text(name, null, 0, 0, text);
		go.transform.position = new Vector3(0, 0, Z - 10);
		if(ok != null)
		{
			GameObject b = Button(name + "Ok", go.transform, 0, -80);
			b.transform.position = new Vector3(0, -80, Z - 10);
			b.GetComponent<TextureComponent3D>().buttonName = ok;
		}
		return go;
	}
}
