/*
 * Draws the login screen with immediate-mode GUI and offers either a Facebook login through the
 * FacebookAndroid plugin or an offline skip to the main menu. Pressing the login button
 * initializes the plugin and requests permissions. The plugin's success event then triggers a
 * Graph request for the user's own profile, whose result reaches seperateData, which copies the
 * name, ID and email into fields. seperateData sets the static currentPage to LOGIN, and the next
 * Update passes the Facebook ID and access token to PlayerProfile for authentication.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class NewLogin : MonoBehaviour
{
    public enum Page
    {
        NONE,
        REGISTRATION,
        LOGIN
    }
    
    /// <summary>
    /// Static, so it keeps its value for the rest of the session. Once it is non-empty, the login
    /// button no longer starts a Facebook login.
    /// </summary>
    public static string loginID = string.Empty;
    public static string failed = string.Empty;
    public static string FbAppID = "YOUR_FACEBOOK_APP_ID";
    private bool fbFlag;
    private bool fbdataSet;
    public Texture2D skipButton;
    public Texture2D fbLoginButton;
    public Texture2D pleaseWait;
    public Texture2D mainBG;
    public Texture2D popupBG;
    /// <summary>
    /// While true the login button is hidden. It is set during a login attempt or when a saved
    /// profile exists, and cleared by LoginFailed.
    /// </summary>
    private bool pleaseWaitBool;
    private GUIStyle skipStyle;
    private GUIStyle fbLoginStyle;
    private GUIStyle popupStyle;
    private string fName = string.Empty;
    private string lName = string.Empty;
    private string eMail = string.Empty;
    private string phNumb = string.Empty;
    private string fbID = string.Empty;
    private string accessToken = string.Empty;
    private string loginFeedback = "Enter Email ID";
    private bool onRecievedData;
    /// <summary>
    /// Handoff from the Facebook callbacks to Update: LOGIN requests one authentication call, after
    /// which Update sets it back to NONE.
    /// </summary>
    public static NewLogin.Page currentPage;
    private string teststring;
    private bool showPopup;
    private float popupTime;
    public Font popupFont;
	private string debugText = "No Change!";

    private void Awake()
    {
        NewLogin.currentPage = NewLogin.Page.NONE;
        this.skipStyle = new GUIStyle();
        this.fbLoginStyle = new GUIStyle();
        this.popupStyle = new GUIStyle();
        this.skipStyle.normal.background = (Resources.Load("Login/Offline_off") as Texture2D);
        this.skipStyle.active.background = (Resources.Load("Login/Offline_on") as Texture2D);
        this.skipStyle.hover.background = (Resources.Load("Login/Offline_on") as Texture2D);
        this.fbLoginStyle.normal.background = (Resources.Load("Login/fbk_login_off") as Texture2D);
        this.fbLoginStyle.active.background = (Resources.Load("Login/fbk_login_on") as Texture2D);
        this.fbLoginStyle.hover.background = (Resources.Load("Login/fbk_login_on") as Texture2D);
        this.popupStyle.font = this.popupFont;
        this.popupStyle.alignment = TextAnchor.MiddleLeft;
        this.popupStyle.normal.textColor = Color.white;
        // Each event is routed to its handler here, before any login can be started from OnGUI.
        FacebookManager.customRequestReceivedEvent += CustomRequestHandler;
        FacebookManager.loginSucceededEvent += loginSuccess;
        FacebookManager.loginFailedEvent += LoginFailed;
        // A non-empty saved profile name hides the login button from the first frame, leaving only
        // the offline button.
        if (PlayerPrefs.GetString("currentProfile") != string.Empty)
        {
            this.pleaseWaitBool = true;
        }
        // In the editor, authentication runs at once with fixed identifiers instead of going
        // through the Facebook plugin.
        if (Application.isEditor)
        {
            this.AuthenticateDummy();
        }
        if (PlayerProfile.playerProfile.isRegistered())
        {
        }
    }

    private void AuthenticateDummy()
    {
        PlayerProfile.playerProfile.AuthenticateThreadWFB("100000001", "100000001");
    }

    private void RegisterDummy()
    {
        PlayerProfile.playerProfile.player.fbID = "100000001";
        PlayerProfile.playerProfile.player.authKey = "100000001";
        PlayerProfile.playerProfile.RegisterThreadWFB();
    }
    
    /// <summary>
    /// Clearing pleaseWaitBool shows the login button again so the user can retry.
    /// </summary>
    private void LoginFailed(string error)
    {
        this.debugText = "Failed :(" + error;
        this.pleaseWaitBool = false;
    }

    public void iLogin()
    {
        this.debugText = "login success!";
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        FacebookAndroid.graphRequest("me", "GET", parameters);
        this.debugText = parameters.ToString();
    }

    public void CustomRequestHandler(object result)
    {
        this.debugText = "login success Part2";
        this.accessToken = FacebookAndroid.getAccessToken();
        // result must be a Hashtable, or the cast throws before any field is set.
        seperateData((Hashtable)result);
    }

    public void loginSuccess()
    {
        this.debugText = "login success!";
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        FacebookAndroid.graphRequest("me", "GET", parameters);
    }

    private void Start()
    {
    }

    /// <summary>
    /// Runs the authentication requested by seperateData at most once per request, because
    /// currentPage is reset right after the call. REGISTRATION has no action here.
    /// </summary>
    private void Update()
    {
        switch (currentPage)
        {
        case NewLogin.Page.NONE:
            break;
        case NewLogin.Page.LOGIN:
            PlayerProfile.playerProfile.AuthenticateThreadWFB(this.fbID, this.accessToken);
            currentPage = NewLogin.Page.NONE;
            break;
        case NewLogin.Page.REGISTRATION:            
            break;
        }
    }

    private void OnGUI()
    {
        // Copies the name and email once per instance, guarded by fbdataSet. A one-word name
        // leaves the last name empty.
        if (GameManager.m_instance.isLoginFacebook && !this.fbdataSet)
        {
            string[] nameParts = GameManager.m_instance.FBname.Split(new char[]
			{
				' '
			}, StringSplitOptions.RemoveEmptyEntries);
            string firstName = nameParts[0];
            // Only the first two words are used: a name of A B C gives first name A and last name
            // B.
            string lastName = nameParts.Length > 1 ? nameParts[1] : string.Empty;
            Debug.Log(firstName + lastName);
            this.fName = firstName;
            this.lName = lastName;
            this.eMail = GameManager.m_instance.FBEmailAddress;
            this.fbdataSet = true;
        }
        GUIExt.DrawTexture(new Rect(0f, 0f, 1024f, 768f), this.mainBG);
        // The button call is evaluated before the popup check, so a click is ignored while the
        // popup shows.
        if (!this.pleaseWaitBool && GUIExt.Button(new Rect(400f, 220f, 250f, 70f), string.Empty, this.fbLoginStyle) && !this.showPopup)
        {
            GameManager.m_SoundManager.PlaySFX();
            // Without network access only the popup is shown and no login starts.
            if (PlayerProfile.playerProfile.IsNetAvailable())
            {
                if (NewLogin.loginID == string.Empty)
                {
                    FacebookAndroid.init(FbAppID);
                    FacebookAndroid.loginWithRequestedPermissions(new string[]
					{
						"publish_stream",
						"email"
					});
                    this.pleaseWaitBool = true;
                    this.debugText = "login pressed";
                }
            }
            else
            {
                this.showPopup = true;
            }
        }
        // Offline play skips authentication entirely and goes straight to the MainMenu scene.
        if (GUIExt.Button(new Rect(400f, 330f, 250f, 70f), string.Empty, this.skipStyle) && !this.showPopup)
        {
            GameManager.m_SoundManager.PlaySFX();
            PlayerProfile.playerState = PlayerProfile.PlayerState.Offline;
            Application.LoadLevel("MainMenu");
        }
        if (this.showPopup)
        {
            this.popupTime += Time.deltaTime;
            GUIExt.DrawTexture(new Rect(256f, 150f, 512f, 300f), this.popupBG);
            GUIExt.Label(new Rect(356f, 192f, 400f, 100f), "No Internet Connecction", this.popupStyle);
            // Hides the popup once popupTime passes 1.5 and resets it for the next showing.
            if (this.popupTime > 1.5f)
            {
                this.showPopup = false;
                this.popupTime = 0f;
            }
        }
    }

    /// <summary>
    /// Each of these keys but email must be present, or the indexer returns null and ToString
    /// throws. Email is missing when the user declines it or the account has none.
    /// </summary>
    private void seperateData(Hashtable profile)
    {
        this.debugText = "Data Assigned";
        this.fName = profile["first_name"].ToString();
        this.lName = profile["last_name"].ToString();
        this.fbID = profile["id"].ToString();
        string fullName = profile["name"].ToString();
        // Convert.ToString turns a missing email into an empty string rather than throwing.
        NewLogin.loginID = Convert.ToString(profile["email"]);
        // Replaces the HTML hex entity for @ with the character itself.
        NewLogin.loginID = NewLogin.loginID.Replace("&#x0040;", "@");
        // Falls back to splitting the full name when first_name is empty. A one-word name leaves
        // the last name empty.
        if (this.fName == string.Empty)
        {
            // The full name must contain at least one non-space word, or nameParts[0] throws.
            string[] nameParts = fullName.Split(new char[]
			{
				' '
			}, StringSplitOptions.RemoveEmptyEntries);
            string firstName = nameParts[0];
            string lastName = nameParts.Length > 1 ? nameParts[1] : string.Empty;
            Debug.Log(firstName + lastName);
            this.fName = firstName;
            this.lName = lastName;
        }
        this.pleaseWaitBool = true;
        this.onRecievedData = true;
        // Authentication itself runs in the next Update, not here.
        NewLogin.currentPage = NewLogin.Page.LOGIN;
    }
}
