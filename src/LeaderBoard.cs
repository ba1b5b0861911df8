/*
 * Holds leaderboard rows as three parallel string lists: names, scores, store numbers.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaderBoard
{
	public List<string> Names = new List<string>();
	public List<string> Scores = new List<string>();
	public List<string> StoreNumbers = new List<string>();
}
