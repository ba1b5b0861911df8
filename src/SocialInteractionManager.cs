/*
 * Opens external share and store pages in the system browser: a Facebook feed dialog built with
 * NewLogin.FbAppID, a prefilled Twitter tweet and a Google Play developer listing. The Facebook
 * and Twitter posts link back to the game's share page, tagged with the social network they came
 * from.
 */
using UnityEngine;

public static class SocialInteractionManager
{
	#region Methods
	
	public static void PostToFaceBook()
	{
		string url = "https://www.facebook.com/dialog/feed?app_id=" + NewLogin.FbAppID + "&redirect_uri=http://www.facebook.com/&link=http://leaderboard.example/don2getaway/socialPost_3.php?social=FACEBOOK";
		Application.OpenURL(url);
	}

	public static void PostToTwitter()
	{
		Application.OpenURL("http://twitter.com/intent/tweet?source=webclient&text=Play%27as+@player_one%27and+make+an+amazing+escape+on+the+street+of+Berlin%27at.@GetawayRunGame%20http://leaderboard.example/don2getaway/socialPost_3.php?social=TWITTER");
	}

	public static void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ZennozaIndia");
	}
	#endregion
}
