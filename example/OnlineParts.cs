using UnityEngine;

/// <summary>
/// The main menu's online parts: the leaderboard panel's objects and the cross-promotion ad.
/// </summary>
public static class OnlineParts
{
	/// <summary>
	/// Fills the main menu's LeaderBoardGroup with what the leaderboard code looks up.
	/// </summary>
	public static void AddLeaderBoard(Transform leaderBoardGroup)
	{
	}
}
