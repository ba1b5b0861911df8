/*
 * Downloads a promotional game list as XML when the scene starts, then downloads the first game's
 * large image. Once ShowAd has been called, it shows the image full screen with try-now and
 * no-thanks buttons. Update parses the XML once its request succeeds, and LoadImages polls until
 * the image arrives. showAd is static, so ShowAd and CloseCrossPromotionalAd need no instance
 * reference.
 */
using UnityEngine;
using System.Xml;

public class CrossPromotionalAd_MovieApp : MonoBehaviour 
{
	private WWW url;
	private WWW[] gameNameWWW;
	private WWW[] gameLinkWWW;
	private WWW[] gameImageWWW;
	
	
	private string downloadedDocData;
	private string[] downloadedDocURL = new string[10];
	
	private string[] gameName = new string[10];
	private string[] gameLink = new string[10];
	private string[] gameImage = new string[10];
	private Texture2D[] images;
	
	private int imagesCount = 0;
	
	
	private GUIStyle noThanksstyle;
	private GUIStyle tryNowstyle;
	
	public GameObject prefab;
	
	private bool done = false;
	private bool imageDownloaded = false;
	public Texture2D noThanks;
	public Texture2D tryNow;
	
	private static bool showAd = false;
	
	void Awake()
	{
		GameObject.DontDestroyOnLoad(prefab);	
	}
	
	void Start () 
	{
		gameNameWWW = new WWW[10];
		gameImageWWW = new WWW[10];
		gameLinkWWW = new WWW[10];
		images = new Texture2D[10];
		noThanksstyle = new GUIStyle();
		tryNowstyle = new GUIStyle();
		// Connect to the URL where the XML document is.
		url = new WWW("http://203.0.113.10/promoApp/gameData.php");
		Debug.Log("Starting Cross Promotional Ad Download");
		noThanksstyle.normal.background = noThanks;
		noThanksstyle.active.background = noThanks;
		tryNowstyle.normal.background = tryNow;
		tryNowstyle.active.background = tryNow;
		
	}
	
	public static void ShowAd()
	{
		Debug.Log("Triggering Cross Promotional Ad");
		showAd = true;
	}
	
	public static void CloseCrossPromotionalAd()
	{
		Debug.Log("Closing Cross Promotional Ad");
		showAd = false;
	}
	
	
	// XML Reading
	private void readXml()
	{
		XmlDocument xmlDoc = new XmlDocument();   // xmlDoc is the new xml document.
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(downloadedDocData);
		
		
		 // Only the game0 entry is read. Its name, aurl and imageLarge go into slot 0 and its iurl
		 // into gameLink[1]. Each path must exist, because SelectSingleNode returns null for a
		 // missing one.
		 XmlNodeList nodeList = xmlDoc.SelectNodes("data");         // Selects the data node
		 foreach (XmlNode node in nodeList)
		 {
			 gameName[0] = node.SelectSingleNode("game" + 0 +"/name").InnerText;  // Reads the name node and inputs it into program.
			 gameLink[0] = node.SelectSingleNode("game" + 0 +"/aurl").InnerText;
			 gameImage[0] = node.SelectSingleNode("game" + 0 +"/imageLarge").InnerText;
			 gameLink[1] = node.SelectSingleNode("game" + 0 +"/iurl").InnerText;
		 
			 gameNameWWW[0] = new WWW (gameName[0]);
		
			 gameImageWWW[0] = new WWW (gameImage[0]);
			 gameLinkWWW[0] =  new WWW(gameLink[0]);
			 gameLinkWWW[1] =  new WWW(gameLink[1]);
		
			 Debug.Log(gameImage[0]);
		 }
		
	}
	
	 /// <summary>
	 /// Runs every frame. It waits until the XML has been parsed, so gameImageWWW[0] exists, then
	 /// takes the texture once and sets imageDownloaded.
	 /// </summary>
	 private void LoadImages()
	 {
		// Loads in the image that is downloaded from the internet.
		 if(!imageDownloaded)
		 {		 
			 if(done && gameImageWWW[0].isDone)
			 {
				 images[0] = gameImageWWW[0].texture; 
				 imagesCount ++;
				imageDownloaded = true;
			 }	
		 }			
	 }	
	
	void OnGUI()
	{
		if( showAd && imageDownloaded )
		{
			// Try now opens the first game's aurl link, and No thanks clears showAd. Both use
			// fixed pixel rectangles.
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), images[0],ScaleMode.StretchToFill);
			
			if (GUIExt.Button(new Rect(800, 30, 180, 60), string.Empty, tryNowstyle))
			{
				Application.OpenURL(gameLink[0]);
			}
			if (GUIExt.Button(new Rect(800, 120, 180, 60), string.Empty, noThanksstyle))
			{
				CloseCrossPromotionalAd();
			}
		}

	}
	
	void Update () 
	{
		if(url.isDone && !done)
		{
			// If the request failed, done stays false and LoadImages never takes an image, so the
			// ad cannot appear.
			if(url.error == null)
			{
				downloadedDocData = url.text;
				done = true;
				readXml();
			}
		}
		
		LoadImages();
	}	
}
