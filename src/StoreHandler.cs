using UnityEngine;
using System.Xml;

public class StoreHandler : MonoBehaviour {
	
	XmlNodeList m_list;
	public GameObject totalCoins;
	
	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Fields are cleared at once and filled two seconds later; Reset's CancelInvoke stops a
	/// pending fill if the object is disabled first.
	/// </summary>
	void OnEnable()
	{
		Reset();
		Invoke("Initialize", 2);
	}
	
	void OnDisable()
	{
		Reset(); 
	}
	
	void Reset()
	{
		for(int i = 0; i < transform.GetChildCount(); i++)
		{
			// Each child must have _txtCoins, _txtDollars and _txtDescription children with
			// TextMesh components.
			transform.GetChild(i).Find("_txtCoins").GetComponent<TextMesh>().text = string.Empty;
			transform.GetChild(i).Find("_txtDollars").GetComponent<TextMesh>().text = string.Empty;
			transform.GetChild(i).Find("_txtDescription").GetComponent<TextMesh>().text = string.Empty;
			totalCoins.GetComponent<TextMesh>().text = string.Empty;
		}
		CancelInvoke();
	}
	
	void Initialize()
	{
		TextAsset textAsset = Resources.Load("XML/StoreFile") as TextAsset;
	 
		if(textAsset != null) {
		    // initialize an XmlDocument variable, which will be our reader for the file.
		    XmlDocument xmlDoc = new XmlDocument();
		    
		    // Load the text into our XmlDocument variable
		    xmlDoc.LoadXml(textAsset.text);
		     
		    // Retrieve a list of all the nodes corresponding to "store" tags in the xml file.
		    m_list = xmlDoc.SelectNodes("DON/STOREBOX/store");
		 
		}
		
		
		// Needs at least as many store entries as children; m_list stays null if the file is
		// missing.
		for(int i = 0; i < transform.GetChildCount(); i++)
		{
			transform.GetChild(i).Find("_txtCoins").GetComponent<TextMesh>().text = m_list[i].Attributes.GetNamedItem("storeText").Value ;
			transform.GetChild(i).Find("_txtDollars").GetComponent<TextMesh>().text = m_list[i].Attributes.GetNamedItem("price").Value;
			string desc = m_list[i].Attributes.GetNamedItem("description").Value;
			// A "$" in the description stands for a line break.
			desc = desc.Replace("$", "\n");
			transform.GetChild(i).Find("_txtDescription").GetComponent<TextMesh>().text = desc;
		}
		
		// Shows 0 when overallCoins was never saved.
		totalCoins.GetComponent<TextMesh>().text = "TOTAL COINS:" + PlayerPrefs.GetInt("overallCoins").ToString();
	}
}
