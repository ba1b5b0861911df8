/*
 * Keeps one persistent player profile alive across scenes and talks to a leaderboard web service
 * through plain HTTP GET requests. Awake puts the first instance in the static playerProfile,
 * creates the Player data holder and copies network reachability into GameManager's offline flag.
 * The public ...Thread methods start coroutines that build a query string, wait on a WWW request
 * and wrap the reply in a <data> root so it parses as one XML document. On success they copy the
 * reply's fields into Player, set the static playerState to LoggedIn and load the main menu scene.
 * Player saves identity fields to PlayerPrefs and queues per-session timing stats there as XML
 * until an upload coroutine clears them.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml;

public class PlayerProfile : MonoBehaviour {
	/// <summary>
	/// Leaderboard table key sent with every score post and rank query.
	/// </summary>
	private const string tableName = "don2getaway";
	/// <summary>
	/// Sent as the format query parameter; the Facebook authentication URLs hard-code the same
	/// value 1 instead of reading this.
	/// </summary>
	private const string format = "1";
	/// <summary>
	/// When true, WriteAll also starts the WriteAllOnline coroutine besides the local write.
	/// </summary>
	public bool isOnline = false;
	/// <summary>
	/// Static handle to the first instance, set in Awake, through which other classes reach the
	/// profile.
	/// </summary>
	public static PlayerProfile playerProfile;
	public Player player;
	/// <summary>
	/// Base URL that every request prefixes to one of the script names below; register and
	/// authenticate share one script and are told apart only by their query parameters.
	/// </summary>
	private string PHPpath = "http://leaderboard.example/CommonBoard/";
	private string PHPCheckInternet = "checkinternet.php";
	private string PHPRegister = "userManager.php";
	private string PHPAuthenticate = "userManager.php";
	private string PHPGameTime = "addGameTime.php";
	private string PHPGameCount = "addGameCount.php";
	private string PHPUpdateQuestionStat = string.Empty;
	private string PHPUpdateGameStat = string.Empty;
	private string PHPPostScore = "scoreManager.php";
	private string PHPGetScore = "playerRank.php";

	private const float ServerConnectionTimeOut = 10f;
	private const float ServerUpdateInterval = 300f;

	/// <summary>
	/// Only LoggedIn changes behaviour in this class: the PostScoreThread overloads post only in
	/// that state.
	/// </summary>
	public enum PlayerState
	{
		LoggedIn,
		Offline,
		Skipped_Login,
		Online
	}
	
	/// <summary>
	/// Static, so it outlives scene loads and is shared by every instance; it starts Offline and
	/// becomes LoggedIn after a successful authentication or registration.
	/// </summary>
	public static PlayerState playerState = PlayerState.Offline; 
	
	/// <summary>
	/// Claims the singleton slot, or destroys this game object when one already exists.
	/// DontDestroyOnLoad keeps the survivor through the scene loads that the login coroutines
	/// trigger. CheckInternet dereferences GameManager.m_instance, so that object must already
	/// exist.
	/// </summary>
	void Awake () {
		print (PlayerPrefs.GetString("email"));
		if (playerProfile == null)
		{playerProfile = this;}
		else 
		{ DestroyObject(gameObject);}
		player = new Player();
		DontDestroyOnLoad(this);
		CheckInternet();
	}
	
	/// <summary>
	/// NotReachable sets GameManager.isOffline to true and a LAN or carrier route sets it to false;
	/// reachability reports only a network route, not that the server answers.
	/// </summary>
	public void CheckInternet(){
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			GameManager.m_instance.isOffline = true;
			Debug.Log("Offline");
		}else if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
		         Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork){
			GameManager.m_instance.isOffline = false;
		}
	}

	/// <summary>
	/// Same mapping as CheckInternet, but it returns the answer instead of writing the shared flag.
	/// </summary>
	public bool IsNetAvailable(){
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}else if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
		         Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Starts timing a play session as soon as the profile starts; Player.StopGameStatTracking
	/// closes the session and queues its stat.
	/// </summary>
	void Start () {
		player.InitateGameStatTracking ();	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
	}

	/// <summary>
	/// Saves the profile to PlayerPrefs on quit through WriteAll.
	/// </summary>
	void OnApplicationQuit(){
		WriteAll();
	}

	void OnApplicationPause(bool _paused){
	}

	void OnLevelWasLoaded(int levelIndex){
	}

	
	//White all informaiton to local as well as online
	public void WriteAll(){
		// The local write always runs; the online coroutine is started by its string name and only
		// when isOnline is true.
		if(isOnline){
			StartCoroutine("WriteAllOnline");}
		WriteAllOffline();
	}

	/// <summary>
	/// Registration is judged only by a non-empty uid, which SetUserData or Register fill in from a
	/// server reply.
	/// </summary>
	public bool isRegistered(){
		if(player.uid == string.Empty)
			return false;

		return true;
	}

	public void ReadAll(){
	}

	/// <summary>
	/// Posts player.gameScore only while logged in; in any other state the call does nothing.
	/// </summary>
	public void PostScoreThread(){
		switch(playerState){
		case PlayerState.LoggedIn : 
			StartCoroutine(PostScore());
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Overload that posts the given score instead, then refreshes the best score once the post
	/// returns.
	/// </summary>
	public void PostScoreThread(int score){
		switch(playerState){
		case PlayerState.LoggedIn : 
			StartCoroutine(PostScore(score));
			break;
		default:
			break;
		}
	}
	
	//Authenticate player profile against the server		 
	public void AuthenticateThread(string _email){
		CheckNet();
		if(!GameManager.m_instance.isOffline)
			StartCoroutine (Authenticate (_email));
	}

	public void CheckNet(){
		CheckInternet();
	}
	
	/// <summary>
	/// These start their coroutines without an offline check; each coroutine refreshes the offline
	/// flag but does not consult it before sending.
	/// </summary>
	public void RegisterThread(){
		StartCoroutine(Register());
	}
	public void RegisterThreadWFB(){
		StartCoroutine(RegisterWFB());
	}
	
	public void AuthenticateThreadWFB(string email){
		StartCoroutine(AuthenticateWFB(email));		
	}
	
	public void AuthenticateThreadWFB(string fbID, string authKey){
		StartCoroutine(AuthenticateWFB(fbID,authKey)); 		
	}

	public void GetPlayerScoreThread(){
		StartCoroutine(GetPlayerScore ());
	}

	private void WriteAllOffline(){
		player.writeProfileToLocal();
	}
	
	//Gets players best score from online.
	private IEnumerator GetPlayerScore(){
		CheckNet();
		// Asks the rank script for this uid with fid fixed at 0. The reply is wrapped in a <data>
		// root because XmlDocument accepts only a single root element.
		string post_url = PHPpath + PHPGetScore + "?tableName=" + tableName + "&fid=" + 0 + "&uid=" + player.uid + "&format=" + format;

		WWW www = new WWW (post_url);
		yield return www;
		if (www.error == null) { 
			
			XmlDocument _doc = new XmlDocument();
			print(www.text);
			_doc.LoadXml ("<data>" + www.text + "</data>");
			XmlNode _ele = _doc.SelectSingleNode ("data/rankData");
			// Only a rankData element whose STATUS is SUCCESS updates bestScore; its SCORE
			// attribute goes through float.Parse, which uses the current culture, and is mirrored
			// to the YourRecord pref.
			if (_ele != null && _ele.Attributes.GetNamedItem ("STATUS").Value == "SUCCESS") {
				player.bestScore = float.Parse( _ele.Attributes.GetNamedItem ("SCORE").Value);
				PlayerPrefs.SetFloat("YourRecord",player.bestScore) ;
			}
		}
	}
	
	/// <summary>
	/// Uploads the queued questionsXML pref as an escaped data parameter and clears the queue only
	/// when the body is exactly true, so a failed send keeps the data for a later attempt.
	/// </summary>
	private IEnumerator UpdateQuestionStat(){
		CheckNet();
		string post_url = PHPpath + PHPUpdateQuestionStat + "?data=" + WWW.EscapeURL (PlayerPrefs.GetString("questionsXML"));
		WWW www = new WWW (post_url);
		yield return www;
		if (www.text == "true") {
			PlayerPrefs.SetString("questionsXML", string.Empty);
		}else{
			print ("Question stat update failed");
		}
	}
	
	/// <summary>
	/// Same pattern for the stats that Player.StopGameStatTracking appends to unsendGameDataXML.
	/// </summary>
	private IEnumerator UpdateGameStat(){
		CheckNet();
		string post_url = PHPpath + PHPUpdateGameStat + "?data=" + WWW.EscapeURL (PlayerPrefs.GetString("unsendGameDataXML"));
		WWW www = new WWW (post_url);
		yield return www;
		if (www.text == "true") {
			PlayerPrefs.SetString("unsendGameDataXML", string.Empty);
		}else{
			print("Game stat update failed");
		}
	}
	
	/// <summary>
	/// Yields once and finishes; WriteAll starts it by name.
	/// </summary>
	private IEnumerator WriteAllOnline(){
		yield return 0;		
	}
	
	//Authentivates user credentials(email address) from the server
	private IEnumerator Authenticate(string _email){
		CheckNet();
		// Email-only login expects a user element carrying authenticationStatus, while the
		// Facebook variants expect userdata carrying AUTHENTICATION; all of them pass the wrapped
		// reply to Player.SetUserData, which reads data/userdata.
		string post_url = PHPpath + PHPAuthenticate + "?email=" + WWW.EscapeURL (_email);

		print(post_url);

		WWW hs_post = new WWW (post_url);
		yield return hs_post;
		if (hs_post.error == null) {
			
			XmlDocument _doc = new XmlDocument();
			print(hs_post.text);
		 	_doc.LoadXml("<data>" + hs_post.text + "</data>");
			XmlNode _ele = _doc.SelectSingleNode ("data/user");
			if (_ele.Attributes.GetNamedItem ("authenticationStatus").Value == "success") {
				player.SetUserData("<data>" + hs_post.text + "</data>");
				playerState = PlayerState.LoggedIn;
				Debug.Log("Bravo!!");
				// Records the logged-in email under currentProfile.
				PlayerPrefs.SetString("currentProfile",_email);
				Application.LoadLevel("MainMenu");
				playerState = PlayerState.LoggedIn;
			} else {
				// After a refused login the network is checked again: offline goes back to the
				// Login scene, while online stores the email in GameManager and stays on the
				// current scene.
				CheckNet();
				if(GameManager.m_instance.isOffline)
				{Application.LoadLevel("Login");}
				else
				{
					GameManager.m_instance.userEmailAddress = _email; 
					Debug.Log("Noobo!!");
				}
			}
			
			Debug.Log(_ele.Attributes.GetNamedItem ("authenticationStatus").Value+"   "+hs_post.text);
		} else {
			// Transport errors are only logged; state and scene stay unchanged.
			Debug.Log("Error: " + hs_post.error);
		}
	}

	private IEnumerator AuthenticateWFB(string email){
		CheckNet();
		// Same script, with action=authenticate and an empty pass parameter; on success it also
		// fetches the best score before switching to the main menu.
		string post_url = PHPpath + PHPAuthenticate + "?action=authenticate&email=" + WWW.EscapeURL (email) + "&pass=&format=1";
		print(post_url);
		WWW hs_post = new WWW (post_url);
		yield return hs_post;
		if (hs_post.error == null) {
			
			XmlDocument _doc = new XmlDocument();
			print(hs_post.text);
			_doc.LoadXml("<data>" + hs_post.text + "</data>");
			XmlNode _ele = _doc.SelectSingleNode ("data/userdata");
			if (_ele.Attributes.GetNamedItem ("AUTHENTICATION").Value == "SUCCESS") {
				player.SetUserData("<data>" + hs_post.text + "</data>");
				playerState = PlayerState.LoggedIn;
				Debug.Log("Bravo!!");
				// The score coroutine runs on this DontDestroyOnLoad object, so it can finish
				// after the scene change that follows.
				GetPlayerScoreThread();
				Application.LoadLevel("MainMenu");
				playerState = PlayerState.LoggedIn;
			} else {
				CheckNet();
				if(GameManager.m_instance.isOffline)
				{Application.LoadLevel("Login");}
				else
				Debug.Log("Noobo!!");
			}
		} else {
			Debug.Log("Error: " + hs_post.error);
		}
	}
	
	private IEnumerator AuthenticateWFB(string fbID,string authKey){
		CheckNet();
		string post_url = PHPpath + PHPAuthenticate + "?action=authenticate&fbid=" + fbID + "&auth=" + authKey + "&format=1";
		// The logged URL stops at fbid, so authKey is never printed.
		print(PHPpath + PHPAuthenticate + "?action=authenticate&fbid=" + fbID);
		WWW hs_post = new WWW (post_url);
		yield return hs_post;
		if (hs_post.error == null) {
			
			XmlDocument _doc = new XmlDocument();
			print(hs_post.text);
			_doc.LoadXml("<data>" + hs_post.text + "</data>");
			XmlNode _ele = _doc.SelectSingleNode ("data/userdata");
			if (_ele.Attributes.GetNamedItem ("AUTHENTICATION").Value == "SUCCESS") {
				player.SetUserData("<data>" + hs_post.text + "</data>");
				playerState = PlayerState.LoggedIn;
				GetPlayerScoreThread();
				Debug.Log("Bravo!!");
				Application.LoadLevel("MainMenu");
				playerState = PlayerState.LoggedIn;
			} else {
				CheckNet();
				if(GameManager.m_instance.isOffline)
				{Application.LoadLevel("Login");}
				else
				Debug.Log("Noobo!!");
			}
		} else {
			Debug.Log("Error: " + hs_post.error);
		}
	}
	
	/// <summary>
	/// Registers with the Facebook id and auth key stored on player; a reply without SUCCESS
	/// changes no state and logs nothing beyond the raw text.
	/// </summary>
	private IEnumerator RegisterWFB(){
		CheckNet();
		string post_url = PHPpath + PHPRegister + "?action=register&fbid=" + player.fbID + "&auth=" + player.authKey + "&format=" + format;

		print("RegisterWFB  &" + PHPpath + PHPRegister + "?action=register&fbid=" + player.fbID);
		WWW www = new WWW (post_url);
		yield return www;
		if (www.error == null) {
			
			XmlDocument _doc = new XmlDocument();
			print(www.text);
			_doc.LoadXml("<data>" + www.text + "</data>");
			XmlNode _ele = _doc.SelectSingleNode ("data/userdata");
			if (_ele.Attributes.GetNamedItem ("AUTHENTICATION").Value == "SUCCESS") {
				player.SetUserData("<data>" + www.text + "</data>");
				playerState = PlayerState.LoggedIn;
				Debug.Log("Bravo!!");
					Application.LoadLevel("MainMenu");
				playerState = PlayerState.LoggedIn;
				
			}
		} else {
			
			Debug.Log("Error: " + www.error);
		}
	}

	/// <summary>
	/// Sends the user XML from GetUserData as the escaped data parameter.
	/// </summary>
	private IEnumerator Register(){
		CheckNet();
		string post_url = PHPpath + PHPRegister + "?data=" + WWW.EscapeURL (player.GetUserData());
		
		print(post_url);
		WWW www = new WWW (post_url);
		yield return www;

		print (www.text);
		XmlDocument _doc = new XmlDocument();
		_doc.LoadXml("<data>" + www.text + "</data>");
		XmlNode _ele = _doc.SelectSingleNode ("data/user");
		// An email that is already registered counts as success, so the returned uid is adopted in
		// both cases; any other outcome, including a missing user element, marks the game offline.
		if (_ele != null && (_ele.Attributes.GetNamedItem ("registrationStatus").Value == "success" || (_ele.Attributes.GetNamedItem ("registrationStatus").Value == "failed" && _ele.Attributes.GetNamedItem ("message").Value == "emailAlreadyRegistered"))) {
			player.uid = _ele.Attributes.GetNamedItem ("uid").Value;
			playerState = PlayerState.LoggedIn;
		} else {
			GameManager.m_instance.isOffline = true;
		}
	}
	
	
	//Post Score to server for online leadeboard update.
	private IEnumerator PostScore(int score){
		// Sends the score with action=highest for this table and uid. The response is only logged,
		// and GetPlayerScoreThread then re-reads the stored best so bestScore and YourRecord
		// follow the server.
		string post_url = PHPpath + PHPPostScore + "?action=highest&tableName=" + tableName + "&fid=" + 0 + "&uid=" + player.uid +  "&value=" + score;
		print(post_url);

		WWW www = new WWW (post_url);
		yield return www;
		Debug.Log(www.text);
		GetPlayerScoreThread();
		
	}
	
	/// <summary>
	/// Same post using the string player.gameScore, with no refresh of the best score afterwards.
	/// </summary>
	private IEnumerator PostScore(){
		string post_url = PHPpath + PHPPostScore + "?action=highest&tableName=" + tableName + "&fid=" + 0 + "&uid=" + player.uid +  "&value=" + player.gameScore;

		
		print(post_url);
		
		WWW www = new WWW (post_url);
		yield return www;
		Debug.Log(www.text);
	}
}

#region Class Player

/// <summary>
/// Serializable, so Unity can show and save the public fields on the owning PlayerProfile.
/// </summary>
[Serializable]
public class Player {
	public bool iTerms;
	public float bestScore;
	public string fbID = string.Empty;
	public string authKey = string.Empty;
	public string name = string.Empty;
	public string uid = string.Empty;
	public string email = string.Empty;
	public string firstName = string.Empty;
	public string lastName = string.Empty;
	public string gameScore = string.Empty;
	/// <summary>
	/// Local wall-clock bounds of the tracked session, converted to UTC only when written into the
	/// stat XML.
	/// </summary>
	private DateTime _startTime;
	private DateTime _endTime;
	/// <summary>
	/// The currentLevel pref plus one; it is used as is in the count key and minus one in the
	/// attribute name.
	/// </summary>
	private int trackedLevel;
	public bool trackingStarted = false;

	public Player () {
	}
	
	public string GetUserData(){
		XmlDocument _doc = new XmlDocument ();
		
		XmlElement _ele = _doc.CreateElement ("user");
		
		_ele.SetAttribute ("email", email);
		_ele.SetAttribute ("password", "empty");
		_ele.SetAttribute ("fname", firstName);
		_ele.SetAttribute ("lname", lastName);
		_doc.AppendChild (_ele);
		
		return _doc.OuterXml;
	}
	
	/// <summary>
	/// Expects the reply already wrapped in a data root and reads UID, F_NAME and L_NAME from
	/// data/userdata. name is first plus a space plus last, so Ann and Lee give Ann Lee, and the
	/// result is saved at once.
	/// </summary>
	public void SetUserData(string xmlData){
		XmlDocument _doc = new XmlDocument ();
		_doc.LoadXml (xmlData);
		XmlNode _ele = _doc.SelectSingleNode ("data/userdata");
		uid = _ele.Attributes.GetNamedItem ("UID").Value;
		firstName = _ele.Attributes.GetNamedItem ("F_NAME").Value;
		lastName =  _ele.Attributes.GetNamedItem ("L_NAME").Value;
		name = firstName + " " + lastName;
		writeProfileToLocal ();
	}
	
	/// <summary>
	/// Persists name, uid and email; email is written from this object as it stands, since
	/// SetUserData does not set it.
	/// </summary>
	public void writeProfileToLocal(){
		PlayerPrefs.SetString ("name", name);
		PlayerPrefs.SetString ("uid", uid);
		PlayerPrefs.SetString ("email", email);
	}
	
	/// <summary>
	/// Reads the coins pref, returning 0 when the key is absent.
	/// </summary>
	public int GetCoins()
	{
		
		int coins = PlayerPrefs.GetInt("coins", 0);
		return coins;
	}	

	/// <summary>
	/// Bumps the play count stored under unsendGame{N}Count, where N is currentLevel plus one, so
	/// currentLevel 2 increments unsendGame3Count (a missing key counts as 0), then stamps the
	/// start time.
	/// </summary>
	public void InitateGameStatTracking(){
		trackingStarted = true;
		trackedLevel = PlayerPrefs.GetInt ("currentLevel");
		trackedLevel++;
	
		PlayerPrefs.SetInt ("unsendGame" + trackedLevel + "Count", PlayerPrefs.GetInt ("unsendGame" + trackedLevel + "Count") + 1);
		_startTime = DateTime.Now;
	}

	public void FB () {

	}


	/// <summary>
	/// Appends one stat element to the unsendGameDataXML queue. For currentLevel 2 the attribute is
	/// named game2playCount but holds the value of unsendGame3Count; totalTime is the session
	/// length in seconds.
	/// </summary>
	public void StopGameStatTracking(){
		_endTime = DateTime.Now;
		TimeSpan timeDiff = _endTime - _startTime;
		string existingXML = PlayerPrefs.GetString ("unsendGameDataXML");
		XmlDocument _doc = new XmlDocument ();
		
		// An existing queue gets the new stat under its root; otherwise the first stat is wrapped
		// in a new data root as text, so every stored queue is one data element with stat
		// children.
		if (existingXML != string.Empty) {
			_doc.LoadXml (existingXML);
			XmlNode root = _doc.DocumentElement;
			XmlElement _ele = _doc.CreateElement ("stat");
			// A missing uid is sent as 0, so sessions without a login still carry a uid value.
			_ele.SetAttribute ("uid", uid == string.Empty ? "0" : uid);
			_ele.SetAttribute ("game" + (trackedLevel - 1) + "playCount", "" + PlayerPrefs.GetInt ("unsendGame" + trackedLevel + "Count"));
			_ele.SetAttribute ("startTime", string.Empty + _startTime.ToUniversalTime());
			_ele.SetAttribute ("endTime", string.Empty + _endTime.ToUniversalTime());
			_ele.SetAttribute ("totalTime", "" + timeDiff.TotalSeconds);			
			root.AppendChild(_ele);
			PlayerPrefs.SetString ("unsendGameDataXML", _doc.OuterXml);
			
		} else {
			XmlElement _ele = _doc.CreateElement ("stat");
			_ele.SetAttribute ("uid", uid == string.Empty ? "0" : uid);
			_ele.SetAttribute ("game" + (trackedLevel -1 ) + "playCount", "" + PlayerPrefs.GetInt ("unsendGame" + trackedLevel + "Count"));
			_ele.SetAttribute ("startTime", string.Empty + _startTime.ToUniversalTime());
			_ele.SetAttribute ("endTime", string.Empty + _endTime.ToUniversalTime());
			_ele.SetAttribute ("totalTime", "" + timeDiff.TotalSeconds);
			_doc.AppendChild (_ele);
	
			PlayerPrefs.SetString ("unsendGameDataXML", "<data>" + _doc.OuterXml + "</data>");
		}
		trackingStarted = false;
	}
}
#endregion
