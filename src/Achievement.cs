/*
 * Serializable record for one achievement, filled in the Inspector and found by m_Name in
 * AchievementManager, plus a shared text table that the achievements list reads by index.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Achievement
{
	public AchievementName m_Name;
	public string m_Dessription; 
	
	public string m_openfeintID;
	public string m_description;
	
	public Texture2D m_image;
	/// <summary>
	/// Set true by AchievementManager.PostAchievement when earned; AchievementsScroll then draws
	/// that row with its unlocked material.
	/// </summary>
	public bool m_locked;
	
	
	/// <summary>
	/// Read by position, row i beside achievements[i], so its order must follow the achievements
	/// array.
	/// </summary>
	public static string[] DescriptionName = new string[]
	{
		"Take down one car",
		"Take down 50 cars",
		"Take down 150 cars",
		"Take down 250 cars",
		"Complete one circuit of the city",
		"Complete 2 circuits of the city",
		"Play the game once",
		"Get to the beach",
		"Get to the beach 20 times",
		"Get to the forest",
		"Get to the forest 15 times",
		"Play the game once",
		"Get to the beach",
		"Get to the beach 20 times",
		"Get to the forest 15 times",
		"Get to the forest",
		"Play the game once",
		"Get to the beach",
		"Get to the beach 20 times",
		"Get to the forest 15 times",
		"Get to the forest",
	};
}
