/*
 * Looks up achievements by name, marks them earned and announces them in two ways: through the
 * player's popup, and through up to three stacked on-screen slots that clear together after three
 * seconds. PostAchievement is the entry point. It finds the entry with GetAchievement, flags it,
 * fills a free slot through DisplayAchievement and adds its description to a comma-joined summary
 * string. While the first slot is filled, Update advances the shared timer with
 * GameController.deltaTime.
 */
using UnityEngine;
using System;

public class AchievementManager : MonoBehaviour 
{
	//INPUT
	public Achievement[] achievements;

	//OUTPUT
	[HideInInspector]
	public Achievement presentAchievement;
	/// <summary>
	/// The three display slots fill in order, and their rects stack down the right screen edge at y
	/// 0, 64 and 128.
	/// </summary>
	Achievement currentAchievement;
	Achievement currentAchievement2;
	Achievement currentAchievement3;
	
	AudioSource achievementAlert;
	float achievementDisplayTime = 3.0f;
	float displayTime;
	Rect displayRect;
	Rect displayRect2;
	Rect displayRect3;
	GameObject e_object;

	public bool postedonFB;

	String achievement_name = String.Empty;
	String achievement_name2 = String.Empty;
	String achievement_name3 = String.Empty;
	String achievement_names = String.Empty;

	void Start()
	{
		currentAchievement = null;
		currentAchievement2 = null;
		currentAchievement3 = null;
	}

	void DisplayAchievement(Achievement achievement)
	{
		if(achievement != null && achievement.m_image != null)
		{
			// Each new post restarts the shared timer, so earlier slots stay up until three
			// seconds after the latest one; a post while all three slots are full gets no slot.
			displayTime = 0;			
			if(currentAchievement == null)
			{
				currentAchievement = achievement;
				displayRect = new Rect(Screen.width - currentAchievement.m_image.width,0,currentAchievement.m_image.width, currentAchievement.m_image.height);
			}
			else if(currentAchievement2 == null)
			{
				currentAchievement2 = achievement;
				displayRect2 = new Rect(Screen.width - currentAchievement2.m_image.width, 64,currentAchievement2.m_image.width, currentAchievement2.m_image.height);
			}
			else if(currentAchievement3 == null)
			{
				currentAchievement3 = achievement;
				displayRect3 = new Rect(Screen.width - currentAchievement3.m_image.width, 128,currentAchievement3.m_image.width, currentAchievement3.m_image.height);
			}
		}
	}
	
	public void PostAchievement(AchievementName a_name)
	{
		Achievement a = GetAchievement(a_name);
		// Unknown names stop here with no popup and no change of state.
		if(a == null)
			return;
		a.m_locked = true;

		presentAchievement = a;
		GameController.m_playerRef.achivementPopUp.ShowAchievementPopUp(presentAchievement);
			

		if(a != null)
		{
			
			//UNITY IOS NATIVE DISPLAY
			DisplayAchievement(a);

			//POSTING TO FB
			postedonFB = true;

			// Each description goes into the first empty of three name slots; the filled slots are
			// then joined with ", " into achievement_names.
			if(achievement_name == String.Empty)
			{
				achievement_name = a.m_description;
			}
			else if (achievement_name2 == String.Empty)
			{
				achievement_name2 = a.m_description;
			}
			else if (achievement_name3 == String.Empty)
			{
				achievement_name3 = a.m_description;
			}


			if(achievement_name != String.Empty && achievement_name2 != String.Empty && achievement_name3 != String.Empty)
			{
				achievement_names = achievement_name + ", " + achievement_name2 + ", " + achievement_name3;
			}
			else if(achievement_name != String.Empty && achievement_name2 != String.Empty)
			{
				achievement_names = achievement_name + ", " + achievement_name2;
			}
			else if(achievement_name != String.Empty)
			{
				achievement_names = achievement_name;
			}
				
		}

	}
	
	/// <summary>
	/// Linear search that returns the first entry whose m_Name matches, so later duplicates are
	/// never found; returns null when nothing matches.
	/// </summary>
	Achievement GetAchievement(AchievementName a_name)
	{
		int length = achievements.Length;
				
		for(int i = 0; i < length; i++)
		{		
			if(achievements[i].m_Name == a_name)
			{
				return achievements[i];
			}
		}
		
		//no achievement with specified name found
		return null;
	}
	
	
	void OnGUI()
	{			
	}
	
	void Update()
	{			
		if(currentAchievement != null)
		{
			displayTime += GameController.deltaTime;
			if(displayTime >= achievementDisplayTime)
			{
				// All three slots clear at once, so a second or third achievement can vanish
				// before its own three seconds are up.
				currentAchievement = null;
				currentAchievement2 = null;
				currentAchievement3 = null;
			}				
		}
	}
}
