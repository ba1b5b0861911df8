using UnityEngine;
using System.Xml;
using System;

public class AchievementPopUp : MonoBehaviour 
{	
	public TextMesh dialogText;		// The Text Mesh that is being used for the dialog display
	public Transform dialogBoxBG;	// The sprite of the dialog box

	
	Transform myTransform;

	public GameObject currentActor; //The picture of the person saying the dialog

	public Texture2D[] actor_texture;
	private float triggerTime; // The time taken before the trigger is displayed

	private float deltaT;
	private float elapsedTime;
	private Vector3 position;
	private Vector3 topPosition;
	private Vector3 bottomPosition;
	
	private XmlNodeList m_list;
	int m_index;
	float totalTime;
	bool startChat;
	// Use this for initialization
	void Start()
	{
		myTransform = transform;
		// Parked at y -100 to keep it out of view until an achievement is shown.
		myTransform.localPosition = new Vector3(0,-100,0);
		
		startChat = false;
	}
	
	public void ShowAchievementPopUp(Achievement achType)
	{

		// No pop-up while the tutorial runs; the caller has already marked the achievement as
		// earned.
		if(TutorialHandler.startTutorial)
		{   
			return;
		}


		m_index = m_index;
		
		transform.localPosition = new Vector3(0,0,0);
		
		string description = achType.m_description;
		
		// "$" in a description marks a line break.
		description = description.Replace("$","\n");
		
		dialogText.text = description;
		
		// A new call while showing restarts the 3 s countdown and replaces the text.
		totalTime = triggerTime = 3.0f; // The trigger time is the time taken before the popup is hidden
		
		topPosition = myTransform.localPosition;
		topPosition.y = topPosition.y + 0.05f;
		
		bottomPosition = myTransform.localPosition;
		
		startChat = true;

		currentActor.renderer.material.mainTexture = achType.m_image;
	}

	// Update is called once per frame
	void Update()
	{
		if(!startChat)
			return;
		
		if(triggerTime>0)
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
