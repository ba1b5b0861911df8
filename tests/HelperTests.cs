/*
 * Builds small scenes in Engine and steps them frame by frame to check the scene helpers: the
 * sprite sheet, AnimationComponent ranges, scrolling offsets, the progress bar, download status,
 * FPS text, siren, digit display and LOD mesh choice. Scene resets Engine and fixes every frame at
 * 1/30 s, so the expected times and offsets come out the same on every run. Obj, Rend and Cam
 * create the objects inside a scene's build action. Offsets records each distinct texture offset
 * as frames pass, and Cells compares that record pair by pair. Every test ends by checking that
 * Engine.Exceptions is empty, meaning no helper threw during any frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityHost;
using Xunit;

/// <summary>
/// The scene helpers, each placed on objects of a tiny scene built here and run in the engine stand-in's frames.
/// </summary>
public class HelperTests
{
	/// <summary>
	/// Sets Engine.FrameTime and GameController.deltaTime to the same 1/30 s, so engine time and
	/// game time advance together. It registers build as scene "T" and loads it, and build runs as
	/// part of that load. Callers therefore get their components out through variables the closure
	/// assigns, as Sheet does with r.
	/// </summary>
	internal static void Scene(Action build)
	{
		Engine.Reset();
		Engine.FrameTime = 1f / 30f;
		GameController.deltaTime = 1f / 30f;
		FrameworkUtilitiesManager.isPaused = false;
		Engine.RegisterScene("T", build);
		Engine.LoadScene("T");
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are always world coordinates, even for
	/// a child.
	/// </summary>
	internal static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if(parent != null)
			go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Each renderer gets its own material, with no shader, so a test can read that renderer's
	/// texture offset and scale apart from the others.
	/// </summary>
	internal static Renderer Rend(GameObject go)
	{
		Renderer r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = new Material((Shader)null);
		return r;
	}

	/// <summary>
	/// The MainCamera tag lets code that looks up the main camera by tag find this camera. The
	/// camera is perspective unless ortho is true.
	/// </summary>
	internal static Camera Cam(float x = 0, float y = 0, float z = 0, bool ortho = false)
	{
		GameObject go = Obj("Cam", x, y, z);
		go.tag = "MainCamera";
		Camera c = go.AddComponent<Camera>();
		c.orthographic = ortho;
		return c;
	}

	/// <summary>
	/// Passes when the two points are closer than eps, which defaults to 0.001. Vector3 prints with
	/// one decimal, so a failing pair can show the same text for want and got.
	/// </summary>
	internal static void Near(Vector3 want, Vector3 got, float eps = 1e-3f)
	{
		Assert.True((want - got).magnitude < eps, "want " + want + " got " + got);
	}

	internal static void Near(Vector2 want, Vector2 got)
	{
		Near(new Vector3(want.x, want.y, 0), new Vector3(got.x, got.y, 0));
	}

	/// Offsets a material takes over the given time, each change once.
	static List<Vector2> Offsets(Renderer r, float seconds)
	{
		List<Vector2> seen = new List<Vector2>();
		for(int i = 0; i <= Mathf.CeilToInt(seconds * 30f); i++)
		{
			Engine.Frame();
			Vector2 o = r.sharedMaterial.mainTextureOffset;
			if(seen.Count == 0 || (seen[seen.Count - 1] - o).magnitude > 1e-4f)
				seen.Add(o);
		}
		return seen;
	}

	/// <summary>
	/// Reads xy as x,y pairs and checks pair i against seen[i]. Entries in seen beyond the pairs
	/// are not checked, a trailing odd value is ignored, and a seen list shorter than the pairs
	/// fails on its index.
	/// </summary>
	static void Cells(List<Vector2> seen, params float[] xy)
	{
		for(int i = 0; i < xy.Length / 2; i++)
			Near(new Vector2(xy[2 * i], xy[2 * i + 1]), seen[i]);
	}

	/// <summary>
	/// Sheet of 4 columns by 2 rows at 0.1 s per cell, which is three frames of 1/30 s each.
	/// </summary>
	static Renderer Sheet(Sprite.playDirection dir, Sprite.playType type)
	{
		Renderer r = null;
		Scene(() => {
			TextureAnimater a = Obj("Sheet").AddComponent<TextureAnimater>();
			a.collumnCount = 4; a.rowCount = 2; a.playDelay = 0.1f; a.playType = type; a.playDirection = dir;
			r = Rend(a.gameObject);
		});
		return r;
	}

	[Fact]
	public void SpriteSheetStepsThroughCellsAndWraps()
	{
		Renderer r = Sheet(Sprite.playDirection.FORWARD, Sprite.playType.PLAYLOOP);
		List<Vector2> seen = Offsets(r, 1.6f);
		// collumnCount sets the cell width: four cells across, two rows, forward from the top left, then round again.
		Near(new Vector2(0.25f, 0.5f), r.sharedMaterial.mainTextureScale);
		// A y offset of 0.5 is the top row and 0 the bottom. The eleven-frame rows of 0.1 s give
		// eight cells, and then the ninth entry wraps back to (0, 0.5).
		Cells(seen, 0, 0.5f, 0.25f, 0.5f, 0.5f, 0.5f, 0.75f, 0.5f, 0, 0, 0.25f, 0, 0.5f, 0, 0.75f, 0, 0, 0.5f, 0.25f, 0.5f);
		// Backward from the bottom right, once, then it stays on its last cell.
		r = Sheet(Sprite.playDirection.BACKWARD, Sprite.playType.PLAYONCE_AND_STOP);
		seen = Offsets(r, 3f);
		// 91 frames yet only eight distinct offsets: after reaching (0, 0.5) the sheet never moves
		// again.
		Assert.Equal(8, seen.Count);
		Cells(seen, 0.75f, 0, 0.5f, 0, 0.25f, 0, 0, 0, 0.75f, 0.5f, 0.5f, 0.5f, 0.25f, 0.5f, 0, 0.5f);
		// FRAME holds one cell, counted from 0 along the rows: 5 is the second of the bottom row.
		r = Sheet(Sprite.playDirection.FORWARD, Sprite.playType.FRAME);
		// 5 = 1 × 4 + 1, so column 1 gives x 0.25 and the second row from the top gives y 0.
		r.GetComponent<TextureAnimater>().startFrame = 5;
		Cells(Offsets(r, 0.3f), 0.25f, 0);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AnimationComponentPlaysNamedRangesAndOnce()
	{
		AnimationComponent a = null;
		Scene(() => {
			GameObject go = Obj("Anim");
			Rend(go);
			a = go.AddComponent<AnimationComponent>();
			// Frames in the ranges count from 1 on a 2 by 2 sheet: frame 1 sits at (0, 0.5), frame
			// 2 at (0.5, 0.5), frame 3 at (0, 0) and frame 4 at (0.5, 0).
			a.totalColumns = 2; a.totalRows = 2; a.totalFrames = 4; a.animationDelay = 0.1f;
			a.animations = new[] { new _Animation { _name = "idle", _startFrame = 1, _endFrame = 2 }, new _Animation { _name = "run", _startFrame = 3, _endFrame = 4 } };
		});
		List<Vector2> seen = Offsets(a.renderer, 0.75f);
		Material m = a.renderer.sharedMaterial;
		Near(new Vector2(0.5f, 0.5f), m.mainTextureScale);
		// Without a Play call, the first range ("idle", frames 1 to 2) loops: offsets alternate 1,
		// 2, 1, 2.
		Cells(seen, 0, 0.5f, 0.5f, 0.5f, 0, 0.5f, 0.5f, 0.5f);
		a.Play("run");
		seen = Offsets(a.renderer, 0.45f);
		Assert.Contains(new Vector2(0.5f, 0f), seen);
		Assert.Equal("run", a.currentAnimName);
		// Once: through the range, back to its first frame, then paused there.
		a.PlayOnce(1);
		Engine.Run(1f);
		Assert.Equal(3, a.frameNumber);
		Near(new Vector2(0f, 0f), m.mainTextureOffset);
		// A slower speed steps less often.
		a.Play(0);
		a.ChangeAnimationSpeed(0.5f);
		// At delay 0.1, 1.2 s would give about twelve changes; at most three shows that the lower
		// speed lengthens the step.
		Assert.True(Offsets(a.renderer, 1.2f).Count <= 3);
		// Not playing automatically: it waits for Play.
		Scene(() => {
			GameObject go = Obj("Anim");
			Rend(go);
			a = go.AddComponent<AnimationComponent>();
			// animationDelay is left at its default here; the check below only needs some step
			// within 0.1 s after Play.
			a.totalColumns = 2; a.totalRows = 2; a.totalFrames = 4; a.playAutomatically = false;
			a.animations = new[] { new _Animation { _name = "all", _startFrame = 1, _endFrame = 4 } };
		});
		Engine.Run(0.5f);
		Assert.Equal(1, a.frameNumber);
		a.Play(0);
		Engine.Run(0.1f);
		Assert.True(a.frameNumber > 1);
		// A first range above frame 1, and a switch up to it, start at its own first frame: frame 2 never shows.
		Scene(() => {
			a = Obj("Anim").AddComponent<AnimationComponent>();
			Rend(a.gameObject);
			a.totalColumns = 2; a.totalRows = 2; a.totalFrames = 4; a.animationDelay = 0.1f;
			a.animations = new[] { new _Animation { _name = "run", _startFrame = 3, _endFrame = 4 }, new _Animation { _name = "still", _startFrame = 1, _endFrame = 1 } };
		});
		// (0.5, 0.5) is frame 2, which lies between frame 1 and the range 3 to 4. It never
		// appearing shows that both the first start and the switch from "still" jump straight to
		// frame 3.
		Assert.DoesNotContain(new Vector2(0.5f, 0.5f), Offsets(a.renderer, 0.45f));
		a.Play("still");
		Engine.Run(0.2f);
		a.Play(0);
		Assert.DoesNotContain(new Vector2(0.5f, 0.5f), Offsets(a.renderer, 0.45f));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ScrollingAndValueDisplays()
	{
		Material uvMat = new Material((Shader)null);
		Renderer waves = null, shield = null, siren0 = null, siren1 = null, status = null;
		Transform bar = null;
		ProgressBar progress = null;
		DownloadStatus download = null;
		GUIText fps = null;
		SirenAnimate siren = null;
		Material[] statusMats = new Material[6];
		for(int i = 0; i < 6; i++)
			statusMats[i] = new Material((Shader)null);
		Scene(() => {
			UVAnimation uv = Obj("UV").AddComponent<UVAnimation>();
			// UVAnimation writes to the material given in mat, not to a renderer's material, so
			// the check reads uvMat directly.
			uv.mat = uvMat; uv.animateinX = true; uv.animateinY = true;
			Waves w = Obj("Waves").AddComponent<Waves>();
			w.mesh = new Mesh(); w.offsetX = true;
			waves = Rend(w.gameObject);
			shield = Rend(Obj("Shield"));
			shield.gameObject.AddComponent<AnimateShield>();
			progress = Obj("Progress").AddComponent<ProgressBar>();
			bar = progress.progressBar = Obj("Bar", 0, 0, 0, progress.transform).transform;
			progress.scaleValues = new Vector2(0.2f, 2.2f);
			download = Obj("Download").AddComponent<DownloadStatus>();
			status = download.statusRenderer = Rend(download.gameObject);
			download.statusMaterials = statusMats;
			fps = Obj("FPS").AddComponent<GUIText>();
			fps.gameObject.AddComponent<FPSDisplay>();
			siren = Obj("Siren").AddComponent<SirenAnimate>();
			siren0 = Rend(Obj("Red", 0, 0, 0, siren.transform));
			siren1 = Rend(Obj("Blue", 0, 0, 0, siren.transform));
		});
		// Game time per frame becomes 0.02 s while frames stay 1/30 s, so FPSDisplay, which
		// follows game time, reads 1 / 0.02 = 50.
		GameController.deltaTime = 0.02f;
		Engine.Frame();
		float t0 = Time.time;
		Engine.Run(1f);
		// UV scrolls x only (x wins over y) at speed per second, from 1.
		Near(new Vector2(1f + 0.1f * (Time.time - t0 + 1f / 30f), 1f), uvMat.GetTextureOffset("_MainTex"));
		// The waves scroll x downward by more than 0.5 per second of elapsed time and leave y at
		// exactly 0.
		Assert.True(waves.sharedMaterial.mainTextureOffset.x < -0.5f * (Time.time - t0));
		Assert.Equal(0f, waves.sharedMaterial.mainTextureOffset.y);
		// The shield y offset follows total Time.time at 0.5 per second, not the time since t0.
		Near(new Vector2(0f, Time.time * 0.5f), shield.sharedMaterial.mainTextureOffset);
		Assert.Equal("50.00 FPS", fps.text);
		Near(new Vector3(0.2f, 1, 1), bar.localScale);
		progress.currentProgress = 0.5f;
		download.fileStatus = 9;
		Engine.Frame();
		// Scale x runs linearly over scaleValues: 0.2 + 0.5 × (2.2 − 0.2) = 1.2.
		Near(new Vector3(1.2f, 1, 1), bar.localScale);
		Assert.Same(statusMats[5], status.sharedMaterial);
		// A status of 9 is brought down to 6, and the last of the six materials is shown.
		Assert.Equal(6, download.fileStatus);
		// The siren lights both, then one at a time, switching every 0.2 s of game time.
		Assert.False(siren0.enabled || siren1.enabled);
		siren.StartAnimate(true);
		Assert.True(siren0.enabled && siren1.enabled);
		// Each frame now counts 0.15 s of game time. The first frame, at 0.15, stays under the 0.2
		// switch; the second, at 0.30, passes it.
		GameController.deltaTime = 0.15f;
		Engine.Frame();
		Assert.True(siren0.enabled && siren1.enabled);
		Engine.Frame();
		Assert.True(!siren0.enabled && siren1.enabled);
		// Two more frames add 0.3 s of game time and pass the next switch, so the lit light
		// changes again.
		Engine.Run(2f / 30f);
		Assert.True(siren0.enabled && !siren1.enabled);
		siren.StartAnimate(false);
		Engine.Run(0.5f);
		Assert.False(siren0.enabled || siren1.enabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void NumbersShowHundredsTensAndOnes()
	{
		Material[] digits = new Material[10];
		for(int i = 0; i < 10; i++)
			digits[i] = new Material((Shader)null);
		Numbers n = null;
		Scene(() => {
			n = Obj("Numbers").AddComponent<Numbers>();
			n.numberMaterials = digits;
			n.hundreds = Rend(Obj("H")); n.tens = Rend(Obj("T")); n.ones = Rend(Obj("O")); n.percent = Rend(Obj("P"));
		});
		n.number = 42;
		Engine.Frame();
		// Setting number alone shows nothing; the digits appear only after Enable(true).
		Assert.False(n.ones.enabled);
		n.Enable(true);
		// Each row holds the number, then the hundreds digit, tens digit and ones digit, with −1
		// meaning that renderer is hidden. For 105 the tens shows 0, because a hundreds digit is
		// present; for 40 only the leading hundreds is hidden.
		foreach(int[] c in new[] { new[] { 105, 1, 0, 5 }, new[] { 40, -1, 4, 0 }, new[] { 7, -1, -1, 7 }, new[] { 999, 9, 9, 9 } })
		{
			n.number = c[0];
			Engine.Run(0.1f);
			// number is left as set, so 999 stays 999.
			Assert.Equal(c[0], n.number);
			Assert.Equal(c[1] >= 0, n.hundreds.enabled);
			Assert.Equal(c[2] >= 0, n.tens.enabled);
			if(c[1] >= 0) Assert.Same(digits[c[1]], n.hundreds.sharedMaterial);
			if(c[2] >= 0) Assert.Same(digits[c[2]], n.tens.sharedMaterial);
			Assert.Same(digits[c[3]], n.ones.sharedMaterial);
			Assert.True(n.ones.enabled && n.percent.enabled);
		}
		n.Enable(false);
		// Enable(false) also hides percent, which stays lit for every number while enabled.
		Assert.False(n.hundreds.enabled || n.tens.enabled || n.ones.enabled || n.percent.enabled);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LODPicksTheMeshForTheCameraBand()
	{
		Mesh[] meshes = { new Mesh(), new Mesh(), new Mesh(), new Mesh() };
		MeshFilter bands = null, percent = null;
		Scene(() => {
			Cam();
			Obj("LOD").AddComponent<LODUpdate>();
			LODSetup s = Obj("Bands", 0, 0, 60).AddComponent<LODSetup>();
			// An empty percentage list makes this object use distance bands instead of thresholds.
			// The camera is at the origin, so the distance is the z given to Obj.
			s.LODMeshes = meshes; s.LODPercentages = new float[0];
			bands = s.gameObject.AddComponent<MeshFilter>();
			LODSetup p = Obj("Percent", 0, 0, 30).AddComponent<LODSetup>();
			p.LODMeshes = new[] { meshes[0], meshes[1], meshes[2] }; p.LODPercentages = new float[] { 10, 50, 100 };
			percent = p.gameObject.AddComponent<MeshFilter>();
		});
		Engine.Run(0.3f);
		// 60 of 100 in four bands of 25 is band 2; 30 percent is under the 50 threshold of index 1.
		Assert.Same(meshes[2], bands.sharedMesh);
		Assert.Same(meshes[1], percent.sharedMesh);
		bands.transform.position = new Vector3(0, 0, 10);
		percent.transform.position = new Vector3(0, 0, 5);
		Engine.Run(0.3f);
		// 10 / 25 falls in band 0, and 5 is under the first threshold of 10.
		Assert.Same(meshes[0], bands.sharedMesh);
		Assert.Same(meshes[0], percent.sharedMesh);
		bands.transform.position = new Vector3(0, 0, 150);
		percent.transform.position = new Vector3(0, 0, 80);
		Engine.Run(0.3f);
		// 150 is beyond the last band and clamps to mesh 3; 80 is under the 100 threshold, so
		// index 2.
		Assert.Same(meshes[3], bands.sharedMesh);
		Assert.Same(meshes[2], percent.sharedMesh);
		// A destroyed object leaves the list: the others keep switching.
		UnityEngine.Object.Destroy(percent.gameObject);
		Engine.Frame();
		bands.transform.position = new Vector3(0, 0, 30);
		Engine.Run(0.5f);
		// 30 / 25 falls in band 1, so the surviving object still updates after the other is gone.
		Assert.Same(meshes[1], bands.sharedMesh);
		Assert.Empty(Engine.Exceptions);
	}
}
