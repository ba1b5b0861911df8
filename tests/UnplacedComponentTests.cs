/*
 * Components that no game scene places are checked here on objects of their own. Boxes are tagged
 * and moved by hand, so their triggers fire, and the test then checks which zones turn on, which
 * cars spawn or leave, what dialogs and prompts show, and which ad and review requests are made.
 */
using UnityEngine;
using UnityHost;
using Xunit;
using static HelperTests;

/// <summary>
/// Components no scene of the game places and nothing calls, each on objects of its own in a tiny
/// scene, run in the engine stand-in's frames.
/// </summary>
public class UnplacedComponentTests
{
	/// <summary>
	/// Builds a box of the given size at (x,0,z) on the ground, then sets its tag and whether its
	/// collider is a trigger.
	/// </summary>
	static GameObject Box(string name, float x, float z, float size, string tag, bool trigger)
	{
		GameObject go = Scenes.Box(name, null, new Vector3(x, 0, z), Vector3.one * size, 0);
		go.tag = tag;
		go.collider.isTrigger = trigger;
		return go;
	}
	
	[Fact]
	public void CarManagerSwitchesZonesSpawnsAtTheSpawnPointAndDropsCarsThatLeave()
	{
		GameObject city = null, beach = null, driver = null, stc = null;
		CarManager manager = null;
		Scene(() => {
			manager = Obj("_CarManager").AddComponent<CarManager>();
			using(Engine.PrefabScope())
			{
				GameObject car = Obj("TrafficCar");
				Box("Body", 0, 0, 2, "aiCar", false).transform.parent = car.transform;
				// The car built inside this scope is the only template the manager can spawn.
				manager.m_carsArray = new[] { car };
			}
			city = Obj("City");
			city.tag = "Zone1";
			beach = Obj("Beach");
			beach.tag = "Zone2";
			city.active = beach.active = false;
			manager.m_zone = new[] { new Zone { m_zoneObj = city }, new Zone { m_zoneObj = beach } };
			Box("Loop1", 0, 20, 10, "Zone1", true).AddComponent<Loops>();
			Box("Loop2", 0, 40, 10, "Zone2", true).AddComponent<Loops>();
			driver = Box("Driver", 0, 0, 2, "Untagged", false);
			// The kinematic body lets the trigger events fire when the test moves the driver by
			// hand.
			driver.AddComponent<Rigidbody>().isKinematic = true;
			Box("AITrigger", 100, 0, 10, "Untagged", true).AddComponent<AICarTrigger>();
			stc = Box("SpawnPoint", 100, 30, 1, "STC", false);
			stc.AddComponent<Rigidbody>().isKinematic = true;
		});
		Engine.Run(0.1f);
		driver.transform.position = new Vector3(0, 0, 20);
		Engine.Run(0.1f);
		// Entering the Loop1 box turns on the zone whose object is tagged Zone1 and leaves Zone2
		// off. Loop2 then swaps them.
		Assert.True(city.activeSelf);
		Assert.False(beach.activeSelf);
		driver.transform.position = new Vector3(0, 0, 40);
		Engine.Run(0.1f);
		Assert.False(city.activeSelf);
		Assert.True(beach.activeSelf);
		
		// Moving the STC-tagged spawn point into the AI trigger spawns one car as the manager's
		// child, 12 units above the trigger.
		stc.transform.position = new Vector3(100, 0, 0);
		Engine.Run(0.1f);
		Assert.Equal(1, manager.transform.childCount);
		Transform spawned = manager.transform.GetChild(0);
		Near(new Vector3(100, 12, 0), spawned.position);
		Rigidbody body = spawned.gameObject.AddComponent<Rigidbody>();
		body.isKinematic = true;
		spawned.position = new Vector3(100, 0, 0);
		Engine.Run(0.1f);
		// A spawned car that is still inside the trigger is kept. Moving it to z = 60 removes it,
		// while the manager itself remains.
		Assert.Equal(1, manager.transform.childCount);
		spawned.position = new Vector3(100, 0, 60);
		Engine.Run(0.1f);
		Assert.Equal(0, manager.transform.childCount);
		Assert.NotNull(GameObject.Find("_CarManager"));
		Assert.Empty(Engine.Exceptions);
	}
	
	[Fact]
	public void RatePromptAsksForAReviewAndCoversTheScreenAndAdsManagerRequestsAnInterstitial()
	{
		// Called first so the request counts asserted below belong to this test alone.
		PluginStandIns.Reset();
		Scene(() => {
			Obj("GameManager").AddComponent<GameManager>();
			ExcelBanner banner = Obj("ExcelBanner").AddComponent<ExcelBanner>();
			banner.m_Excel = new Texture2D(1, 1);
			banner.m_Excel.name = "RateUs";
			Obj("Ads").AddComponent<AdsManager>();
		});
		Engine.Settings["ScreenWidth"] = "800";
		Engine.Settings["ScreenHeight"] = "600";
		Engine.Run(0.1f);
		Assert.Equal(1, EtceteraAndroid.ReviewRequestCount);
		// The review request must be made exactly once, and its last arguments must read "1,5,1".
		Assert.Equal("1,5,1", EtceteraAndroid.LastReviewRequest);
		// The banner texture must be drawn over the whole 800 by 600 screen.
		Assert.Contains("Texture [0,0,800,600] RateUs", Engine.ScreenText());
		GameObject.Find("Ads").GetComponent<AdsManager>().call_ads();
		Assert.Equal(1, AdMobAndroid.InterstitialRequestCount);
		Assert.Empty(Engine.Exceptions);
	}
	
	[Fact]
	public void MissionCompleteShowsADialogForThreeSecondsOfRunTimeButNotDuringATutorial()
	{
		MissionComplete box = null;
		Scene(() => {
			box = Obj("MissionComplete").AddComponent<MissionComplete>();
			box.dialogText = Obj("Text", 0, 0, 0, box.transform).AddComponent<TextMesh>();
		});
		Engine.Run(0.1f);
		Assert.Equal(-100, box.transform.localPosition.y);
		TutorialHandler.startTutorial = true;
		// While a tutorial runs, ChangeDialog must leave the box hidden at -100.
		box.ChangeDialog(0);
		TutorialHandler.startTutorial = false;
		Assert.Equal(-100, box.transform.localPosition.y);
		box.ChangeDialog(2);
		Assert.Equal("Full speed\nahead!", box.dialogText.text);
		Assert.Equal(0, box.transform.localPosition.y);
		// With a deltaTime of 0, four seconds add nothing to the dialog's timer. It then shows at
		// 2.9 seconds of 1/30 steps and hides by 3.1.
		GameController.deltaTime = 0;
		Engine.Run(4);
		Assert.Equal(0, box.transform.localPosition.y);
		GameController.deltaTime = 1f / 30f;
		Engine.Run(2.9f);
		Assert.Equal(0, box.transform.localPosition.y);
		Engine.Run(0.2f);
		Assert.Equal(-100, box.transform.localPosition.y);
		Assert.Empty(Engine.Exceptions);
	}
}
