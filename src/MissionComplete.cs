/*
 * Shows one line of dialog at a time for three seconds. Start loads the dialog nodes from the
 * XML/Dialogs resource and moves the box to local y -100. ChangeDialog picks a node by index,
 * turns each $ into a line break, moves the box to the origin and starts a countdown. Update
 * counts down using GameController.deltaTime and then moves the box back to y -100.
 */
using UnityEngine;
using System.Xml;

public class MissionComplete : MonoBehaviour 
{
	public TextMesh dialogText;
	public Transform dialogBoxBG;
	
	private Transform myTransform;	
	public GameObject currentActor;
	public Texture2D[] actor_texture;
	
	float triggerTime;
	float deltaT;
	float elapsedTime;
	Vector3 position;
	Vector3 topPosition;
	Vector3 bottomPosition;
	XmlNodeList m_list;
	int m_index;
	float totalTime;
	
	private bool startChat;	
	
	void Start () 
	{
		myTransform = transform;
		TextAsset xmlLevelLoader = Resources.Load("XML/Dialogs") as TextAsset;
										
		if(xmlLevelLoader != null)
		{
			XmlDocument tempDoc = new XmlDocument();
			tempDoc.LoadXml(xmlLevelLoader.text);
			m_list = tempDoc.SelectNodes("DON/DIALOGS/dialog");
		}

		myTransform.localPosition = new Vector3(0,-100,0);
		startChat = false;
	}
	
	public void ChangeDialog(int m_index)
	{
		// No dialog is shown while the tutorial runs.
		if(TutorialHandler.startTutorial) return;

		this.m_index = m_index;	
		transform.localPosition = new Vector3(0,0,0);
		
		string tempDialog =  m_list[m_index].Attributes.GetNamedItem("dialogtext").Value;		
		tempDialog =tempDialog.Replace("$","\n");		
		dialogText.text = tempDialog;			
		
		// Only triggerTime counts down.
		totalTime = triggerTime = 3.0f;
		
		topPosition = myTransform.localPosition;
		topPosition.y += 0.05f;
		bottomPosition = myTransform.localPosition;
				
		startChat = true;
	}
	
	void Update () 
	{	
		if(!startChat) return;

		if(triggerTime > 0)
		{
			triggerTime -= GameController.deltaTime;
		}
		else
		{
			startChat = false;
			myTransform.localPosition = new Vector3(0,-100,0);	
		}
	}	
}
