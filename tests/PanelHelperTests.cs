/*
 * Each test builds a small scene with the Scene, Obj, Cam and Rend helpers, drives frames and
 * input through Engine and InputFeed, and then checks positions, scales, textures and handler
 * calls. Resolution helpers are checked against a 1024x768 screen, where an orthographic size of 5
 * shows 13.33 by 10 world units. Static game references such as GameController.m_playerRef are set
 * before a scene is built, because the components read them while the scene starts. Each test ends
 * by requiring Engine.Exceptions to be empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHost;
using Xunit;
using static HelperTests;

/// <summary>
/// Resolution helpers, 2D buttons and panels in tiny scenes of their own.
/// </summary>
public class PanelHelperTests
{
	/// <summary>
	/// Records clicks and drag ends by object name, so a test can check both which handler calls
	/// arrived and their order.
	/// </summary>
	public class Clicks : ButtonClickProcessor
	{
		public List<string> seen = new List<string>();
		public override void DragEnd(GameObject _obj) { seen.Add("end " + _obj.name); }
		public override void ButtonClicked(GameObject button, string buttonName = "") { seen.Add("click " + button.name); }
		public override void ButtonSelected(GameObject _obj) { }
		public override void DragStarted(GameObject _obj) { }
	}

	/// <summary>
	/// Counts the OnClickDown and OnClickUp messages this object receives, so a test can tell which
	/// collider the touch controller reached.
	/// </summary>
	public class Receiver : MonoBehaviour
	{
		public int count, ups;
		void OnClickDown() { count++; }
		void OnClickUp() { ups++; }
	}

	[Fact]
	public void ResolutionHelpersFitTheScreen()
	{
		Transform placed = null, scaled = null, hud = null, camera = null;
		Scene(() => {
			Camera c = Cam(0, 0, -10, true);
			camera = c.transform;
			c.gameObject.AddComponent<ResolutionAdjuster>();
			CalculateScale s = c.gameObject.AddComponent<CalculateScale>();
			// Scale is world length over these actual lengths: 13.33 / 6.67 gives 2 across and 10
			// / 5 gives 2 up, which is the (2,2,1) checked after a frame.
			s.actualScaleX = 20f / 3f; s.actualScaleY = 5f;
			scaled = Obj("Scaled").transform;
			s.targetObjects = new[] { scaled.gameObject };
			PlaceAccordingToResolution p = Obj("Placed", 0, 0, 5).AddComponent<PlaceAccordingToResolution>();
			// A quarter across from the left edge is -6.67 + 0.25 * 13.33 = -3.33, and three
			// quarters up from the bottom is -5 + 0.75 * 10 = 2.5; z stays 5.
			p.affectPosition = p.affectScale = true; p.xPositionPercentage = 0.25f; p.yPositionPercentage = 0.75f;
			// A width of 13.33 over 13.33 gives an x scale of 1, and a height of 10 over 5 gives a
			// y scale of 2.
			p.actualXLength = 40f / 3f; p.actualYLength = 5f;
			placed = p.transform;
		});
		// An orthographic size of 5 on 1024x768 shows 13.33 by 10 units.
		Assert.Equal(40f / 3f, ResolutionAdjuster._worldWidth, 3);
		Assert.Equal(10f, ResolutionAdjuster._worldHeight, 3);
		// 50 percent of 13.33 gives 6.67, and 25 percent of 10 on the next line gives 2.5.
		Assert.Equal(20f / 3f, ResolutionAdjuster.GetPercentageOfWorldWidth(50), 3);
		Assert.Equal(2.5f, ResolutionAdjuster.GetPercentageofWorldHeight(25), 3);
		Assert.Equal(5f, ResolutionAdjuster.GetResolutionAffectedHeightValue(481), 3);
		Near(new Vector3(20f / 3f, 5, 3), ResolutionAdjuster.GetVector3WithRespectToCurrentResolution(new Vector3(640, 481, 3)));
		Near(new Vector3(-10f / 3f, 2.5f, 5), placed.position);
		Near(new Vector3(1, 2, 1), placed.localScale);
		// The scale from CalculateScale is checked only after a frame, while
		// PlaceAccordingToResolution has already applied its changes when the scene is built.
		Engine.Frame();
		Near(new Vector3(2, 2, 1), scaled.localScale);
		// The HUD keeps its place as an offset of the camera, moved to the origin first.
		Scene(() => {
			camera = Cam(3, 4, 5).transform;
			camera.rotation = Quaternion.Euler(0, 90, 0);
			hud = Obj("HUD", 1, 2, 3).transform;
			hud.gameObject.AddComponent<AttachHUDtoCam>();
		});
		// The camera was at (3,4,5) with a 90-degree yaw. The expected world position later is the
		// camera's position plus an unturned (1,2,3), so the test also requires that yaw to be
		// gone.
		Assert.Same(camera, hud.parent);
		Near(Vector3.zero, camera.position);
		Near(new Vector3(1, 2, 3), hud.localPosition);
		camera.position = new Vector3(0, 0, 10);
		Near(new Vector3(1, 2, 13), hud.position);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ScaleAroundPivotGrowsTheButtonWithEachClick()
	{
		ScaleAroundPivotEx g = null;
		Scene(() => g = Obj("GUI").AddComponent<ScaleAroundPivotEx>());
		Engine.Frame();
		// 50 wide at the centre; each hit grows it by half around the centre.
		foreach(float dx in new[] { 30f, 0f, 30f, 48f, 70f })
		{
			InputFeed.Click(512 + dx, 384);
			Engine.Frame();
		}
		Engine.Frame();
		// The scale field is private, so the test reads it through reflection. Renaming the field
		// breaks this test.
		Vector2 scale = (Vector2)typeof(ScaleAroundPivotEx).GetField("scale", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(g);
		Near(new Vector2(2.5f, 2.5f), scale);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ButtonClickReachesTheInputHandlerAndDragsWhenDraggable()
	{
		Clicks clicks = null;
		ButtonComponent button = null, drag = null;
		ButtonPause pause = null;
		Texture up = new Texture2D(1, 1), lit = new Texture2D(1, 1);
		Scene(() => {
			Cam(0, 0, -10, true).gameObject.AddComponent<ResolutionAdjuster>();
			GameObject h = Obj("Handler");
			// ButtonComponent sends its clicks to the object that carries this tag.
			h.tag = "InputHandler";
			clicks = h.AddComponent<Clicks>();
			button = Obj("Play", 0, 0, 0).AddComponent<ButtonComponent>();
			// At 4 by 3 on a 13.33 by 10 view, the button covers 0.3 of each axis around the
			// centre.
			button.transform.localScale = new Vector3(4, 3, 1);
			Rend(button.gameObject).sharedMaterial.mainTexture = up;
			drag = Obj("Drag", -5, -3, 0).AddComponent<ButtonComponent>();
			drag.transform.localScale = new Vector3(0.1f, 0.1f, 1);
			drag.isDragable = true;
			Rend(drag.gameObject);
			pause = Obj("Pause").AddComponent<ButtonPause>();
			Rend(pause.gameObject).sharedMaterial.mainTexture = up;
			pause.highlightedTex = lit;
		});
		Engine.Frame();
		// The pause button shows its highlight while pressed.
		pause.SendMessage("OnClickedDown");
		Assert.Same(lit, pause.renderer.material.mainTexture);
		pause.SendMessage("OnClickedUp");
		Assert.Same(up, pause.renderer.material.mainTexture);
		// The box is centred on the button and spans its share of the screen: 0.35 to 0.65 across and up.
		InputFeed.Click(0.4f * 1024, 0.4f * 768);
		Engine.Frame();
		Assert.Single(clicks.seen);
		// The click at 0.7 falls outside the 0.35 to 0.65 box, so the list must still hold only
		// the first click.
		button.renderer.material.mainTexture = null;
		InputFeed.Click(0.7f * 1024, 0.7f * 768);
		Engine.Frame();
		Assert.Equal(new[] { "click Play" }, clicks.seen.ToArray());
		// With the TextureComponent disabled, even a click inside the box must not reach the
		// handler.
		button.GetComponent<TextureComponent>()._enabled = false;
		InputFeed.Click(0.4f * 1024, 0.4f * 768);
		Engine.Frame();
		Assert.Single(clicks.seen);
		// A drag target follows the pointer and tells the handler where it ended.
		drag.SetAsDragTarget();
		InputFeed.MouseDown(100, 100);
		InputFeed.MouseMove(256, 192);
		Engine.Frame();
		// The pointer at 256,192 maps to -6.67 + 256 / 1024 * 13.33 = -3.33 across and -5 + 192 /
		// 768 * 10 = -2.5 up; z stays 0.
		Near(new Vector3(-10f / 3f, -2.5f, 0), drag.transform.position);
		InputFeed.MouseUp(256, 192);
		Engine.Frame();
		Assert.Equal("end Drag", clicks.seen[clicks.seen.Count - 1]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PanelsAndTriggers()
	{
		Receiver hit = null, miss = null;
		GameObject drop = null, item = null, player = null, reviveObj = null;
		PlayerMotor motor = Engine.Prefab("Motor").AddComponent<PlayerMotor>();
		InGameInputHandler input = Engine.Prefab("Input").AddComponent<InGameInputHandler>();
		// These static references are set before the scene loads, because ComicPanel and the
		// revive flow read the motor's state and the input handler through them.
		GameController.m_playerRef = motor;
		GameController.m_inputHandler = input;
		// GAMERESTART selects the path where comic panel 0 fades out and the game then starts.
		motor.gameSate = GameState.GAMERESTART;
		GameObject panel = null;
		Rigidbody car = null, r1 = null;
		Scene(() => {
			Cam(0, 0, -10);
			Obj("Touch").AddComponent<UITouchController>();
			hit = Obj("UIButton", 0, 0, 0).AddComponent<Receiver>();
			hit.gameObject.AddComponent<BoxCollider>();
			hit.gameObject.layer = LayerMask.NameToLayer("UI");
			// This object sits at the same spot and has a collider too, but it is not on the UI
			// layer, so it must get no messages.
			miss = Obj("Other", 0, 0, 0).AddComponent<Receiver>();
			miss.gameObject.AddComponent<BoxCollider>();
			drop = Obj("Drop");
			drop.AddComponent<DropDown>().dropDownObj = drop;
			drop.AddComponent<Animation>();
			item = Obj("List", 0, 0, 0, drop.transform);
			panel = Obj("Comic");
			panel.AddComponent<GUITexture>();
			panel.AddComponent<ComicPanel>().comicPanels = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
			player = Obj("Player");
			player.tag = "Player";
			// LevelHandler is expected to pick up this disabled motor through the Player tag.
			player.AddComponent<PlayerMotor>().enabled = false;
			GameObject world = Obj("World");
			world.tag = "WorldTrigger";
			// Z1 is a grandchild of World, so only the direct children Z0 and Z2 count as
			// triggers.
			Obj("Z1", 0, 0, 0, Obj("Z0", 0, 0, 0, world.transform).transform);
			Obj("Z2", 0, 0, 0, world.transform);
			Obj("Levels").AddComponent<LevelHandler>();
			GameObject ragdoll = Obj("Ragdoll");
			r1 = Obj("Arm", 0, 0, 0, ragdoll.transform).AddComponent<Rigidbody>();
			// The two reducers are added in this order, with 2 and then 3, so the final count of 3
			// shows that the threaded one applied last.
			ragdoll.AddComponent<ReduceSolverInChildren>().m_newSolverIterations = 2;
			Obj("Leg", 0, 0, 0, ragdoll.transform).AddComponent<Rigidbody>();
			ragdoll.AddComponent<ReduceSolverInChildrenThreaded>().m_newSolverIterations = 3;
			car = Obj("Car", 50, 0, 0).AddComponent<Rigidbody>();
			// The trigger child and the border tagged object overlap at x = 50, and the test
			// expects the car to be pushed towards +x.
			GameObject left = Obj("TLeft", 50, 0, 0, car.transform);
			left.AddComponent<BoxCollider>().isTrigger = true;
			left.AddComponent<LeftRightTrigger>();
			GameObject border = Obj("Border", 50, 0, 0);
			border.tag = "border";
			border.AddComponent<BoxCollider>();
			reviveObj = Obj("Revive");
			// reviveObj starts hidden and is handed to the input handler after the scene is built.
			// It must become active only after the game-over comic is gone.
			reviveObj.active = false;
			// PlayClipOnDisable and ResetAnimation are only placed here. Their check is that
			// Engine.Exceptions stays empty.
			Obj("Sound").AddComponent<PlayClipOnDisable>();
			GameObject pose = Obj("Pose");
			pose.AddComponent<Animation>().clip = new AnimationClip();
			pose.AddComponent<ResetAnimation>();
		});
		input.reviveObj = reviveObj;
		Assert.False(item.activeSelf);
		InputFeed.Click(512, 384);
		Engine.Frame();
		// Press and release each reach the UI-layer collider only.
		Assert.True(hit.count == 1 && hit.ups == 1);
		Assert.True(miss.count == 0 && miss.ups == 0);
		drop.SendMessage("OnToggle", true);
		Assert.True(item.activeSelf);
		drop.SendMessage("OnToggle", false);
		Assert.False(item.activeSelf);
		Assert.Same(player.GetComponent<PlayerMotor>(), LevelHandler.m_levelhandler.m_playermotor);
		// ConvertAll turns the triggers into their names, so the order of the found children is
		// also asserted.
		Assert.Equal(new[] { "Z0", "Z2" }, LevelHandler.m_levelhandler.m_triggers.ConvertAll(t => t.name).ToArray());
		// The plain one sets 2 at Awake; the threaded one sets 3 in its coroutine, after.
		Assert.Equal(3, r1.solverIterationCount);
		Assert.Equal(3, GameObject.Find("Leg").rigidbody.solverIterationCount);
		Assert.Null(GameObject.Find("Ragdoll").GetComponent<ReduceSolverInChildren>());
		Assert.Null(GameObject.Find("Ragdoll").GetComponent<ReduceSolverInChildrenThreaded>());
		Engine.Run(0.1f);
		Assert.True(car.velocity.x > 0);
		// Restart: panel 0 fades out, then the game starts.
		Assert.Same(panel.GetComponent<ComicPanel>().comicPanels[0], panel.guiTexture.texture);
		// The panel's inset spans the full 1024-pixel screen width.
		Assert.Equal(1024f, panel.guiTexture.pixelInset.width);
		Assert.True(Engine.RunUntil(() => panel == null, 1.5f));
		Assert.Equal(GameState.GAMESTART, motor.gameSate);
		// Game over: panel 1 fades in after a second, then the revive choice shows.
		motor.gameSate = GameState.GAMEOVER;
		// A new panel is built while the state is GAMEOVER, which selects the game-over path and
		// panel 1.
		panel = Obj("Comic2");
		panel.AddComponent<GUITexture>();
		panel.AddComponent<ComicPanel>().comicPanels = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		Engine.Run(2.5f);
		// After 2.5 seconds the panel still exists and the revive choice is still hidden. It must
		// only appear once the panel has destroyed itself.
		Assert.True(panel != null && !reviveObj.activeSelf);
		Assert.True(Engine.RunUntil(() => panel == null, 1f));
		Assert.True(reviveObj.activeSelf);
		// The fade draws over the screen until a second after the comic is done.
		Texture2D black = new Texture2D(1, 1);
		black.name = "Fader";
		ComicPanelFade fade = Obj("Fade").AddComponent<ComicPanelFade>();
		fade.fadeOutTexture = black;
		Engine.Frame();
		// ScreenText lists what is drawn on the screen, and the fade texture is found there by its
		// name "Fader".
		Assert.Contains(Engine.ScreenText(), l => l.Contains("Fader"));
		fade.ComicDone();
		Engine.Run(1.2f);
		Assert.DoesNotContain(Engine.ScreenText(), l => l.Contains("Fader"));
		Assert.Empty(Engine.Exceptions);
	}
}
