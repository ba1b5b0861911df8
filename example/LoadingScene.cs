using UnityEngine;

/// <summary>
/// The "Loading" scene: a camera, the loading picture and the tip line, whose TipText loads the game
/// level in the background.
/// </summary>
public static class LoadingScene
{
	public static readonly string[] Tips = {
		"Swipe when the arrow shows$to take the turn.",
		"Tilt to steer past the traffic.",
		"Grab a shield before$the helicopter zones.",
		"Upgrades make power-ups$last longer.",
		"Knock cars down for takedowns."
	};
	
	public static void Build()
	{
		Camera cam = Scenes.MainCamera("Main Camera", Vector3.zero);
		GameObject bg = Scenes.Obj("LoadingScreen", cam.transform, typeof(MeshRenderer));
		bg.transform.localPosition = new Vector3(0, 0, 10);
		bg.renderer.material = new Material("Diffuse");
		bg.renderer.material.mainTexture = Resources.Load("loading_screen") as Texture2D;
		GameObject tip = Scenes.Obj("TipText", cam.transform, typeof(MeshRenderer), typeof(TextMesh), typeof(TipText));
		tip.transform.localPosition = new Vector3(0, -2, 8);
		tip.GetComponent<TipText>().tip = Tips;
	}
}
