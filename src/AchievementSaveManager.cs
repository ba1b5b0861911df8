/*
 * Static wrappers that store and read named integer counters in PlayerPrefs, one Set/Get pair per
 * counter. Each pair shares a fixed string key equal to its method suffix. The class holds no
 * state, so every call goes straight to PlayerPrefs and values persist across sessions on the
 * device.
 */
using UnityEngine;

public class AchievementSaveManager 
{
	public static void SetSorryMyBad(int val)
	{
		// PlayerPrefs keeps writes in memory until Unity saves them on quit or on an explicit
		// PlayerPrefs.Save call, so a crash can lose recent values.
		PlayerPrefs.SetInt("SorryMyBad",val);
	}
	
	public static int GetSorryMyBad()
	{
		// A key that was never written returns 0, so on a fresh install every counter reads as
		// zero.
		return PlayerPrefs.GetInt("SorryMyBad");
	}
	
	public static void SetSorryImBad(int val)
	{
		PlayerPrefs.SetInt("SorryImBad",val);
	}
	
	public static int GetSorryImBad()
	{
		return PlayerPrefs.GetInt("SorryImBad");
	}
	
	public static void SetNotSorry(int val)
	{
		PlayerPrefs.SetInt("NotSorry",val);
	}
	
	public static int GetNotSorry()
	{
		return PlayerPrefs.GetInt("NotSorry");
	}
	
	public static void SetSpar(int val)
	{
		PlayerPrefs.SetInt("Spar",val);
	}
	
	public static int GetSpar()
	{
		return PlayerPrefs.GetInt("Spar");
	}
	
	public static void SetSalute(int val)
	{
		PlayerPrefs.SetInt("Salute",val);
	}
	
	public static int GetSalute()
	{
		return PlayerPrefs.GetInt("Salute");
	}
	
	/// <summary>
	/// Keys are plain case-sensitive strings; changing one in only the setter or only the getter
	/// makes the pair read and write different entries.
	/// </summary>
	public static void SetIMDon(int val)
	{
		PlayerPrefs.SetInt("IMDon",val);
	}
	
	public static int GetIMDon()
	{
		return PlayerPrefs.GetInt("IMDon");
	}
	
	public static void SetTrouble(int val)
	{
		PlayerPrefs.SetInt("Trouble",val);
	}
	
	public static int GetTrouble()
	{
		return PlayerPrefs.GetInt("Trouble");
	}
	
	public static void SetTan(int val)
	{
		PlayerPrefs.SetInt("Tan",val);
	}
	
	public static int GetTan()
	{
		return PlayerPrefs.GetInt("Tan");
	}
	
	public static void SetSunburn(int val)
	{
		PlayerPrefs.SetInt("Sunburn",val);
	}
	
	public static int GetSunburn()
	{
		return PlayerPrefs.GetInt("Sunburn");
	}
	
	public static void SetNature(int val)
	{
		PlayerPrefs.SetInt("Nature",val);
	}
	
	public static int GetNature()
	{
		return PlayerPrefs.GetInt("Nature");
	}
	
	public static void SetLover(int val)
	{
		PlayerPrefs.SetInt("Lover",val);
	}
	
	public static int GetLover()
	{
		return PlayerPrefs.GetInt("Lover");
	}
	
	public static void SetHoarder(int val)
	{
		PlayerPrefs.SetInt("Hoarder",val);
	}
	
	public static int GetHoarder()
	{
		return PlayerPrefs.GetInt("Hoarder");
	}
	
	public static void SetMoney(int val)
	{
		// Setting replaces the stored value and does not add to it, so to accumulate, callers must
		// read, add and write back.
		PlayerPrefs.SetInt("Money",val);
	}
	
	public static int GetMoney()
	{
		return PlayerPrefs.GetInt("Money");
	}
	
	public static void SetLikeMoney(int val)
	{
		PlayerPrefs.SetInt("LikeMoney",val);
	}
	
	public static int GetLikeMoney()
	{
		return PlayerPrefs.GetInt("LikeMoney");
	}
	
	public static void SetEat(int val)
	{
		PlayerPrefs.SetInt("Eat",val);
	}
	
	public static int GetEat()
	{
		return PlayerPrefs.GetInt("Eat");
	}
	
	public static void SetDrifter(int val)
	{
		PlayerPrefs.SetInt("Drifter",val);
	}
	
	public static int GetDrifter()
	{
		return PlayerPrefs.GetInt("Drifter");
	}
	
	public static void SetSurvivor(int val)
	{
		PlayerPrefs.SetInt("Survivor",val);
	}
	
	public static int GetSurvivor()
	{
		return PlayerPrefs.GetInt("Survivor");
	}
	
	public static void SetAlmost(int val)
	{
		PlayerPrefs.SetInt("Almost",val);
	}
	
	public static int GetAlmost()
	{
		return PlayerPrefs.GetInt("Almost");
	}
	
	public static void SetGetaway(int val)
	{
		PlayerPrefs.SetInt("Getaway",val);
	}
	
	public static int GetGetaway()
	{
		return PlayerPrefs.GetInt("Getaway");
	}
}
