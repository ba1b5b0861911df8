// Stand-in for the game's server (not the real server): the users and scores it keeps in memory while it runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	/// <summary>A registered player.</summary>
	public class ServerUser
	{
		public string Uid = string.Empty;
		public string FbId = string.Empty;
		public string AuthKey = string.Empty;
		public string Email = string.Empty;
		public string Password = string.Empty;
		public string FirstName = string.Empty;
		public string LastName = string.Empty;

		public string FullName
		{
			get { return (FirstName + " " + LastName).Trim(); }
		}
	}

	/// <summary>One posted score.</summary>
	public class ScorePost
	{
		public string Uid;
		public double Value;
		public DateTime Time;
	}

	/// <summary>A row of a ranked table: the player's best score in the period asked for.</summary>
	public class RankedScore
	{
		public int Rank;
		public ServerUser User;
		public double Score;
		public DateTime Time;
	}

	/// <summary>
	/// Users and score tables, in memory only. Every member locks, so the listener's threads and a
	/// test may use it together.
	/// </summary>
	public class ServerStore
	{
		/// <summary>The first uid handed out. Kept well away from "1", which the leaderboard sends for a player without a uid.</summary>
		public const int FirstUid = 1001;

		readonly object sync = new object();
		readonly List<ServerUser> users = new List<ServerUser>();
		readonly Dictionary<string, List<ScorePost>> tables = new Dictionary<string, List<ScorePost>>(StringComparer.OrdinalIgnoreCase);
		readonly List<string> gameStats = new List<string>();
		int nextUid = FirstUid;

		/// <summary>The clock used to stamp scores and cut the weekly table; tests may replace it.</summary>
		public Func<DateTime> Now = () => DateTime.UtcNow;

		public IReadOnlyList<ServerUser> Users
		{
			get { lock (sync) return users.ToList(); }
		}

		public ServerUser FindByUid(string uid)
		{
			lock (sync) return users.FirstOrDefault(u => u.Uid == uid);
		}

		public ServerUser FindByEmail(string email)
		{
			if (string.IsNullOrEmpty(email))
				return null;
			lock (sync) return users.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
		}

		public ServerUser FindByFbId(string fbId)
		{
			if (string.IsNullOrEmpty(fbId))
				return null;
			lock (sync) return users.FirstOrDefault(u => u.FbId == fbId);
		}

		/// <summary>Adds a user and gives it the next uid.</summary>
		public ServerUser AddUser(ServerUser user)
		{
			lock (sync)
			{
				user.Uid = (nextUid++).ToString();
				users.Add(user);
				return user;
			}
		}

		public void AddGameStat(string data)
		{
			lock (sync) gameStats.Add(data ?? string.Empty);
		}

		/// <summary>Records a posted score; returns the player's best score in that table.</summary>
		public double PostScore(string table, string uid, double value)
		{
			lock (sync)
			{
				List<ScorePost> posts;
				if (!tables.TryGetValue(table, out posts))
				{
					posts = new List<ScorePost>();
					tables[table] = posts;
				}
				posts.Add(new ScorePost { Uid = uid, Value = value, Time = Now() });
				return posts.Where(p => p.Uid == uid).Max(p => p.Value);
			}
		}

		/// <summary>
		/// The table ranked by each player's best score (highest first, earlier score first on a tie).
		/// With weekly set, only scores of the last seven days count.
		/// </summary>
		public List<RankedScore> Ranking(string table, bool weekly)
		{
			lock (sync)
			{
				List<ScorePost> posts;
				if (!tables.TryGetValue(table, out posts))
					return new List<RankedScore>();
				DateTime from = weekly ? Now().AddDays(-7) : DateTime.MinValue;
				List<RankedScore> rows = posts
					.Where(p => p.Time >= from)
					.GroupBy(p => p.Uid)
					.Select(g => g.OrderByDescending(p => p.Value).ThenBy(p => p.Time).First())
					.OrderByDescending(p => p.Value).ThenBy(p => p.Time)
					.Select(p => new RankedScore { User = users.FirstOrDefault(u => u.Uid == p.Uid), Score = p.Value, Time = p.Time })
					.Where(r => r.User != null)
					.ToList();
				for (int i = 0; i < rows.Count; i++)
					rows[i].Rank = i + 1;
				return rows;
			}
		}

		/// <summary>Forgets every user, score and stat.</summary>
		public void Clear()
		{
			lock (sync)
			{
				users.Clear();
				tables.Clear();
				gameStats.Clear();
				nextUid = FirstUid;
			}
		}
	}
}
