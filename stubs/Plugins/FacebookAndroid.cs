// Stand-in for the Facebook Android plugin (not the real plugin): signs in the test account named by the engine setting "FacebookAccount" ("id;first;last;email"), answers the graph request "me" with that account, and fails the login without the setting; results arrive through FacebookManager's events on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class FacebookAndroid
{
	/// <summary>The engine setting that holds the test account: "id;first;last;email".</summary>
	public const string AccountSetting = "FacebookAccount";
	/// <summary>
	/// Access tokens handed out start with this; the rest is base64url of "id;first;last;email", so
	/// the game-server stand-in can read the account from the token.
	/// </summary>
	public const string TokenPrefix = "standin-";

	/// <summary>A signed-in account.</summary>
	public class Account
	{
		public string id = string.Empty;
		public string firstName = string.Empty;
		public string lastName = string.Empty;
		public string email = string.Empty;

		public string name
		{
			get { return (firstName + " " + lastName).Trim(); }
		}
	}

	static readonly object sync = new object();
	static string appId;
	static Account session;
	static int loginRequests;

	/// <summary>Starts the plugin with the app id. Noted only.</summary>
	public static void init(string appId)
	{
		FacebookAndroid.appId = appId;
		Debug.Log("[Facebook stand-in] init " + appId);
	}

	/// <summary>
	/// Signs in the account of the "FacebookAccount" setting: loginSucceededEvent follows on a later
	/// frame. Without the setting (or without init, or with the network unreachable)
	/// loginFailedEvent follows instead.
	/// </summary>
	public static void loginWithRequestedPermissions(string[] permissions)
	{
		lock (sync)
			loginRequests++;
		string wanted = permissions == null ? string.Empty : string.Join(",", permissions);
		Debug.Log("[Facebook stand-in] login requested, permissions: " + wanted);

		string error = null;
		Account account = null;
		if (appId == null)
			error = "init was not called";
		else if (Application.internetReachability == NetworkReachability.NotReachable)
			error = "no network connection";
		else
		{
			account = ParseAccount(UnityHost.Engine.Setting(AccountSetting));
			if (account == null)
				error = "no test account (setting " + AccountSetting + " is not set)";
		}

		if (account != null)
		{
			session = account;
			Debug.Log("[Facebook stand-in] logged in as " + account.name + " (" + account.id + ")");
			PluginCallbacks.Post(FacebookManager.RaiseLoginSucceeded);
		}
		else
		{
			session = null;
			Debug.Log("[Facebook stand-in] login failed: " + error);
			PluginCallbacks.Post(() => FacebookManager.RaiseLoginFailed(error));
		}
	}

	/// <summary>
	/// Asks the graph for a path. "me" answers customRequestReceivedEvent with a Hashtable of id,
	/// first_name, last_name, name and email (no email key for an account without one) on a later
	/// frame; any other path, or no session, answers customRequestFailedEvent.
	/// </summary>
	public static void graphRequest(string graphPath, string httpMethod, Dictionary<string, string> parameters)
	{
		Debug.Log("[Facebook stand-in] graph request " + httpMethod + " " + graphPath);
		Account account = session;
		string path = (graphPath ?? string.Empty).Trim('/');
		if (account == null)
		{
			PluginCallbacks.Post(() => FacebookManager.RaiseCustomRequestFailed("not logged in"));
			return;
		}
		if (path != "me")
		{
			PluginCallbacks.Post(() => FacebookManager.RaiseCustomRequestFailed("graph path not supported by the stand-in: " + graphPath));
			return;
		}
		Hashtable me = new Hashtable();
		me["id"] = account.id;
		me["first_name"] = account.firstName;
		me["last_name"] = account.lastName;
		me["name"] = account.name;
		if (account.email != string.Empty)
			me["email"] = account.email;
		PluginCallbacks.Post(() => FacebookManager.RaiseCustomRequestReceived(me));
	}

	/// <summary>The session's access token ("standin-" + base64url of "id;first;last;email"), or "" without a session.</summary>
	public static string getAccessToken()
	{
		Account account = session;
		if (account == null)
			return string.Empty;
		string text = account.id + ";" + account.firstName + ";" + account.lastName + ";" + account.email;
		return TokenPrefix + Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
	}

	/// <summary>Reads "id;first;last;email"; null when the text is empty or has no id.</summary>
	public static Account ParseAccount(string text)
	{
		if (string.IsNullOrEmpty(text) || text.Trim() == string.Empty)
			return null;
		string[] parts = text.Split(';');
		Account account = new Account();
		account.id = parts[0].Trim();
		account.firstName = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		account.lastName = parts.Length > 2 ? parts[2].Trim() : string.Empty;
		account.email = parts.Length > 3 ? parts[3].Trim() : string.Empty;
		return account.id == string.Empty ? null : account;
	}

	public static int LoginRequestCount
	{
		get { lock (sync) return loginRequests; }
	}

	/// <summary>Signs out, forgets init and the notes (for tests).</summary>
	public static void TestReset()
	{
		lock (sync)
		{
			loginRequests = 0;
		}
		appId = null;
		session = null;
	}
}
