// Stand-in for the game's server (not the real server): answers the PHP paths the game requests (users, scores, ranks, leaderboards, game stats, the cross-promotion record and its image) over HttpListener on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace GameServerStandIn
{
	/// <summary>An answer of the server: status code, content type and body.</summary>
	public class ServerResponse
	{
		public int StatusCode = 200;
		public string ContentType = "text/plain; charset=utf-8";
		public byte[] Body = new byte[0];

		/// <summary>The body read as UTF-8 text.</summary>
		public string Text
		{
			get { return Encoding.UTF8.GetString(Body); }
		}

		public static ServerResponse FromText(string text, string contentType, int status = 200)
		{
			return new ServerResponse { StatusCode = status, ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };
		}
	}

	/// <summary>
	/// The server. Only the last segment of the path picks the answer (the host and the folders
	/// before it are ignored, so "/CommonBoard//showLeaderBoard.php" is showLeaderBoard.php), and the
	/// query string carries the arguments. Handle answers a request in-process; Start serves the same
	/// answers over HTTP on http://127.0.0.1:port/.
	/// </summary>
	public class GameServer : IDisposable
	{
		/// <summary>The score table used when a request names none (showLeaderBoard.php sends no tableName).</summary>
		public const string DefaultTable = "don2getaway";
		/// <summary>Rows a leaderboard answers when the request has no showMax.</summary>
		public const int DefaultShowMax = 50;
		/// <summary>Path of the cross-promotion image, on this same server.</summary>
		public const string PromoImagePath = "/promoApp/images/movieapp.png";
		/// <summary>
		/// Prefix of the access tokens the sign-in stand-in (FacebookAndroid.getAccessToken) hands out:
		/// the rest is base64url of "id;first;last;email". The server reads a new player's name from it,
		/// as the real one would ask the sign-in service.
		/// </summary>
		public const string StandInTokenPrefix = "standin-";

		readonly ServerStore store = new ServerStore();
		readonly byte[] promoImage = OnePixelPng(0x40, 0x80, 0xC0);
		HttpListener listener;
		Task loop;

		/// <summary>Port 0 picks a free port when Start runs.</summary>
		public GameServer(int port = 8080)
		{
			Port = port;
		}

		public int Port { get; private set; }

		/// <summary>"http://127.0.0.1:port/".</summary>
		public string BaseUrl
		{
			get { return "http://127.0.0.1:" + Port + "/"; }
		}

		public ServerStore Store
		{
			get { return store; }
		}

		/// <summary>When set, every request is reported here (e.g. Console.WriteLine).</summary>
		public Action<string> Log;

		public bool IsRunning
		{
			get { return listener != null && listener.IsListening; }
		}

		public void Start()
		{
			if (IsRunning)
				return;
			if (Port == 0)
				Port = FreePort();
			listener = new HttpListener();
			listener.Prefixes.Add(BaseUrl);
			listener.Start();
			HttpListener current = listener;
			loop = Task.Run(() => Serve(current));
		}

		public void Stop()
		{
			HttpListener current = listener;
			listener = null;
			if (current == null)
				return;
			try
			{
				current.Stop();
				current.Close();
			}
			catch (ObjectDisposedException)
			{
			}
			try
			{
				if (loop != null)
					loop.Wait(2000);
			}
			catch (AggregateException)
			{
			}
			loop = null;
		}

		public void Dispose()
		{
			Stop();
		}

		async Task Serve(HttpListener current)
		{
			while (current.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await current.GetContextAsync().ConfigureAwait(false);
				}
				catch (Exception)
				{
					// Stop closes the listener, which ends the wait with an exception.
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Answer(context));
			}
		}

		void Answer(HttpListenerContext context)
		{
			ServerResponse response;
			string pathAndQuery = context.Request.RawUrl ?? "/";
			try
			{
				response = Handle(pathAndQuery);
			}
			catch (Exception e)
			{
				response = ServerResponse.FromText("server error: " + e.Message, "text/plain; charset=utf-8", 500);
			}
			if (Log != null)
				Log(context.Request.HttpMethod + " " + pathAndQuery + " -> " + response.StatusCode);
			try
			{
				context.Response.StatusCode = response.StatusCode;
				context.Response.ContentType = response.ContentType;
				context.Response.ContentLength64 = response.Body.Length;
				context.Response.OutputStream.Write(response.Body, 0, response.Body.Length);
				context.Response.OutputStream.Close();
			}
			catch (Exception)
			{
				// The client went away; nothing to do.
			}
		}

		/// <summary>
		/// Answers one request given its path and query ("/CommonBoard/userManager.php?email=a%40b").
		/// A full URL is accepted too; its host is ignored.
		/// </summary>
		public ServerResponse Handle(string pathAndQuery)
		{
			string path = pathAndQuery ?? "/";
			if (path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				int slash = path.IndexOf('/', path.IndexOf("://", StringComparison.Ordinal) + 3);
				path = slash < 0 ? "/" : path.Substring(slash);
			}
			string query = string.Empty;
			int q = path.IndexOf('?');
			if (q >= 0)
			{
				query = path.Substring(q + 1);
				path = path.Substring(0, q);
			}
			Dictionary<string, string> args = ParseQuery(query);
			string file = path.Substring(path.LastIndexOf('/') + 1);

			if (path.Equals(PromoImagePath, StringComparison.OrdinalIgnoreCase))
				return new ServerResponse { ContentType = "image/png", Body = promoImage };

			switch (file.ToLowerInvariant())
			{
			case "usermanager.php":
				return Xml(UserManager(args));
			case "scoremanager.php":
				return Xml(ScoreManager(args));
			case "playerrank.php":
				return Xml(PlayerRank(args));
			case "leaderboard.php":
				return Xml(Leaderboard(args));
			case "showleaderboard.php":
				return Xml(ShowLeaderBoard(args));
			case "gamedata.php":
				return Xml(GameData());
			case "addgametime.php":
			case "addgamecount.php":
				store.AddGameStat(file + "?" + query);
				return Text("true");
			case "checkinternet.php":
				return Text("true");
			case "":
				// The game-stat and question-stat updates name no script (their names are empty in
				// PlayerProfile), so they arrive at the folder itself with a data argument.
				if (args.ContainsKey("data"))
				{
					store.AddGameStat(args["data"]);
					return Text("true");
				}
				break;
			}
			return ServerResponse.FromText("not found: " + path, "text/plain; charset=utf-8", 404);
		}

		// ---- userManager.php -------------------------------------------------------------------

		/// <summary>
		/// action=authenticate with fbid+auth or with email(+pass): one userdata element
		/// (AUTHENTICATION SUCCESS/FAILED, UID, F_NAME, L_NAME, EMAIL, FBID).
		/// action=register with fbid+auth (or email, fname, lname, pass): the same userdata element.
		/// No action, email=...: a user element (authenticationStatus success/failed) followed on
		/// success by the userdata element. No action, data=&lt;user email password fname lname/&gt;: a
		/// user element (registrationStatus success, or failed with message emailAlreadyRegistered; uid).
		/// </summary>
		string UserManager(Dictionary<string, string> args)
		{
			string action = Arg(args, "action").ToLowerInvariant();
			string fbId = Arg(args, "fbid");
			string auth = Arg(args, "auth");
			string email = Arg(args, "email");

			if (action == "authenticate")
			{
				ServerUser user;
				if (fbId != string.Empty)
				{
					if (auth == string.Empty)
						return Failed("userdata", "AUTHENTICATION", "missingAuthKey");
					user = store.FindByFbId(fbId);
					if (user == null)
					{
						// A player new to the server: the sign-in token vouches for the account.
						string[] account = ReadStandInToken(auth);
						if (account != null && account[0] == fbId)
							user = store.AddUser(NewFacebookUser(fbId, auth, account));
					}
					else
					{
						user.AuthKey = auth;
					}
					if (user == null)
						return Failed("userdata", "AUTHENTICATION", "unknownFacebookUser");
					return UserData(user);
				}
				if (email != string.Empty)
				{
					user = store.FindByEmail(email);
					if (user == null)
						return Failed("userdata", "AUTHENTICATION", "emailNotRegistered");
					string pass = Arg(args, "pass");
					if (pass != string.Empty && user.Password != string.Empty && user.Password != "empty" && pass != user.Password)
						return Failed("userdata", "AUTHENTICATION", "wrongPassword");
					return UserData(user);
				}
				return Failed("userdata", "AUTHENTICATION", "missingCredentials");
			}

			if (action == "register")
			{
				if (fbId != string.Empty)
				{
					ServerUser user = store.FindByFbId(fbId);
					if (user == null)
					{
						string[] account = ReadStandInToken(auth);
						if (account == null || account[0] != fbId)
							account = new string[] { fbId, string.Empty, string.Empty, string.Empty };
						user = store.AddUser(NewFacebookUser(fbId, auth, account));
					}
					else if (auth != string.Empty)
					{
						user.AuthKey = auth;
					}
					return UserData(user);
				}
				if (email != string.Empty)
				{
					ServerUser user = store.FindByEmail(email);
					if (user != null)
						return Failed("userdata", "AUTHENTICATION", "emailAlreadyRegistered", user.Uid);
					user = store.AddUser(new ServerUser
					{
						Email = email,
						Password = Arg(args, "pass"),
						FirstName = Arg(args, "fname"),
						LastName = Arg(args, "lname")
					});
					return UserData(user);
				}
				return Failed("userdata", "AUTHENTICATION", "missingCredentials");
			}

			if (args.ContainsKey("data"))
				return RegisterFromData(Arg(args, "data"));

			if (email != string.Empty)
			{
				ServerUser user = store.FindByEmail(email);
				if (user == null)
					return Element("user", "authenticationStatus", "failed", "message", "emailNotRegistered");
				return Element("user", "authenticationStatus", "success", "uid", user.Uid) + UserData(user);
			}

			return Failed("userdata", "AUTHENTICATION", "badRequest");
		}

		string RegisterFromData(string data)
		{
			XElement given;
			try
			{
				given = XElement.Parse(data);
			}
			catch (Exception)
			{
				return Element("user", "registrationStatus", "failed", "message", "invalidData");
			}
			string email = Attr(given, "email");
			if (email == string.Empty)
				return Element("user", "registrationStatus", "failed", "message", "invalidData");
			ServerUser user = store.FindByEmail(email);
			if (user != null)
				return Element("user", "registrationStatus", "failed", "message", "emailAlreadyRegistered", "uid", user.Uid);
			user = store.AddUser(new ServerUser
			{
				Email = email,
				Password = Attr(given, "password"),
				FirstName = Attr(given, "fname"),
				LastName = Attr(given, "lname")
			});
			return Element("user", "registrationStatus", "success", "uid", user.Uid);
		}

		static ServerUser NewFacebookUser(string fbId, string auth, string[] account)
		{
			return new ServerUser
			{
				FbId = fbId,
				AuthKey = auth,
				FirstName = account[1],
				LastName = account[2],
				Email = account[3]
			};
		}

		static string UserData(ServerUser user)
		{
			return Element("userdata",
				"AUTHENTICATION", "SUCCESS",
				"UID", user.Uid,
				"F_NAME", user.FirstName,
				"L_NAME", user.LastName,
				"EMAIL", user.Email,
				"FBID", user.FbId);
		}

		/// <summary>
		/// Reads a token of the sign-in stand-in: "standin-" + base64url("id;first;last;email").
		/// Returns the four fields, or null for any other token.
		/// </summary>
		public static string[] ReadStandInToken(string token)
		{
			if (string.IsNullOrEmpty(token) || !token.StartsWith(StandInTokenPrefix, StringComparison.Ordinal))
				return null;
			string b64 = token.Substring(StandInTokenPrefix.Length).Replace('-', '+').Replace('_', '/');
			while (b64.Length % 4 != 0)
				b64 += "=";
			string text;
			try
			{
				text = Encoding.UTF8.GetString(Convert.FromBase64String(b64));
			}
			catch (FormatException)
			{
				return null;
			}
			string[] parts = text.Split(';');
			string[] account = new string[4];
			for (int i = 0; i < 4; i++)
				account[i] = i < parts.Length ? parts[i].Trim() : string.Empty;
			return account[0] == string.Empty ? null : account;
		}

		// ---- scores ----------------------------------------------------------------------------

		/// <summary>
		/// action=highest (the only action the game sends; a missing action means the same) with
		/// tableName, uid, value: keeps the score, answers scoreData STATUS SUCCESS with the best SCORE
		/// and the RANK, or STATUS FAILED with a MESSAGE.
		/// </summary>
		string ScoreManager(Dictionary<string, string> args)
		{
			string action = Arg(args, "action").ToLowerInvariant();
			if (action != string.Empty && action != "highest")
				return Failed("scoreData", "STATUS", "unknownAction");
			string uid = Arg(args, "uid");
			if (store.FindByUid(uid) == null)
				return Failed("scoreData", "STATUS", "unknownUser");
			double value;
			if (!double.TryParse(Arg(args, "value"), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				return Failed("scoreData", "STATUS", "badValue");
			string table = Table(args);
			double best = store.PostScore(table, uid, value);
			RankedScore row = store.Ranking(table, false).First(r => r.User.Uid == uid);
			return Element("scoreData", "STATUS", "SUCCESS", "UID", uid, "SCORE", Number(best), "RANK", row.Rank.ToString());
		}

		/// <summary>
		/// tableName, uid: one rankData element (the first node of the answer) with STATUS SUCCESS,
		/// RANK, SCORE (best) and UID; STATUS FAILED, RANK -1, SCORE 0 when the player has no score.
		/// </summary>
		string PlayerRank(Dictionary<string, string> args)
		{
			string uid = Arg(args, "uid");
			RankedScore row = store.Ranking(Table(args), false).FirstOrDefault(r => r.User.Uid == uid);
			if (row == null)
				return Element("rankData", "STATUS", "FAILED", "RANK", "-1", "SCORE", "0", "UID", uid, "MESSAGE", store.FindByUid(uid) == null ? "unknownUser" : "noScore");
			return Element("rankData", "STATUS", "SUCCESS", "RANK", row.Rank.ToString(), "SCORE", Number(row.Score), "UID", uid);
		}

		/// <summary>
		/// tableName, showMax: leaderboard with one player element per row (rank, uid, fname, lname,
		/// name, score), best first.
		/// </summary>
		string Leaderboard(Dictionary<string, string> args)
		{
			XElement board = new XElement("leaderboard");
			foreach (RankedScore row in store.Ranking(Table(args), false).Take(ShowMax(args)))
			{
				board.Add(new XElement("player",
					new XAttribute("rank", row.Rank),
					new XAttribute("uid", row.User.Uid),
					new XAttribute("fname", row.User.FirstName),
					new XAttribute("lname", row.User.LastName),
					new XAttribute("name", row.User.FullName),
					new XAttribute("score", Number(row.Score))));
			}
			return board.ToString(SaveOptions.DisableFormatting);
		}

		/// <summary>
		/// weeklyScore (0 all-time, 1 the last seven days), uid, optional showMax: leaderboard with
		/// position elements (rank, uid, name, score, storenumber "-": the stand-in has no stores)
		/// and a playerRank element holding the uid's rank in that table, or -1.
		/// </summary>
		string ShowLeaderBoard(Dictionary<string, string> args)
		{
			bool weekly = Arg(args, "weeklyScore") == "1";
			string uid = Arg(args, "uid");
			List<RankedScore> rows = store.Ranking(Table(args), weekly);
			XElement board = new XElement("leaderboard");
			foreach (RankedScore row in rows.Take(ShowMax(args)))
			{
				board.Add(new XElement("position",
					new XAttribute("rank", row.Rank),
					new XAttribute("uid", row.User.Uid),
					new XAttribute("name", row.User.FullName),
					new XAttribute("score", Number(row.Score)),
					new XAttribute("storenumber", "-")));
			}
			RankedScore mine = rows.FirstOrDefault(r => r.User.Uid == uid);
			board.Add(new XElement("playerRank", mine == null ? "-1" : mine.Rank.ToString()));
			return board.ToString(SaveOptions.DisableFormatting);
		}

		// ---- cross-promotion -------------------------------------------------------------------

		/// <summary>
		/// data/game0 with name, aurl (Android store link), iurl (iOS store link) and imageLarge (the
		/// image on this server).
		/// </summary>
		string GameData()
		{
			XElement data = new XElement("data",
				new XElement("game0",
					new XElement("name", "Movie App"),
					new XElement("aurl", "https://play.google.com/store/apps/details?id=com.example.movieapp"),
					new XElement("iurl", "https://apps.apple.com/app/id0000000000"),
					new XElement("imageLarge", "http://127.0.0.1:" + Port + PromoImagePath)));
			return data.ToString(SaveOptions.DisableFormatting);
		}

		// ---- helpers ---------------------------------------------------------------------------

		static ServerResponse Xml(string body)
		{
			return ServerResponse.FromText(body, "text/xml; charset=utf-8");
		}

		static ServerResponse Text(string body)
		{
			return ServerResponse.FromText(body, "text/plain; charset=utf-8");
		}

		static string Failed(string element, string statusAttribute, string message, string uid = null)
		{
			XElement e = new XElement(element, new XAttribute(statusAttribute, "FAILED"), new XAttribute("MESSAGE", message));
			if (uid != null)
				e.Add(new XAttribute("UID", uid));
			return e.ToString(SaveOptions.DisableFormatting);
		}

		/// <summary>An element with attributes given as name, value pairs.</summary>
		static string Element(string name, params string[] attributes)
		{
			XElement e = new XElement(name);
			for (int i = 0; i + 1 < attributes.Length; i += 2)
				e.Add(new XAttribute(attributes[i], attributes[i + 1] ?? string.Empty));
			return e.ToString(SaveOptions.DisableFormatting);
		}

		static string Attr(XElement e, string name)
		{
			XAttribute a = e.Attribute(name);
			return a == null ? string.Empty : a.Value;
		}

		static string Arg(Dictionary<string, string> args, string name)
		{
			string value;
			return args.TryGetValue(name, out value) ? value : string.Empty;
		}

		static string Table(Dictionary<string, string> args)
		{
			string table = Arg(args, "tableName");
			return table == string.Empty ? DefaultTable : table;
		}

		static int ShowMax(Dictionary<string, string> args)
		{
			int max;
			return int.TryParse(Arg(args, "showMax"), out max) && max > 0 ? max : DefaultShowMax;
		}

		static string Number(double value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>Splits a query string; '+' is a space, as the game's escaping writes it. Names are case-insensitive.</summary>
		public static Dictionary<string, string> ParseQuery(string query)
		{
			Dictionary<string, string> args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			if (string.IsNullOrEmpty(query))
				return args;
			foreach (string pair in query.Split('&'))
			{
				if (pair == string.Empty)
					continue;
				int eq = pair.IndexOf('=');
				string name = Unescape(eq < 0 ? pair : pair.Substring(0, eq));
				string value = eq < 0 ? string.Empty : Unescape(pair.Substring(eq + 1));
				if (!args.ContainsKey(name))
					args[name] = value;
			}
			return args;
		}

		static string Unescape(string s)
		{
			try
			{
				return Uri.UnescapeDataString(s.Replace('+', ' '));
			}
			catch (Exception)
			{
				return s;
			}
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		/// <summary>A 1x1 RGBA PNG of the given colour, built here (signature, IHDR, IDAT, IEND).</summary>
		public static byte[] OnePixelPng(byte r, byte g, byte b)
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] header = new byte[13];
			WriteBigEndian(header, 0, 1);
			WriteBigEndian(header, 4, 1);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(png, "IHDR", header);
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
			{
				z.Write(new byte[] { 0, r, g, b, 255 }, 0, 5);
			}
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] length = new byte[4];
			WriteBigEndian(length, 0, (uint)data.Length);
			s.Write(length, 0, 4);
			byte[] typed = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, typed, 0);
			Array.Copy(data, 0, typed, 4, data.Length);
			s.Write(typed, 0, typed.Length);
			byte[] crc = new byte[4];
			WriteBigEndian(crc, 0, Crc32(typed));
			s.Write(crc, 0, 4);
		}

		static void WriteBigEndian(byte[] buffer, int offset, uint value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		static uint Crc32(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return crc ^ 0xFFFFFFFF;
		}
	}
}
