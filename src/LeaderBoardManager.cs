/*
 * Lazily created single instance holding global and weekly boards. Init starts a WWW request for
 * the global URL, and ReadContent then checks whether it finished, so Init must run first, since
 * link_Global is null until then.
 */
using UnityEngine;

public class LeaderBoardManager
{
	private string Url_Global = string.Empty;
	private string Url_Series_Shuffle = string.Empty;
	private string Url_Crack_The_Code = string.Empty;
	private string Url_Puzzle_3 = string.Empty;
	private string Url_Puzzle_4 = string.Empty;
	private string Url_State = string.Empty;
	
	private WWW link_Global;
	private WWW link_Series_Shuffle;
	private WWW link_Crack_The_Code;
	private WWW link_Puzzle_3;
	private WWW link_Puzzle_4;
	private WWW link_State;
	
	private static LeaderBoardManager instance;
	
	public LeaderBoard Global = new LeaderBoard();
	public LeaderBoard Weekly = new LeaderBoard();
	
	public static LeaderBoardManager GetInstance()
	{
		if(instance == null)
		{
			instance = new LeaderBoardManager();
		}
		return instance;
	}
	
	public bool Init()
	{
		link_Global = new WWW(Url_Global);
        return true;		
	}
	
	public bool ReadContent()
	{
		ReadGlobal();
		return true;
	}
	
	private void ReadGlobal()
	{
		// The request counts as complete only when it is done and its progress is 1.
		if(link_Global.isDone && link_Global.progress == 1)
		{
		}
	}
	
	/// <summary>
	/// Empties both the Global and the Weekly boards.
	/// </summary>
	public void DeleteGlobal()
	{
		Global.Names.Clear();
		Global.Scores.Clear();
		Global.StoreNumbers.Clear();
		
		Weekly.Names.Clear();
		Weekly.Scores.Clear();
		Weekly.StoreNumbers.Clear();
	}
}
