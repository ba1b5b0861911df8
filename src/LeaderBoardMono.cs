/*
 * Shows a global and a weekly leaderboard with Unity's immediate-mode GUI. When the device is
 * online, Start launches two coroutines. Each requests XML from the leaderboard service and
 * appends its position entries to LeaderBoardManager's Global or Weekly lists, and also stores the
 * player's rank string. OnGUI redraws both lists inside one scroll view every frame. The Global
 * and Weekly buttons flip swap, and Update then puts one list's columns at x 25 and the other's at
 * x 2025, outside the visible area. OnDestroy clears the Global list.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

[ExecuteInEditMode]
public class LeaderBoardMono : MonoBehaviour
{
	
	private string PHPpath = "http://leaderboard.example/CommonBoard/";
	private string PHPLeaderBoard = "showLeaderBoard.php";
	private string displayLeaderBoardText="Loading...";
	private Texture2D leaderboardsText ;
	private Vector2	ScrollviewerVector = Vector2.zero;
	private string innerText = "I am inside the scrollview";
	/// <summary>
	/// Column origins for the global (G) and weekly (W) rows, recomputed from swap on every Update.
	/// </summary>
	private float GrowPos = 25;
	private float WrowPos = 2025;
	private Texture scrollview;
	/// <summary>
	/// False means the global list is the one on screen; true means the weekly list is.
	/// </summary>
	bool swap= false;
	
    public GUISkin leaderboardSkin;
	public GUISkin leaderboardSkinSD, leaderboardSkinMD; 
	GUIStyle leaderElements, mainMenuButton, swapButton, globalButtons, lableStyle, weeklyButtons;
	/// <summary>
	/// scoreType is sent as the weeklyScore query value, and OnGUI uses it to pick which rank to
	/// show: 1 shows playerRankG, any other value shows playerRankW.
	/// </summary>
	private int state, scoreType;
	string playerRankG="-";
	string playerRankW="-";
	GameObject audioHandle;
	Texture2D lowerBG;
	
	#region To load to Main Menu fast
	/// <summary>
	/// Set by the main menu button so that OnGUI covers the screen with loadingScreenTex while the
	/// next level loads.
	/// </summary>
	private bool renderLoading = false;
	private Texture2D loadingScreenTex = null;
	#endregion

	void Awake()
    {
		mainMenuButton = new GUIStyle();
		mainMenuButton.normal.background = Resources.Load("Buttons/Mainmenu_off") as Texture2D;
		mainMenuButton.active.background = Resources.Load("Buttons/Mainmenu_on") as Texture2D;
		mainMenuButton.hover.background = Resources.Load("Buttons/Mainmenu_on") as Texture2D;

		globalButtons = new GUIStyle();
		globalButtons.normal.background = Resources.Load("Buttons/Global_off") as Texture2D;
		globalButtons.active.background = Resources.Load("Buttons/Global_on") as Texture2D;
		
		weeklyButtons = new GUIStyle();
		weeklyButtons.normal.background = Resources.Load("Buttons/weekly_off") as Texture2D; 
		weeklyButtons.active.background = Resources.Load("Buttons/weekly_on") as Texture2D;
		
		lableStyle = new GUIStyle();
		lableStyle.normal.textColor = Color.white;
		lableStyle.fontSize = 24;
		lableStyle.alignment = TextAnchor.MiddleCenter;

		lowerBG = Resources.Load("Leaderboard/scrolling_bg_lower") as Texture2D;
		audioHandle = GameObject.FindGameObjectWithTag("SoundHandler");
		
		leaderElements = new GUIStyle();
		leaderElements.normal.background = Resources.Load("Leaderboard/Select_strip") as Texture2D;
		
		leaderboardsText = Resources.Load("Buttons/Net_offline") as Texture2D;
		loadingScreenTex = Resources.Load("loading_screen") as Texture2D;
		// Hides the GUI texture of a LoadingScreen object left in the scene, if one exists.
		if(GameObject.Find("LoadingScreen"))
		{
			GameObject.Find("LoadingScreen").guiTexture.enabled = false;
		}
   }	

	void Start()
	{
		
		scrollview = Resources.Load("Leaderboard/scrolling_bg") as Texture;
		// CheckNet runs before isOffline is read, and nothing is fetched when the device is
		// offline.
		PlayerProfile.playerProfile.CheckNet();
		if(!GameManager.m_instance.isOffline)
		{
			// FetchLeaderBoard runs up to its first yield inside this call, so its URL carries
			// scoreType 0; FetchWeeklyLeaderBoard then sets scoreType to 1 before building its own
			// URL.
			StartCoroutine(FetchLeaderBoard());
			StartCoroutine(FetchWeeklyLeaderBoard());
		}
	}
	
	void Update()
	{
		if(swap == true)
		{
			GrowPos = 2025;
			WrowPos = 25;
		}
		else{
			GrowPos = 25;
			WrowPos = 2025;
		}
	}

	IEnumerator FetchLeaderBoard()
	{
		// An empty uid is sent as "1".
		string uidText = PlayerProfile.playerProfile.player.uid==string.Empty?"1":PlayerProfile.playerProfile.player.uid;
		string path = PHPpath +"/"+PHPLeaderBoard + "?weeklyScore=" + WWW.EscapeURL(string.Empty+scoreType)+"&uid="+WWW.EscapeURL(uidText);
		WWW www = new WWW(path);
		yield return www;
		// A failed request is skipped, as is the literal text "none" the service answers when there
		// is no data; any other reply is parsed as XML and a parse failure throws out of the coroutine.
		if(www.error == null && www.text!="none")
		{
			XmlDocument _doc = new XmlDocument();
			print(www.text);
			_doc.LoadXml(www.text);
			XmlNodeList _list = _doc.SelectNodes("leaderboard/position");
			// Entries are appended without clearing, so the lists keep whatever they already held.
			foreach(XmlNode _node in _list)
			{
				// Names, Scores and StoreNumbers are appended together, so their counts stay equal for
				// the draw loop to index by the same i.
				LeaderBoardManager.GetInstance().Global.Names.Add(_node.Attributes.GetNamedItem("name").Value.ToString());
				LeaderBoardManager.GetInstance().Global.Scores.Add(_node.Attributes.GetNamedItem("score").Value.ToString());
				LeaderBoardManager.GetInstance().Global.StoreNumbers.Add(_node.Attributes.GetNamedItem("storenumber").Value.ToString());
			}
			// A rank of "-1", an empty string or a single space is shown as "-".
			playerRankG =_doc.SelectSingleNode("leaderboard/playerRank").InnerText;
			Debug.Log ("Rank"+playerRankG);
				if(playerRankG=="-1")
				{
				playerRankG="-";
				}
				if(playerRankG==string.Empty || playerRankG==" ")
				{
				playerRankG="-";
				}
		}
	}

	IEnumerator FetchWeeklyLeaderBoard()
	{		
		// Sets scoreType before building the URL, so this request asks for weeklyScore=1. From
		// here on the rank box shows playerRankG until a button changes scoreType.
		scoreType = 1;
		string uidText = PlayerProfile.playerProfile.player.uid==string.Empty?"1":PlayerProfile.playerProfile.player.uid;
		string path = PHPpath +"/"+PHPLeaderBoard + "?weeklyScore=" + WWW.EscapeURL(string.Empty+scoreType)+"&uid="+WWW.EscapeURL(uidText);
		WWW www = new WWW(path);
		yield return www;
		
		if(www.error == null && www.text!="none")
		{
			XmlDocument _doc = new XmlDocument();
			print(www.text);
			_doc.LoadXml(www.text);
			XmlNodeList _list = _doc.SelectNodes("leaderboard/position");
			foreach(XmlNode _node in _list)
			{
				LeaderBoardManager.GetInstance().Weekly.Names.Add(_node.Attributes.GetNamedItem("name").Value.ToString());
				LeaderBoardManager.GetInstance().Weekly.Scores.Add(_node.Attributes.GetNamedItem("score").Value.ToString());
				LeaderBoardManager.GetInstance().Weekly.StoreNumbers.Add(_node.Attributes.GetNamedItem("storenumber").Value.ToString());
			}
			playerRankW =_doc.SelectSingleNode("leaderboard/playerRank").InnerText;
			if(playerRankW=="-1")
			{
			playerRankW="-";
			}
			if(playerRankW==string.Empty || playerRankW==" ")
			{
			playerRankW="-";
			}
		}		
	}
	
	void OnGUI()
	{
		// Horizontal column spacing: rank at the row origin, name at +150, score at +450 and store
		// number at +637.5 (4.25 × 150).
		int nextRow = 150;
		// Rows sit at y = (i+1)*42 - 18, so row 0 is at 24 and row 1 is at 66.
		int nextDownOffSet = -18;
		
		if(GUIExt.Button(new Rect(630, 555, 171, 47), string.Empty, mainMenuButton))
		{
			#region To render loading screen fast
			renderLoading = true;
			Application.LoadLevel("MainMenu");
			#endregion
		}
		// Acts only while the weekly list is showing. It sets scoreType to 1, so the rank box
		// switches to playerRankG.
		if(GUIExt.Button(new Rect(190, 550, 170, 47), string.Empty, globalButtons))
		{
			if(swap)
			{
			scoreType = 1;
			swap = false;
			}
		}
		
		// Acts only while the global list is showing. It sets scoreType to 0, so the rank box
		// switches to playerRankW.
		if(GUIExt.Button(new Rect(410, 550, 170, 47), string.Empty, weeklyButtons))
		{
			if(!swap)
			{
			scoreType = 0;
			swap = true;
			}
		}
		
		GUIExt.DrawTexture(new Rect(0, 0, 1024, 160), GUI.skin.box.hover.background);
		
		// The content height is 7.5% of the screen height per visible entry; for example, 10 names
		// on a 600-pixel screen gives 450.
		float viewHeight = 0;
		if(!swap)
			viewHeight = (0.075f * Screen.height)*LeaderBoardManager.GetInstance().Global.Names.Count;
		else
			viewHeight = (0.075f * Screen.height)*LeaderBoardManager.GetInstance().Weekly.Names.Count;
		ScrollviewerVector = GUI.BeginScrollView(new Rect(Screen.width/10, Screen.height/4, Screen.width-Screen.width/5, Screen.height-Screen.height/3), ScrollviewerVector, 
			new Rect(0, 0, Screen.width-Screen.width/4, viewHeight));
		int labelFont =28;
		
		
		// Both loops run every frame. The hidden list is still drawn, only at an x offset of 2025.
		// The highlight strip is drawn at x 15 for each global row whichever list is showing.
		for(int i =0; i<LeaderBoardManager.GetInstance().Global.Names.Count;i++)
		{
			GUIExt.Label(new Rect(15,(i+1)*42+nextDownOffSet,800, labelFont+10), string.Empty, leaderElements);
			GUIExt.Label(new Rect(GrowPos, (i+1)*42+nextDownOffSet, Screen.width-Screen.width/4, labelFont),"       "+ (i+1)+".", GUI.skin.label);
			GUIExt.Label(new Rect(GrowPos+nextRow, (i+1)*42+nextDownOffSet, Screen.width-Screen.width/4, labelFont+4), LeaderBoardManager.GetInstance().Global.Names[i], GUI.skin.label);
			GUIExt.Label(new Rect(GrowPos+3*nextRow, (i+1)*42+nextDownOffSet, Screen.width-Screen.width/4, labelFont), LeaderBoardManager.GetInstance().Global.Scores[i], GUI.skin.label);
			GUIExt.Label(new Rect(GrowPos+4.25f*nextRow,(i+1)*42+nextDownOffSet, Screen.width-Screen.width/4, labelFont), LeaderBoardManager.GetInstance().Global.StoreNumbers[i], GUI.skin.label);
		}

		for(int i =0; i<LeaderBoardManager.GetInstance().Weekly.Names.Count;i++)
		{
			GUIExt.Label(new Rect(WrowPos, (i+1)*42+nextDownOffSet, Screen.width-Screen.width/4, labelFont),"       "+ (i+1)+".", GUI.skin.label);
			GUIExt.Label(new Rect(WrowPos+nextRow, (i+1)*42+nextDownOffSet, Screen.width-Screen.width/4, labelFont+4), LeaderBoardManager.GetInstance().Weekly.Names[i], GUI.skin.label);
			GUIExt.Label(new Rect(WrowPos+3*nextRow, (i+1)*42+nextDownOffSet, Screen.width-Screen.width/4, labelFont), LeaderBoardManager.GetInstance().Weekly.Scores[i], GUI.skin.label);
			GUIExt.Label(new Rect(WrowPos+4.25f*nextRow,(i+1)*42+nextDownOffSet, Screen.width-Screen.width/4, labelFont), LeaderBoardManager.GetInstance().Weekly.StoreNumbers[i], GUI.skin.label);
		}
		
        GUI.EndScrollView();
		
		if(scoreType==1)
			GUIExt.TextArea(new Rect(110, 58,300,50), playerRankG,lableStyle);
		else
			GUIExt.TextArea(new Rect(110, 58,300,50), playerRankW,lableStyle);
		
		GUIExt.DrawTexture(new Rect(102, 521, 805, 30.5f), lowerBG);
		
		// When the net is unavailable, the offline banner is drawn over the list area.
		if(!PlayerProfile.playerProfile.IsNetAvailable()){
			GUIExt.DrawTexture(new Rect(230, 250, 520, 75), leaderboardsText);
		}
		
		#region Loading Screen
		// Drawn last so it covers everything else drawn this frame.
		if(renderLoading)
		{
			GUIExt.DrawTexture(new Rect(0, 0, 1024, 600), loadingScreenTex);
		}
		
		#endregion
	}

	/// <summary>
	/// Appends '-' until the text reaches reqLength, so ("ab", 4) returns "ab--"; longer text is
	/// returned unchanged.
	/// </summary>
	string createSpace(string text, int reqLength)
	{
		while(text.Length<reqLength)
		{
			text+="-";
		}
		Debug.Log(text+"<-");
		return text;
	}
	
	void OnDestroy()
	{
		// Only the Global lists are cleared here; the Weekly lists are kept.
		LeaderBoardManager.GetInstance().DeleteGlobal();
	}
}
