/*
 * Shows scrolling credits. Start builds one hidden GUIText per Header or Names element of an XML
 * resource, parented under CreditsList. Update raises CreditsList each frame, shows entries above
 * 0.2, hides them above 0.8, and snaps back once the last entry passes 0.8. The main menu handler
 * is flagged as on the credit page until the back button clears the flag and destroys this object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

using UnityEngine;

public class CreditsScreen : MonoBehaviour {

	private List<GUIText> 	creditsList;
	public GUIText  creditPref, creditPrefSD;
	public GameObject CreditsList;
	
	private float	moveTimer;
	
	private Texture2D BackButtonON, BackButtonOFF;			// back button textures
	private GUIStyle BackButtonStyle;						// back button style
	
	private MainMenuEvtHandler _mainMenuEvtHandler;
	
	// Use this for initialization
	void Start () {
		creditsList = new List<GUIText>();
		loadCredits("XML/CreditsFile");
		BackButtonStyle = new GUIStyle();
        BackButtonStyle.normal.background = Resources.Load ("Buttons/Back_off") as Texture2D;
        BackButtonStyle.active.background = Resources.Load ("Buttons/Back_on") as Texture2D;
		BackButtonStyle.hover.background = Resources.Load ("Buttons/Back_on") as Texture2D;
		_mainMenuEvtHandler = GameObject.Find("InputHandler").GetComponent<MainMenuEvtHandler>();
		_mainMenuEvtHandler.isCreditPage = true;
	}
	
	// Update is called once per frame
	void Update () {
		moveTimer += Time.deltaTime;
		// The speed is per frame, not per second: 0.002 a frame is 0.12 a second at 60 frames per
		// second.
		CreditsList.transform.position = new Vector3(CreditsList.transform.position.x,CreditsList.transform.position.y+0.002f , 0.0f);

		for(int i=0; i<creditsList.Count; i++)
		{
			// The 0.8 check runs after the 0.2 check, so an entry at or above 0.8 always ends the
			// pass hidden.
			if(creditsList[i].transform.position.y >= 0.2f)
			{
				creditsList[i].gameObject.active = true;	
			}
			if(creditsList[i].transform.position.y >= 0.8f)
			{
				creditsList[i].gameObject.active = false;	
				// The reset waits for the entry listed last in the XML, so that entry should be
				// the lowest one on screen.
				if(i == creditsList.Count-1)
				{
					Reset();	
				}
			}	
		}

		
	}
	
	private void Reset()
	{
		CreditsList.transform.localPosition = new Vector3(0.0f,0.0f,0f);
	}
	
	/// <summary>
	/// Returns false when the resource cannot be loaded. Text comes from the string attribute and
	/// positions from posX and posY, parsed with the invariant culture so a dot is the decimal
	/// separator.
	/// </summary>
	public bool loadCredits(string fileName)
	{
		TextAsset txtAsset = Resources.Load(fileName) as TextAsset;
		if(!txtAsset)
		{			
			return false;
		}
		XmlTextReader txtReader = new XmlTextReader(new System.IO.StringReader(txtAsset.text));
		// With the resolvers nulled, the XML cannot pull in external entities or DTDs.
		txtReader.XmlResolver = null;
 		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		try
		{
			xmlDoc.Load(txtReader);
		}
		catch(System.Exception e)
		{
			if(xmlDoc == null)
			{
				Console.WriteLine("Failed to read" + fileName);
				return false;
			}
		}
		//Parse the header and names nodes
		XmlElement rootNode = xmlDoc.DocumentElement;
		for(XmlElement node = rootNode.FirstChild as XmlElement; node != null; node = node.NextSibling as XmlElement)
		{
			if(node.Name == "Header")
			{
				string	name = node.GetAttribute("string");				
				
				GUIText newButton;
				
				// Screens up to 480 pixels wide use creditPrefSD and wider ones use creditPref.
				// Headers are yellow and names are white.
				if(Screen.width <= 480)
				{
					newButton = (GUIText)Instantiate(creditPrefSD);
				}
				else
				{
					newButton = (GUIText)Instantiate(creditPref);
				}
								
				newButton.guiText.material.color = Color.yellow;
				float x = float.Parse(node.GetAttribute("posX"), CultureInfo.InvariantCulture);
				float y = float.Parse(node.GetAttribute("posY"), CultureInfo.InvariantCulture);
				newButton.transform.localPosition = new Vector3(x,y,0.0f);
				newButton.text = name;
				
				newButton.transform.parent = CreditsList.transform;
				newButton.gameObject.active = false;
				creditsList.Add(newButton);
			}	
			else if(node.Name == "Names")
			{
				string	name = node.GetAttribute("string");
				
				GUIText newButton;
				
				if(Screen.width <= 480)
				{
					newButton = (GUIText)Instantiate(creditPrefSD);
				}
				else
				{
					newButton = (GUIText)Instantiate(creditPref);
				}
		
				
				float x = float.Parse(node.GetAttribute("posX"), CultureInfo.InvariantCulture);
				float y = float.Parse(node.GetAttribute("posY"), CultureInfo.InvariantCulture);
				newButton.transform.localPosition = new Vector3(x,y,0.0f);
				newButton.guiText.material.color = Color.white;
				newButton.text = name;				
				
				newButton.transform.parent = CreditsList.transform;
				newButton.gameObject.active = false;
				creditsList.Add(newButton);
			}
		}
		return true;
	}
	
	void OnGUI()
	{
		if (GUIExt.Button(new Rect(20, 20, 60, 50), string.Empty, BackButtonStyle))
		{
			_mainMenuEvtHandler.isCreditPage = false;
			Destroy(this.gameObject);
		}
	}
}
