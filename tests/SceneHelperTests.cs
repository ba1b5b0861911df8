/*
 * Each test builds a small scene, drives it with Engine frames and tilt input, and checks how
 * helper components turn, place, move or remove their objects. The expected values are traced from
 * the positions set up in the scene. Every test also requires that no exception was raised.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityHost;
using Xunit;
using static HelperTests;

/// <summary>
/// Look-at and shadow helpers, lasers and timed removal in tiny scenes of their own.
/// </summary>
public class SceneHelperTests
{
	[Fact]
	public void LookAtsShadowsAndWheelsTurnTheirObjects()
	{
		Transform face = null, always = null, once = null, target = null, tree = null, shadow = null, car = null, dirAlign = null, pointAlign = null, rear = null, front = null, spin = null;
		Light sun = null;
		Scene(() => {
			Cam(0, 3, -10);
			// Lookat at (0,0,10) faces the camera at (0,3,-10), along (0,3,-20).
			face = Obj("Face", 0, 0, 10).AddComponent<Lookat>().transform;
			target = Obj("Target", 10, 0, 0).transform;
			LookAt a = Obj("Always", 0, 0, 0).AddComponent<LookAt>();
			// ALWAYS keeps tracking its target. ONCE turns a single time and then removes its
			// component, so it keeps facing +x after the target moves.
			a.m_lookAtType = LookAtType.ALWAYS; a.m_target = target; always = a.transform;
			LookAt o = Obj("Once", 0, 0, 0).AddComponent<LookAt>();
			o.m_lookAtType = LookAtType.ONCE; o.m_target = target; once = o.transform;
			TreeLookAt t = Obj("Trees").AddComponent<TreeLookAt>();
			tree = Obj("Tree", 5, 0, 0).transform;
			Rend(tree.gameObject);
			t.trees = new[] { tree }; t.cameraToLookAt = Camera.main;
			car = Obj("Car", 1, 0, 2).transform;
			car.rotation = Quaternion.Euler(0, 30, 0);
			shadow = Obj("Shadow").AddComponent<Shadow>().transform;
			shadow.GetComponent<Shadow>().parent = car.gameObject;
			sun = Obj("Sun", 0, 10, 0).AddComponent<Light>();
			sun.type = LightType.Directional;
			sun.transform.rotation = Quaternion.Euler(50, -30, 0);
			ShadowAlign d = Obj("DirAlign").AddComponent<ShadowAlign>();
			d.lightSource = sun; dirAlign = d.transform;
			ShadowAlign p = Obj("PointAlign", 0, 0, 5).AddComponent<ShadowAlign>();
			p.lightSource = Obj("Lamp", 0, 0, 0).AddComponent<Light>(); pointAlign = p.transform;
			rear = Obj("Rear").AddComponent<WheelRotate>().transform;
			WheelRotate f = Obj("Front").AddComponent<WheelRotate>();
			f.isfront = true; front = f.transform;
			Obj("Rim", 0, 0, 0, front);
			spin = Obj("Spark").AddComponent<ParticleRotation>().transform;
		});
		InputFeed.Tilt(new Vector3(0, -0.5f, 0));
		Engine.Frame();
		Near(new Vector3(0, 3, -20).normalized, face.forward);
		Near(Vector3.right, always.forward);
		Near(Vector3.right, once.forward);
		Assert.Null(once.GetComponent<LookAt>());
		// The tree faces the camera across the ground only, turned a further 90 degrees about its up axis.
		Vector3 flat = new Vector3(-5, 0, -10).normalized;
		Near(Quaternion.LookRotation(flat) * Quaternion.Euler(0, 90, 0) * Vector3.forward, tree.forward);
		// The shadow's offset from the car is (-0.02,0.2,-0.5). The car moved to (4,0,4) later
		// gives (3.98,0.2,3.5), the same offset, and the shadow also copies the car's heading.
		Near(new Vector3(0.98f, 0.2f, 1.5f), shadow.position);
		Near(car.forward, shadow.forward);
		Near(sun.transform.forward, dirAlign.forward);
		// The lamp sits at the origin and the aligner at (0,0,5), so the aligner faces away from
		// the lamp, along +z.
		Near(Vector3.forward, pointAlign.forward);
		// The -0.5 tilt set above turns the front wheel to a local yaw of 40 degrees.
		Assert.Equal(40f, front.localEulerAngles.y, 2);
		float dt = Time.deltaTime;
		Engine.Run(0.1f);
		target.position = new Vector3(0, 0, -10);
		car.position = new Vector3(4, 0, 4);
		Engine.Run(0.1f);
		Near(Vector3.back, always.forward);
		Near(Vector3.right, once.forward);
		Near(new Vector3(3.98f, 0.2f, 3.5f), shadow.position);
		// The expected angles count seven frames of deltaTime, at 200 degrees per second for the
		// wheels and 300 for the particle. The front wheel turns its first child, not itself.
		Assert.Equal(200f * 7 * dt, Quaternion.Angle(Quaternion.identity, rear.rotation), 1);
		Assert.Equal(300f * 7 * dt, Quaternion.Angle(Quaternion.identity, spin.rotation), 1);
		Assert.Equal(200f * 7 * dt, Quaternion.Angle(Quaternion.identity, front.GetChild(0).localRotation), 1);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ChaseCameraClosesOnItsPointUntilGameOver()
	{
		CarCameras c = null;
		Transform cam = null, point = null;
		Scene(() => {
			cam = Cam(0, 0, 0).transform;
			c = Obj("Rig").AddComponent<CarCameras>();
			point = Obj("Point", 0, 0, 10).transform;
			c.MainCamera = cam; c.CameraLookAtPoint = point;
		});
		// A deltaTime of 0.1 makes one frame move the camera 30 percent of the way, which is the
		// damping step in the comment below.
		GameController.deltaTime = 0.1f;
		Engine.Frame();
		// A fraction deltaTime * viewDamping (30%) of the gap to viewHeight above the point.
		Near(new Vector3(0, 0.6f, 3), cam.position);
		Near((new Vector3(0, 2, 10) - cam.position).normalized, cam.forward);
		c.SendMessage("GameOver");
		point.position = new Vector3(10, 0, 10);
		Engine.Frame();
		// After GameOver the camera stays where it was but still turns to look at the moved point,
		// 2 units above it.
		Near(new Vector3(0, 0.6f, 3), cam.position);
		Near((new Vector3(10, 2, 10) - cam.position).normalized, cam.forward);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LaserBaseBouncesBetweenItsLimits()
	{
		Transform up = null, down = null;
		Scene(() => {
			LaserBaseController a = Obj("Up", 0, 5, 0).AddComponent<LaserBaseController>();
			// From y = 5, the limits allow 2 above and 1 below, which is a range of 4 to 7, moved
			// 0.25 each frame.
			a.higherLimit = 2; a.lowerLimit = 1; a.moveSpeed = 0.25f; up = a.transform;
			LaserBaseController b = Obj("Down", 0, 5, 0).AddComponent<LaserBaseController>();
			// startInverse makes this base move down first.
			b.higherLimit = 2; b.lowerLimit = 1; b.moveSpeed = 0.25f; b.startInverse = true; down = b.transform;
		});
		Engine.Frame();
		Assert.True(up.position.y > 5 && down.position.y < 5);
		float min = 5, max = 5;
		for(int i = 0; i < 120; i++)
		{
			Engine.Frame();
			min = Mathf.Min(min, up.position.y);
			max = Mathf.Max(max, up.position.y);
		}
		// 5 + 2 and 5 - 1 are passed by at most one step before turning.
		Assert.InRange(max, 7f, 7.25f);
		Assert.InRange(min, 3.75f, 4f);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LaserBeamFollowsItsStartAndCyclesItsPatterns()
	{
		LineRenderer line = null;
		Transform start = null;
		LaserCyclicControllerScript cyc = null;
		GameObject[] beams = new GameObject[3];
		Scene(() => {
			LaserBeamScript l = Obj("Beam").AddComponent<LaserBeamScript>();
			line = l.gameObject.AddComponent<LineRenderer>();
			line.sharedMaterial = new Material((Shader)null);
			start = (l.startPoint = Obj("Start", 1, 10, 0)).transform;
			cyc = Obj("Cycle").AddComponent<LaserCyclicControllerScript>();
			for(int i = 0; i < 3; i++)
				beams[i] = Obj("B" + i, 0, 0, 0, cyc.transform);
			cyc.childrenList = beams; cyc.waitTime = 0.1f; cyc.pattern = LaserCyclicControllerScript.BeamPatterns.ONE_ON_AT_A_TIME;
		});
		Engine.Frame();
		Near(new Vector3(1, 10, 0), line.GetPosition(0));
		// The beam runs 50 units straight down from its start point, and it follows the start when
		// that moves to (2,4,0).
		Near(new Vector3(1, -40, 0), line.GetPosition(1));
		Assert.InRange(line.startWidth, 0.2f * 0.5f, 0.5f);
		// ONE_ON_AT_A_TIME lights one beam at a time and moves on every waitTime of 0.1 seconds.
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(beams, b => b.activeSelf));
		start.position = new Vector3(2, 4, 0);
		Engine.Run(0.1f);
		Near(new Vector3(2, -46, 0), line.GetPosition(1));
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(beams, b => b.activeSelf));
		Engine.Run(0.1f);
		Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(beams, b => b.activeSelf));
		// One off at a time: after a wait, all lit but one.
		cyc.pattern = LaserCyclicControllerScript.BeamPatterns.ONE_OFF_AT_A_TIME;
		Engine.Run(0.25f);
		Assert.Equal(new[] { false, true, true }, System.Array.ConvertAll(beams, b => b.activeSelf));
		Engine.Run(0.1f);
		Assert.Equal(new[] { true, false, true }, System.Array.ConvertAll(beams, b => b.activeSelf));
		// Cycle all: the first pass turns each off in turn, the next turns them on.
		cyc.pattern = LaserCyclicControllerScript.BeamPatterns.CYCLE_ALL;
		Engine.Run(0.3f);
		// Each wait is bounded to 0.5 seconds, so a slower cycle fails the test instead of hanging
		// it.
		Assert.True(Engine.RunUntil(() => !beams[0].activeSelf && !beams[1].activeSelf && !beams[2].activeSelf, 0.5f));
		Assert.True(Engine.RunUntil(() => beams[0].activeSelf && beams[1].activeSelf && beams[2].activeSelf, 0.5f));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TimedRemovals()
	{
		GameObject ttl = null, fade = null, burst = null, piece = null, sound = null;
		Scene(() => {
			ttl = Obj("TTL");
			// Removed after 0.5 seconds, so it still exists at 0.4 and is gone by 0.8.
			ttl.AddComponent<TimeToLive>().m_timeToLive = 0.5f;
			fade = Obj("Fade");
			Rend(Obj("Body", 0, 0, 0, fade.transform));
			FadeAndDie f = fade.AddComponent<FadeAndDie>();
			// The fade starts at 0.2 seconds and ends at 0.6. At 0.4 seconds it is halfway, so the
			// alpha is near 0.5, and the object is gone by 0.8.
			f.m_fadeDelay = 0.2f; f.m_fadeTime = 0.4f;
			burst = Obj("Burst");
			piece = Obj("Piece", 0, 1, 0, burst.transform);
			burst.AddComponent<AddForceAndDestroy>();
			sound = Obj("Sound");
			Rend(sound);
		});
		AudioClip clip = (AudioClip)Resources.Load("sfx/Coin_Collect");
		PlaySoundAndDestroy p = sound.AddComponent<PlaySoundAndDestroy>();
		p.Initialize(clip, false);
		// Initialize at once hides the renderer and starts the clip, before any frame runs.
		Assert.False(sound.renderer.enabled);
		Assert.True(sound.audio.isPlaying);
		Engine.Frame();
		Assert.NotNull(piece.rigidbody);
		Assert.NotNull(piece.GetComponent<BoxCollider>());
		// After one frame, AddForceAndDestroy has given the child a body and a box collider, and
		// both bodies move upwards.
		Assert.True(burst.rigidbody.velocity.y > 0 && piece.rigidbody.velocity.y > 0);
		Engine.Run(0.4f);
		Material m = fade.GetComponentInChildren<Renderer>().sharedMaterial;
		// Alpha falls over the fade time once the delay is over.
		Assert.InRange(m.color.a, 0.3f, 0.7f);
		Assert.NotNull(ttl);
		Engine.Run(0.4f);
		Assert.True(ttl == null && fade == null);
		Assert.NotNull(burst);
		// Runs for at least 1.5 seconds, or longer if the clip is longer, so both the burst and
		// the sound have time to finish.
		Engine.Run(Mathf.Max(1.5f, clip.length));
		Assert.True(burst == null && piece == null);
		// The sound object itself stays, while its AudioSource and the PlaySoundAndDestroy
		// component are both removed.
		Assert.True(sound != null && sound.GetComponent<AudioSource>() == null && p == null);
		Assert.Empty(Engine.Exceptions);
	}
}
