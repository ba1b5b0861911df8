/*
 * Runs the main menu scene. Start hides the submenu groups and the five in-app message objects,
 * requests an interstitial ad, and, if a game has already been started, shows a comic panel before
 * the menu animation plays. ButtonClicked routes each click by name: it swaps which group is
 * visible, forwards upgrade and colour choices to UpgradeHandler, posts to social services, or
 * starts a Google Play purchase. Opening the store queries inventory for four product ids.
 * BuyChecker then buys through GoogleIAB, and the Display methods each show one message object and
 * hide the other four.
 */
using System.Collections;
using UnityEngine;

using System.Collections.Generic;

public class MainMenuEvtHandler : ButtonClickProcessor
{
	/// <summary>
	/// Set in Awake so other scripts can reach the live instance; if several instances exist, the
	/// last one to wake wins.
	/// </summary>
	public static MainMenuEvtHandler m_handler;	
	/// <summary>
	/// BuyChecker compares each entry's productId with the id being bought.
	/// </summary>
	public List<GooglePurchase> purchaseHistory = new List<GooglePurchase>();
	public GameObject comicCamPrefab;
	public GameObject creditsPrefab;
	GameObject mainmenuGroup;
	GameObject upgradeGroup;
	GameObject achievementsGroup;
	GameObject leaderBoardsGroup;
	GameObject missionsGroup;
	GameObject storeGroup;
	GameObject ComicPanelObj;
	GameObject MainCamera;
	
	GUIStyle fbLogin;
	[HideInInspector] public bool isCreditPage = false;
	
	/// <summary>
	/// While false, BuyChecker returns without contacting the store.
	/// </summary>
	public   bool InAppReady = false;
	AdMobAndroidAdapter adapter;
	public GameObject inAppMessageFailure;
	public GameObject inAppMessageLoading;
	public GameObject inAppMessageSucess;
	public GameObject inAppNoInternet;
	public GameObject inAppCancelled;
	UpgradeHandler upgradeHandler;
	
	void Awake ()
	{
		// Awake runs before Start, so MainCamera is already found when Start and OnGUI read its
		// active flag.
		m_handler = this;
		MainCamera = GameObject.Find("Main Camera");
		
		GameManager.m_SoundManager.PlayBG("Bg/D2G_Track6",true);
		

		// Hover and pressed states share one texture, so only the normal state looks different.
		fbLogin = new GUIStyle();
		fbLogin.normal.background = Resources.Load("Login/fbk_login_off") as Texture2D;
		fbLogin.active.background = Resources.Load("Login/fbk_login_on") as Texture2D;
		fbLogin.hover.background = Resources.Load("Login/fbk_login_on") as Texture2D;	
	}
	
	// Use this for initialization
	void Start () 
	{
	    mainmenuGroup = GameObject.Find("MainMenuGroup");

		// After a game has been played, the main camera is switched off and the comic prefab is
		// placed at z 1000. MainMenu is scheduled for 7 seconds later; otherwise the menu
		// animation plays at once.
		if(GameManager.m_instance.isGameStarted)
		{
			MainCamera.active =  false;
		    ComicPanelObj = Instantiate(comicCamPrefab,new Vector3(0,0,1000),Quaternion.identity) as GameObject;
			Invoke("MainMenu",7.0f);
		}
		else
		{
			mainmenuGroup.animation.Play();
		}
		// Each group is found while still active and only then deactivated, because
		// GameObject.Find does not return inactive objects.
		upgradeHandler=GameObject.Find("UpgradeObjects").GetComponent<UpgradeHandler>();
		upgradeGroup = GameObject.Find("UpgradeGroup");
		upgradeGroup.SetActiveRecursively(false);
		
		leaderBoardsGroup = GameObject.Find("LeaderBoardGroup");
		leaderBoardsGroup.SetActiveRecursively(false);
		
		missionsGroup = GameObject.Find("MissionsGroup");
		missionsGroup.SetActiveRecursively(false);
		
		achievementsGroup = GameObject.Find("AchievementsGroup");
		achievementsGroup.SetActiveRecursively(false);
		
		storeGroup=GameObject.Find("StoreGroup");

		Debug.Log("menu playerpreffs   "+PlayerPrefs.GetInt("TakeToStore"));
		
		// A TakeToStore value of 1 opens the store straight away and is reset to 0, so it applies
		// to one scene load only. Otherwise the store group is hidden.
		if (PlayerPrefs.GetInt("TakeToStore") == 1)
		{
			PlayerPrefs.SetInt("TakeToStore",0);
			mainmenuGroup.SetActiveRecursively(false);
		}
		else
		{
			storeGroup.SetActiveRecursively(false);
		}
		
		inAppMessageFailure.SetActiveRecursively(false);
		inAppMessageLoading.SetActiveRecursively(false);
		inAppMessageSucess.SetActiveRecursively(false);
		inAppNoInternet.SetActiveRecursively(false);
		inAppCancelled.SetActiveRecursively(false);

		// The adapter kept here is used later to create a banner when play starts.
		GameObject Ad_Adapter = GameObject.Find("AdMobAdapter");
		adapter = Ad_Adapter.GetComponent<AdMobAndroidAdapter>();
		AdMobAndroid.requestInterstital("YOUR_ADMOB_INTERSTITIAL_ID");
	}
	
	void OnGUI()
	{
	    // The login button draws only when the player is unregistered, the comic intro has ended,
	    // the main menu is visible, and neither credits nor missions are showing.
	    if(!PlayerProfile.playerProfile.isRegistered() && MainCamera.active && mainmenuGroup.active && !isCreditPage && !missionsGroup.active)
		{
			if(GUIExt.Button(new Rect(20,550,100,30),string.Empty,fbLogin))
		    {
			    Application.LoadLevel("Login");	
		    }
		}
	}
	
	/// <summary>
	/// Does the same as the Invoke path in Start, but as a coroutine.
	/// </summary>
	IEnumerator WaitforComicPanel()
	{
	   yield return new WaitForSeconds(7);
	   mainmenuGroup.animation.Play();
	   DisableComicPanel();
	}

	void MainMenu()
	{
		mainmenuGroup.animation.Play();
	    DisableComicPanel(); 
	}

	void DisableComicPanel()
	{
		// Cancels the pending MainMenu invoke when a touch skips the comic, so the teardown does
		// not run a second time after the 7 seconds.
		CancelInvoke();
		MainCamera.active =  true;
		mainmenuGroup.animation.Play();
	    Destroy(ComicPanelObj);
	}
	
	// Update is called once per frame
	void Update()
	{
	    // Any touch while the main camera is off skips the comic. Once the camera is back on,
	    // touches do nothing here.
	    if(Input.touchCount > 0)
		{
			if(!MainCamera.active)
				DisableComicPanel();
		}
	}
	
	public override void DragEnd(GameObject _obj)
	{
	}
	
	public override void ButtonClicked(GameObject button, string buttonName)
	{
		GameManager.m_SoundManager.PlaySFX();
		Debug.Log("ButtonClicked    "+button.name+"      "+buttonName);
		
		// An empty buttonName falls back to the object's name, so a case can match either one. For
		// example, an object named pPlane3 with no label starts the game.
		string currButtonName=string.Empty;
		if(buttonName ==string.Empty)
		{
			currButtonName=button.name;
		}
		else
		{
			currButtonName=buttonName;
		}
		switch(currButtonName)
		{
		    case "PlayGame":
		    case "pPlane3":
				adapter.createBanner();
		        Application.LoadLevel("Loading");
		        break;
			
			// Screens are shown by recursively activating the group's parent, which reactivates
			// the group deactivated in Start. Back buttons reverse this for the main menu.
			case "Upgrade":
			mainmenuGroup.SetActiveRecursively(false);
			upgradeGroup.transform.parent.gameObject.SetActiveRecursively(true);	
		        break;
			
			// Missions opens over the main menu without hiding it, and pPlane9ss closes only the
			// missions group.
			case "Missions":
			missionsGroup.transform.parent.gameObject.SetActiveRecursively(true);	
		        break;
				
			case "pPlane9ss":
			missionsGroup.SetActiveRecursively(false);
		        break;

			case "Achivement":
			mainmenuGroup.SetActiveRecursively(false);
			achievementsGroup.transform.parent.gameObject.SetActiveRecursively(true);	
		        break;

            case "LeaderBoard":
			case "pPlane8":
			mainmenuGroup.SetActiveRecursively(false);
			leaderBoardsGroup.transform.parent.gameObject.SetActiveRecursively(true);
			break;
			
			// Inventory is queried before the store becomes visible.
			case "Store":
			mainmenuGroup.SetActiveRecursively(false);
			GetProductData();			
			storeGroup.transform.parent.gameObject.SetActiveRecursively(true);
			break;
			
            case "AC_Back":
			mainmenuGroup.transform.parent.gameObject.SetActiveRecursively(true);
			achievementsGroup.SetActiveRecursively(false);
		        break;

		    case "UpgradeBack":
			case "UP_Back":
			mainmenuGroup.transform.parent.gameObject.SetActiveRecursively(true);
			upgradeGroup.SetActiveRecursively(false);
		        break;

		    case "LB_Back":
		    case "Back":
	        mainmenuGroup.transform.parent.gameObject.SetActiveRecursively(true);
			leaderBoardsGroup.SetActiveRecursively(false);
		        break;
			
			case "UP_No":
			upgradeHandler.OnUpgrade("UP_No");
			break;
			
			// Confirming an upgrade also sends the player on to the store.
			case "UP_Yes":
			upgradeHandler.OnUpgrade("UP_Yes");
			upgradeGroup.SetActiveRecursively(false);
			GetProductData();			
			storeGroup.transform.parent.gameObject.SetActiveRecursively(true);
			break;
			
			case "ShieldBuy":
			upgradeHandler.OnUpgrade("ShieldUpgrade");
			break;
			
			case "HealthBuy":
			upgradeHandler.OnUpgrade("HealthUpgrade");
			break;
			
			case "NitroBuy":
			upgradeHandler.OnUpgrade("NitroUpgrade");
			break;
			
			case "MagnetBuy":
			upgradeHandler.OnUpgrade("MagnetUpgrade");
			break;

			// Colours map to indices 0, 1 and 2 for UpgradeHandler.
			case "Red":
			upgradeHandler.ChangeCarColor(0);
			break;

			case "blue":
			upgradeHandler.ChangeCarColor(1);
			break;

			case "gray":
			upgradeHandler.ChangeCarColor(2);
			break;

			case "StoreBack":
			mainmenuGroup.transform.parent.gameObject.SetActiveRecursively(true);
			storeGroup.SetActiveRecursively(false);
			break;

			case "TwitterButton":
			SocialInteractionManager.PostToTwitter();
			break;

			case "FBButton":
            SocialInteractionManager.PostToFaceBook();		
			break;
			
			case "Credits":
			Instantiate(creditsPrefab,new Vector3(0,0,2000),Quaternion.identity);
			break;
			
			case "MoreGames":
			SocialInteractionManager.MoreGames();
			break;
			
			// With no network the no-internet message appears; otherwise the first product id goes
			// to BuyChecker. Buy_2 to Buy_4 follow the same pattern with the next ids.
			case "Buy_1":
                Debug.Log("Purchasing 1st item");
				if(Application.internetReachability == NetworkReachability.NotReachable)
					DisplayNoInternet();
				else
			{
					BuyChecker("com.zennoza.don2.cp1");
			}

			break;
			
			case "Buy_2":
                Debug.Log("Purchasing 1st item");
				if(Application.internetReachability == NetworkReachability.NotReachable)
					DisplayNoInternet();
				else
					BuyChecker("com.zennoza.don2.cp2");
			break;
			
			case "Buy_3":
                Debug.Log("Purchasing 1st item");
				if(Application.internetReachability == NetworkReachability.NotReachable)
					DisplayNoInternet();
				else
					BuyChecker("com.zennoza.don2.cp3");
			break;
			
			case "Buy_4":
                Debug.Log("Purchasing 1st item");
				if(Application.internetReachability == NetworkReachability.NotReachable)
					DisplayNoInternet();
				else
					BuyChecker("com.zennoza.don2.cp4");
			break;
			
			// Both OK buttons return to the main menu and clear every message object.
			case "InAppFailureOk":
			mainmenuGroup.transform.parent.gameObject.SetActiveRecursively(true);
			storeGroup.SetActiveRecursively(false);
				HideAllMessage();
			break;
			
			case "InAppSucessOk":
			mainmenuGroup.transform.parent.gameObject.SetActiveRecursively(true);
			storeGroup.SetActiveRecursively(false);
				HideAllMessage();
			break;
		}
	}
	
	/// <summary>
	/// Initialises billing with the key and then asks for the same four ids that Buy_1 to Buy_4
	/// purchase.
	/// </summary>
	public void GetProductData()
	{  
		string base64EncodedPublicKey="YOUR_GOOGLE_PLAY_LICENSE_KEY";
		GoogleIAB.init(base64EncodedPublicKey);
		string[] skus = {"com.zennoza.don2.cp1", "com.zennoza.don2.cp2","com.zennoza.don2.cp3","com.zennoza.don2.cp4"};
		GoogleIAB.queryInventory( skus );
		
	}
	
	/// <summary>
	/// The first history entry whose id matches is consumed, and the purchase is requested either
	/// way. For example, with the second product in history, Buy_2 calls consumeProduct and then
	/// purchaseProduct.
	/// </summary>
	public void BuyChecker(string prodID)
	{
		if (!InAppReady)
			return;
		for(int i = 0 ; i < purchaseHistory.Count ; i++)
		{
			if(prodID == purchaseHistory[i].productId)
			{
				GoogleIAB.consumeProduct(prodID);
				break;
			}
		}
		
		GoogleIAB.purchaseProduct(prodID);
	}
	
	public void HideAllMessage()
	{
       inAppMessageSucess.SetActiveRecursively(false);
       inAppMessageFailure.SetActiveRecursively(false);
       inAppMessageLoading.SetActiveRecursively(false);
       inAppNoInternet.SetActiveRecursively(false);	
       inAppCancelled.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Also rewrites the store's coin label from the overallCoins pref. GameObject.Find needs that
	/// label to be active.
	/// </summary>
	public void DisplayInAppSucess()
	{
       	inAppMessageSucess.SetActiveRecursively(true);
       	inAppMessageFailure.SetActiveRecursively(false);
       	inAppMessageLoading.SetActiveRecursively(false);
		inAppNoInternet.SetActiveRecursively(false);
		inAppCancelled.SetActiveRecursively(false);
		GameObject.Find("_txtStoreTotalCoins").GetComponent<TextMesh>().text = "TOTAL COINS:"+PlayerPrefs.GetInt("overallCoins");
	}
	
	public void DisplayInAppLoading()
	{
      	inAppMessageLoading.SetActiveRecursively(true);
      	inAppMessageSucess.SetActiveRecursively(false);
       	inAppMessageFailure.SetActiveRecursively(false);
		inAppNoInternet.SetActiveRecursively(false);	
		inAppCancelled.SetActiveRecursively(false);
	}
	
	public void DisplayInAppFailure()
	{
       inAppMessageFailure.SetActiveRecursively(true);
       inAppMessageSucess.SetActiveRecursively(false);
       inAppMessageLoading.SetActiveRecursively(false);
	   inAppNoInternet.SetActiveRecursively(false);
	   inAppCancelled.SetActiveRecursively(false);
	}
	
	public void DisplayNoInternet()
	{
       inAppNoInternet.SetActiveRecursively(true);
       inAppMessageFailure.SetActiveRecursively(false);
       inAppMessageSucess.SetActiveRecursively(false);
       inAppMessageLoading.SetActiveRecursively(false);
	   inAppCancelled.SetActiveRecursively(false);
	}
	
	
	public void DisplayInAppCancelled()
	{
		inAppCancelled.SetActiveRecursively(true);
		inAppNoInternet.SetActiveRecursively(false);
		inAppMessageFailure.SetActiveRecursively(false);
		inAppMessageSucess.SetActiveRecursively(false);
		inAppMessageLoading.SetActiveRecursively(false);
	}
	public void DisplaySomethingWentWrong()
	{

	}
	public override void ButtonSelected(GameObject _obj){}	
	public override void DragStarted(GameObject _obj){}			
}
