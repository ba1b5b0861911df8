using UnityEngine;
using UnityHost;

/// <summary>
/// The main menu's online parts: the leaderboard panel's objects and the cross-promotion ad.
/// </summary>
public static class OnlineParts
{
	const float Z = MainMenuScene.Z;
	
	/// <summary>
	/// Fills the main menu's LeaderBoardGroup with what the leaderboard code looks up: the 3D list
	/// (LeaderBoardScroll with its row prefab, headings and the player's name, rank and score) and
	/// the GUI tables (LeaderBoardMono, global and weekly tabs).
	/// </summary>
	public static void AddLeaderBoard(Transform leaderBoardGroup)
	{
		GameObject row = Engine.Prefab("LB_Row");
		row.AddComponent<LeaderBoardPanel>();
		LeaderBoardPanel panel = row.GetComponent<LeaderBoardPanel>();
		using(Engine.PrefabScope())
		{
			panel.mRank = Text("LB_Rank", row.transform, new Vector3(-200, 0, 0), string.Empty);
			panel.mName = Text("LB_Name", row.transform, Vector3.zero, string.Empty);
			panel.mScore = Text("LB_Score", row.transform, new Vector3(200, 0, 0), string.Empty);
		}
		GameObject scrollObj = Scenes.Obj("LB_Scroll", leaderBoardGroup, typeof(BoxCollider), typeof(LeaderBoardScroll));
		scrollObj.layer = 24;
		scrollObj.transform.localPosition = new Vector3(0, 0, Z);
		scrollObj.GetComponent<BoxCollider>().size = new Vector3(600, 150, 1);
		scrollObj.GetComponent<BoxCollider>().center = new Vector3(0, -50, 0);
		LeaderBoardScroll scroll = scrollObj.GetComponent<LeaderBoardScroll>();
		scroll.lb_Pref = row;
		scroll.lbHeadings_Pref = Scenes.Obj("LB_Headings", leaderBoardGroup);
		scroll.lbHeadings_Pref.transform.localPosition = new Vector3(0, 45, Z);
		Text("LB_HeadRank", scroll.lbHeadings_Pref.transform, new Vector3(-200, 0, 0), "Rank");
		Text("LB_HeadName", scroll.lbHeadings_Pref.transform, Vector3.zero, "Player");
		Text("LB_HeadScore", scroll.lbHeadings_Pref.transform, new Vector3(200, 0, 0), "Miles");
		scroll.playerName = Text("LB_PlayerName", leaderBoardGroup, new Vector3(0, -140, Z), string.Empty);
		scroll.playerRank = Text("LB_PlayerRank", leaderBoardGroup, new Vector3(-200, -140, Z), string.Empty);
		scroll.playerScore = Text("LB_PlayerScore", leaderBoardGroup, new Vector3(200, -140, Z), string.Empty);
		Scenes.Obj("LB_Tables", leaderBoardGroup, typeof(LeaderBoardMono));
		GUI.skin.box.hover.background = Scenes.Texture("LB_Header");
	}
	
	/// <summary>
	/// The cross-promotion ad: downloads its XML and image when the menu starts; key P shows it.
	/// </summary>
	public static void AddCrossPromotion()
	{
		GameObject go = Scenes.Obj("CrossPromotionalAd", null, typeof(CrossPromotionalAd_MovieApp), typeof(CrossPromotionKey));
		CrossPromotionalAd_MovieApp ad = go.GetComponent<CrossPromotionalAd_MovieApp>();
		ad.prefab = Engine.Prefab("CrossPromotionalAdPrefab");
		ad.tryNow = Scenes.Texture("Try_now");
		ad.noThanks = Scenes.Texture("No_thanks");
	}
	
	static GameObject Text(string name, Transform parent, Vector3 localPosition, string text)
	{
		GameObject go = Scenes.Obj(name, parent, typeof(MeshRenderer), typeof(TextMesh));
		go.transform.localPosition = localPosition;
		go.GetComponent<TextMesh>().text = text;
		return go;
	}
}

/// <summary>
/// The host's trigger for the cross-promotion ad (the game calls ShowAd from nowhere): key P.
/// </summary>
public class CrossPromotionKey : MonoBehaviour
{
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.P))
			CrossPromotionalAd_MovieApp.ShowAd();
	}
}
