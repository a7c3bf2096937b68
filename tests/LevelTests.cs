// Jobs 12 to 26: the level scripts, each in a small level scene run frame by frame.
using System;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a level with Play.Level, adds objects or scripts, runs a set number of frames
/// and checks positions, velocities or MainGame flags.
/// </summary>
public class LevelTests
{
	/// <summary>
	/// Two positions count as equal when they lie within 0.01 units of each other.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b) { return (a - b).magnitude < 0.01f; }

	[Fact]
	public void MainGame_IsTheLevelsInstance_ReadsTheArrows_AndPlaysNamedSounds()
	{
		MainGame game = Play.Level();
		Input.axes["Vertical"] = 1f;
		Input.axes["Horizontal"] = -1f;
		// Axes set by the test last one frame. The pressing flags are true after the first frame
		// and false after the second, once input has been cleared.
		Play.Frames(1);
		Assert.Same(game, MainGame.GetInstance());
		Assert.True(game.m_bPressingUp && game.m_bPressingLeft);
		Assert.False(game.m_bPressingDown || game.m_bPressingRight);
		Play.Frames(1);
		Assert.False(game.m_bPressingUp || game.m_bPressingLeft);
		// Sound effects are looked up by the name of the object that carries the AudioSource.
		Assert.Same(Scenes.Any("trapDoorOpen").GetComponent<AudioSource>(), game.m_2DSoundEffects["trapDoorOpen"]);
	}

	/// <summary>
	/// Starts a level and runs one frame, then applies the setup to MainGame. It gives the named
	/// marble a velocity of 30 on x and z and -30 on y, optionally holds one axis, runs one more
	/// frame and returns what the cap left.
	/// </summary>
	static Vector3 Capped(Action<MainGame> setup, string axis, float value, string marble = "Rubber Marble")
	{
		MainGame game = Play.Level();
		Play.Frames(1);
		setup(game);
		Rigidbody body = GameObject.Find(marble).rigidbody;
		body.velocity = new Vector3(30, -30, 30);
		if (axis != null) Input.axes[axis] = value;
		Play.Frames(1);
		return body.velocity;
	}

	[Fact]
	public void CapMarbleVelocity_CapsByTheCameraRelativeInput()
	{
		// Camera forward is +z: pressing up keeps the full z cap, x keeps 40 %, y the full cap.
		Assert.True(Near(new Vector3(8, -20, 20), Capped(g => { }, "Vertical", 1f)));
	}

	[Fact]
	public void CapMarbleVelocity_Rules()
	{
		// With no input, x and z are capped at 20 and the fall at 20. Holding right moves the 40 %
		// cut from x to z. Water lowers the cap to 6 for rubber and 10 for metal. A boosting metal
		// marble or a blown paper marble keeps 30 on x and z, though its fall is still held to 20.
		// Pausing leaves the velocity untouched.
		Assert.True(Near(new Vector3(20, -20, 20), Capped(g => { }, null, 0f)));
		Assert.True(Near(new Vector3(20, -20, 8), Capped(g => { }, "Horizontal", 1f)));
		Assert.True(Near(new Vector3(6, -20, 6), Capped(g => g.m_bRubberInWater = true, null, 0f)));
		Assert.True(Near(new Vector3(10, -20, 10), Capped(g => g.m_bMetalInWater = true, null, 0f, "Metal Marble")));
		Assert.True(Near(new Vector3(30, -20, 30), Capped(g => g.m_bMetalIsBoosting = true, null, 0f, "Metal Marble")));
		Assert.True(Near(new Vector3(30, -20, 30), Capped(g => g.m_bPaperBeingBlownHorizontal = true, null, 0f, "Paper Marble")));
		Assert.True(Near(new Vector3(30, -30, 30), Capped(g => g.m_bIsPaused = true, null, 0f)));
	}

	[Fact]
	public void DontGoThroughThings_PushesBackInsideTheNamedBounds()
	{
		Play.Level();
		// The mover starts at x 300, and one frame runs its Start before any trigger.
		GameObject mover = Play.Obj("Mover", new Vector3(300, 0, 0));
		mover.AddComponent<DontGoThroughThings>();
		Play.Frames(1);
		// Staying in a trigger named WallA moves it to (336, 0, -9.148252).
		Host.Trigger(mover, Play.Obj("WallA", Vector3.zero), "Stay");
		Assert.True(Near(new Vector3(336, 0, -9.148252f), mover.transform.position));
		mover.transform.position = new Vector3(370, 0, -20);
		// Against WaterTile1, an x of 370 is pushed to about 376.08 at z -20 but left alone at z
		// -40, so the push depends on z.
		Host.Trigger(mover, Play.Obj("WaterTile1", Vector3.zero), "Stay");
		Assert.Equal(376.0804f, mover.transform.position.x, 3);
		mover.transform.position = new Vector3(370, 0, -40);
		Host.Trigger(mover, Play.Obj("WaterTile1", Vector3.zero), "Stay");
		Assert.Equal(370f, mover.transform.position.x, 3);
	}
}

/// <summary>
/// Runs the tip scripts in a scene that holds every tip box object, then drives the zones they
/// react to.
/// </summary>
public class TipBoxTests
{
	/// <summary>
	/// These are the names of every tip box. Each is created as an empty object so that each
	/// script's lookups find an object.
	/// </summary>
	static readonly string[] s_Boxes = { "WelcomeBox", "CamBox", "EndBox", "JumpBox", "CamZoomBox", "HazardBox", "DeathBox", "FireBox",
		"CheckpointBox", "PhysicsBox", "WaterBox", "PaperBox", "AbilityBox", "HorBox", "CrateBox", "VertBox", "BeginBox", "BoostCoolBox",
		"Tr4pDoorBox", "BuzzS4wBox", "FenceBox", "W4terBox", "F4nBox", "Butt0nBox", "LightEnoughBox", "Ch3ckpointBox", "Magn3tBoostBox",
		"Magn3tAttractOtherBox", "Magn3tDetachBox", "El3ctricBox", "Endpoint" };

	// A level with every tip box and the script on the object that meets the zones.
	static GameObject TipScene(Type script, Action before = null)
	{
		MainGame game = Play.Level();
		// The hook runs before the boxes and the script exist. Static settings it changes, such as
		// tips or a checkpoint start, are therefore in place when the script starts.
		if (before != null) before();
		foreach (string box in s_Boxes)
			new GameObject(box);
		GameObject tipper = Play.Obj("Tipper", Vector3.zero);
		// The script type is known only at run time, so the generic AddComponent is built by
		// reflection.
		Component c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(tipper, null);
		// PaperTutorial2 needs a crate with a Rigidbody and an end lift collider placed 50 above
		// the crate.
		if (c is PaperTutorial2)
		{
			((PaperTutorial2)c).m_MovingCrate = Play.Obj("Crate", new Vector3(0, 50, 0));
			((PaperTutorial2)c).m_MovingCrate.AddComponent<Rigidbody>();
			((PaperTutorial2)c).m_EndLiftCollider = Play.Obj("EndLift", new Vector3(0, 100, 0)).GetComponent<BoxCollider>();
		}
		// One frame runs the script's Start. After it the theory expects the box to be hidden.
		Play.Frames(1);
		return tipper;
	}

	/// <summary>
	/// Each row names a script, the zone object it reacts to, the trigger phase that shows the box,
	/// and the box.
	/// </summary>
	[Theory]
	[InlineData(typeof(RubberTutorial1), "ShowMoveControls", "Enter", "WelcomeBox")]
	[InlineData(typeof(RubberTutorial2), "ShowJumpText", "Enter", "JumpBox")]
	[InlineData(typeof(RubberTutorial3), "ShowSpikeText", "Enter", "HazardBox")]
	[InlineData(typeof(RubberTutorial4), "ShowFireText", "Enter", "FireBox")]
	[InlineData(typeof(RubberTutorial5), "ShowCh3ckpointText", "Enter", "CheckpointBox")]
	[InlineData(typeof(RubberTutorial6), "ShowWat3rText", "Enter", "WaterBox")]
	[InlineData(typeof(PaperTutorial1), "ShowPaperText", "Enter", "PaperBox")]
	[InlineData(typeof(PaperTutorial2), "ShowCrat3Text", "Enter", "CrateBox")]
	[InlineData(typeof(MetalTutorial1), "ShowTr4pDoorText", "Enter", "Tr4pDoorBox")]
	[InlineData(typeof(MetalTutorial2), "ShowFenceText", "Enter", "FenceBox")]
	[InlineData(typeof(TwoMarbleTutorial1), "ShowLightEnoughText", "Stay", "LightEnoughBox")]
	[InlineData(typeof(TwoMarbleTutorial2), "ShowBeginText", "Stay", "BeginBox")]
	[InlineData(typeof(FatalAttraction), "ShowMagn3tDetachBox", "Stay", "Magn3tDetachBox")]
	[InlineData(typeof(PerfectStrangers), "ShowEl3ctricText", "Stay", "El3ctricBox")]
	public void TipBox_ShowsInItsZone_AndHidesTheTimer(Type script, string zone, string phase, string box)
	{
		GameObject tipper = TipScene(script);
		GameObject zoneObject = Play.Obj("Zone_" + zone, Vector3.zero);
		Assert.False(Scenes.Any(box).active);
		// While the box shows, the level timer is hidden. Leaving the zone and waiting one frame
		// hides the box and shows the timer again.
		Host.Trigger(tipper, zoneObject, phase);
		Assert.True(Scenes.Any(box).active);
		Assert.False(MainGame.GetInstance().m_bShowLevelTimer);
		Host.Trigger(tipper, zoneObject, "Exit");
		Play.Frames(1);
		Assert.False(Scenes.Any(box).active);
		Assert.True(MainGame.GetInstance().m_bShowLevelTimer);
	}

	[Fact]
	public void TipBoxes_StayHidden_WithTipsOff_AndTheCheckpointTipInHardcore()
	{
		// The checkpoint tip stays hidden in both runs: first with tips off, then with tips on in
		// hardcore mode.
		foreach (bool hardcore in new[] { false, true })
		{
			GameObject tipper = TipScene(typeof(RubberTutorial5), () =>
			{
				MainMenuScript.m_bTipBoxesEnabled = hardcore;
				MainMenuScript.m_bHardcoreModeActive = hardcore;
			});
			Host.Trigger(tipper, Play.Obj("ShowCh3ckpointText", Vector3.zero), "Enter");
			Assert.False(Scenes.Any("CheckpointBox").active);
		}
		// With tips off, the two-marble intro shows nothing and leaves the timer on.
		GameObject follower = TipScene(typeof(TwoMarbleTutorial1), () => MainMenuScript.m_bTipBoxesEnabled = false);
		Host.Trigger(follower, Play.Obj("ShowBeginText", Vector3.zero), "Stay");
		Assert.False(Scenes.Any("BeginBox").active);
		Assert.True(MainGame.GetInstance().m_bShowLevelTimer);
	}

	[Fact]
	public void TipBoxes_LockSwapsSpecialsAndTheCamera_UntilTheirZones()
	{
		GameObject tipper = TipScene(typeof(RubberTutorial1));
		MainGame game = MainGame.GetInstance();
		// RubberTutorial1 starts with swapping, specials and the camera locked. Its camera zone
		// unlocks only the camera.
		Assert.False(game.m_bCanSwap || game.m_bCanUseSpecial || game.m_bCanMoveCamera);
		Host.Trigger(tipper, Play.Obj("ShowCamControls", Vector3.zero), "Stay");
		Play.Frames(2);
		Assert.True(game.m_bCanMoveCamera);
		Assert.False(game.m_bCanUseSpecial);

		tipper = TipScene(typeof(PaperTutorial1));
		game = MainGame.GetInstance();
		// PaperTutorial1 locks specials again after something else allowed them, until its ability
		// zone is entered.
		game.m_bCanUseSpecial = true;
		Play.Frames(1);
		Assert.False(game.m_bCanUseSpecial);
		Host.Trigger(tipper, Play.Obj("ShowAbilityText", Vector3.zero), "Enter");
		Play.Frames(1);
		Assert.True(game.m_bCanUseSpecial);

		// Starting from a checkpoint leaves MetalTutorial1's specials usable.
		TipScene(typeof(MetalTutorial1), () => MainGame.m_bStartLevelFromCheckpoint = true);
		Play.Frames(1);
		Assert.True(MainGame.GetInstance().m_bCanUseSpecial);
	}

	[Fact]
	public void PaperTutorial2_FreezesTheCrateOnTheLift_EvenWithTipsOff()
	{
		PaperTutorial2 tutorial = TipScene(typeof(PaperTutorial2), () => MainMenuScript.m_bTipBoxesEnabled = false).GetComponent<PaperTutorial2>();
		// The crate starts free. Once it sits 0.5 above the end lift collider's position, it is
		// frozen on the next frame, even with tips off.
		Assert.Equal(RigidbodyConstraints.None, tutorial.m_MovingCrate.rigidbody.constraints);
		tutorial.m_MovingCrate.transform.position = new Vector3(0, 100.5f, 0);
		Play.Frames(1);
		Assert.Equal(RigidbodyConstraints.FreezeAll, tutorial.m_MovingCrate.rigidbody.constraints);
	}
}

public class LevelScriptTests
{
	static bool Near(Vector3 a, Vector3 b) { return (a - b).magnitude < 0.01f; }

	/// <summary>
	/// Builds a level with a follower object that carries TeamTutorial1 and points at itself as the
	/// trigger follower. The optional hook runs first and one frame runs after.
	/// </summary>
	static TeamTutorial1 Team(Action before = null)
	{
		Play.Level();
		if (before != null) before();
		GameObject follower = Play.Obj("Follower", Vector3.zero);
		TeamTutorial1 team = follower.AddComponent<TeamTutorial1>();
		team.m_MarbleTriggerFollower = follower;
		Play.Frames(1);
		return team;
	}

	[Fact]
	public void TeamTutorial1_IntroPages_ThenSwapKeyGivesControlBack()
	{
		TeamTutorial1 team = Team();
		MainGame game = MainGame.GetInstance();
		// The begin zone opens the intro, which draws a Next button and locks moving, swapping,
		// specials and the timer.
		Host.Trigger(team.gameObject, Play.Obj("ShowBeginText", Vector3.zero), "Stay");
		Play.Frames(1);
		Assert.Contains("Next", GUI.drawn);
		Assert.False(game.m_bCanMove || game.m_bCanSwap || game.m_bCanUseSpecial || game.m_bShowLevelTimer);
		// Pressing Next moves to the swap page and unlocks only swapping. The swap button then
		// closes the intro and unlocks the rest.
		GUI.pressed = "Next";
		Play.Frames(2);
		Assert.Contains("Swap Marbles: Q and E", GUI.drawn);
		Assert.True(game.m_bCanSwap);
		Assert.False(game.m_bCanMove);
		Input.buttonsDown.Add("SwapMarbleUp");
		Play.Frames(2);
		Assert.Empty(GUI.drawn);
		Assert.True(game.m_bCanMove && game.m_bCanMoveCamera && game.m_bCanUseSpecial && game.m_bShowLevelTimer);
	}

	[Fact]
	public void TeamTutorial1_HintStopsTheMarbleOnce_UntilOkay_AndACheckpointSkipsTheIntro()
	{
		TeamTutorial1 team = Team();
		MainGame game = MainGame.GetInstance();
		GameObject zone = Play.Obj("ShowCrat3Text", Vector3.zero);
		// Entering the crate hint zone zeroes the selected marble's velocity, sets its drag to 2
		// and locks all controls until Okay is pressed.
		game.m_SelectedMarble.rigidbody.velocity = new Vector3(5, 0, 5);
		Host.Trigger(team.gameObject, zone, "Enter");
		Play.Frames(1);
		Assert.Equal(Vector3.zero, game.m_SelectedMarble.rigidbody.velocity);
		Assert.Equal(2f, game.m_SelectedMarble.rigidbody.drag);
		Assert.False(game.m_bCanMove || game.m_bCanMoveCamera || game.m_bCanSwap || game.m_bCanUseSpecial);
		GUI.pressed = "Okay";
		Play.Frames(2);
		Assert.True(game.m_bCanMove && game.m_bCanMoveCamera && game.m_bCanSwap && game.m_bCanUseSpecial);
		// A second entry into the same zone shows nothing and locks nothing.
		Host.Trigger(team.gameObject, zone, "Enter");
		Play.Frames(1);
		Assert.True(game.m_bCanMove);
		Assert.Empty(GUI.drawn);

		// Starting from a checkpoint skips the intro and keeps the timer shown.
		team = Team(() => MainGame.m_bStartLevelFromCheckpoint = true);
		Host.Trigger(team.gameObject, Play.Obj("ShowBeginText", Vector3.zero), "Stay");
		Play.Frames(1);
		Assert.Empty(GUI.drawn);
		Assert.True(MainGame.GetInstance().m_bShowLevelTimer);
	}

	[Fact]
	public void TeamTutorial2_KeepsItsFollowerOnTheSelectedMarble()
	{
		MainGame game = Play.Level();
		GameObject follower = Play.Obj("Follower", Vector3.zero);
		follower.AddComponent<TeamTutorial2>().m_MarbleTriggerFollower = follower;
		// With metal selected, one frame moves the follower onto the metal marble.
		game.m_SelectedMarble = game.m_MetalMarble;
		Play.Frames(1);
		Assert.True(Near(game.m_MetalMarble.transform.position, follower.transform.position));
	}

	[Fact]
	public void FireSineWave_SevenParticlesNeverDie_AndSwaySideways_NeighboursMirrored()
	{
		Play.Level();
		GameObject fire = new GameObject("Fire");
		fire.AddComponent<ParticleEmitter>();
		fire.AddComponent<FireSineWave>();
		// After five frames, even-numbered particles move toward -x and odd ones toward +x.
		Play.Frames(5);
		// Every wave is still in its first half turn: neighbours sway in opposite directions.
		Particle[] particles = fire.GetComponent<ParticleEmitter>().particles;
		for (int i = 0; i < particles.Length; i++)
			Assert.Equal(i % 2 == 0 ? -1 : 1, Math.Sign(particles[i].velocity.x));
		// After 400 frames there are still seven particles. Each moves only along x, by at most
		// 1.8, with its energy held at the start value, and at least one is still moving.
		Play.Frames(400);
		particles = fire.GetComponent<ParticleEmitter>().particles;
		Assert.Equal(7, particles.Length);
		foreach (Particle p in particles)
		{
			Assert.True(Math.Abs(p.velocity.x) <= 1.8f && p.velocity.y == 0 && p.velocity.z == 0);
			Assert.Equal(p.startEnergy, p.energy, 1);
		}
		Assert.Contains(particles, p => p.velocity.x != 0);
	}

	/// <summary>
	/// Each row gives the expected sign of the forward vector's y halfway through the flip down and
	/// halfway through the flip up.
	/// </summary>
	[Theory]
	[InlineData(FlipperBehavior.FlipDirection.FORWARD, -1, 1)]
	[InlineData(FlipperBehavior.FlipDirection.BACKWARD, 1, -1)]
	[InlineData(FlipperBehavior.FlipDirection.ALTERNATING_A, 1, 1)]
	[InlineData(FlipperBehavior.FlipDirection.ALTERNATING_B, -1, -1)]
	public void FlipperBehavior_TurnsHalfATurnEachWay_AndStopsExactly(FlipperBehavior.FlipDirection direction, float downSign, float upSign)
	{
		Play.Level();
		FlipperBehavior flipper = new GameObject("Blade").AddComponent<FlipperBehavior>();
		flipper.p_FlipDirection = direction;
		Play.Frames(1);
		// After 25 frames the blade is past a quarter turn, and 40 more frames see it stopped with
		// forward reversed. FlipToTop brings forward back to +z and FlipToBottom turns it to -z
		// again.
		flipper.Flip();
		Play.Frames(25);
		// A quarter turn about x points the blade's forward down or up.
		Assert.Equal(downSign, (flipper.transform.rotation * Vector3.forward).y, 1);
		Play.Frames(40);
		Assert.Equal(FlipperBehavior.FlipStatus.NOT_FLIPPING, flipper.p_FlipStatus);
		Assert.True(Near(new Vector3(0, 0, -1), flipper.transform.rotation * Vector3.forward));
		flipper.FlipToTop();
		Play.Frames(25);
		Assert.Equal(upSign, (flipper.transform.rotation * Vector3.forward).y, 1);
		Play.Frames(40);
		Assert.Equal(FlipperBehavior.FlipStatus.NOT_FLIPPING, flipper.p_FlipStatus);
		Assert.True(Near(Vector3.forward, flipper.transform.rotation * Vector3.forward));
		flipper.FlipToBottom();
		Play.Frames(60);
		Assert.True(Near(new Vector3(0, 0, -1), flipper.transform.rotation * Vector3.forward));
	}

	[Fact]
	public void Glow_WidensAndPulsesWhileLit_ThenRestoresTheMaterialsOutline()
	{
		MainGame game = Play.Level();
		Material material = game.m_PaperMarble.renderer.material;
		Glow glow = game.m_PaperMarble.AddComponent<Glow>();
		Play.Frames(1);
		// While lit, the outline widens to 0.005 and its colour keeps changing. Turning it off
		// sets the width to 0.002 and the colour to black within one frame.
		glow.hilite = true;
		Play.Frames(10);
		Assert.Equal(0.005f, material.GetFloat("_Outline"), 5);
		Color first = material.GetColor("_OutlineColor");
		Play.Frames(10);
		Assert.NotEqual(first, material.GetColor("_OutlineColor"));
		glow.hilite = false;
		Play.Frames(1);
		Assert.Equal(0.002f, material.GetFloat("_Outline"), 5);
		Assert.Equal(Color.black, material.GetColor("_OutlineColor"));
	}

	[Fact]
	public void ProjectShadowOnObj_FollowsItsMarbleOnTheGround_FlatOnSlopes()
	{
		MainGame game = Play.Level();
		// The ground is scaled to 100 by 100 with its centre at y -10. With the metal marble on
		// the ground, the expected shadow height is -9.5 plus 1.71175, facing straight down.
		GameObject ground = Play.Obj("Ground", new Vector3(0, -10, 0));
		ground.transform.localScale = new Vector3(100, 1, 100);
		GameObject shadow = new GameObject("Shadow");
		shadow.AddComponent<Projector>();
		shadow.AddComponent<ProjectShadowOnObj>().m_ObjectToFollow = game.m_MetalMarble;
		game.m_bMetalOnGround = true;
		Play.Frames(1);
		Assert.True(Near(new Vector3(3, -9.5f + 1.71175f, 0), shadow.transform.position));
		Assert.True(Near(Vector3.up * -1, shadow.transform.forward));

		// Tilting the ground 30 degrees about z tilts the shadow's forward to minus the ground's
		// tilted up.
		ground.transform.rotation = Quaternion.Euler(0, 0, 30);
		Play.Frames(1);
		Assert.True(Near(-(Quaternion.Euler(0, 0, 30) * Vector3.up), shadow.transform.forward));

		// With no ground below and the marble falling fast, the shadow is moved to y 10000.
		UnityEngine.Object.Destroy(ground);
		game.m_MetalMarble.rigidbody.velocity = new Vector3(0, -15, 0);
		Play.Frames(1);
		Assert.Equal(10000f, shadow.transform.position.y);
	}

	[Fact]
	public void ProjectShadowOnObj_GrowsWithThePaperMarble()
	{
		MainGame game = Play.Level();
		Play.Obj("Ground", new Vector3(0, -1, 0)).transform.localScale = new Vector3(100, 1, 100);
		GameObject shadow = new GameObject("Shadow");
		Projector projector = shadow.AddComponent<Projector>();
		shadow.AddComponent<ProjectShadowOnObj>().m_ObjectToFollow = game.m_PaperMarble;
		Play.Frames(1);
		// Scaling the paper marble by 1.5 sets the projector size to 6.75, which is 1.5 times 4.5.
		game.m_PaperMarble.transform.localScale = Vector3.one * 1.5f;
		Play.Frames(1);
		Assert.Equal(6.75f, projector.orthographicSize, 3);
	}

	[Fact]
	public void RespawnFallenObject_ReturnsBelowTheLowPoint_ClearedAndFadingIn()
	{
		MainGame game = Play.Level();
		game.m_fCurrentLevelLowPoint = -20f;
		GameObject crate = Play.Obj("Crate", new Vector3(0, 0, 0));
		crate.tag = "Crate";
		crate.AddComponent<Renderer>().material = new Material(Shader.Find("Toon/Lighted"));
		Rigidbody body = crate.AddComponent<Rigidbody>();
		body.constraints = RigidbodyConstraints.FreezeAll;
		RespawnFallenObject respawn = crate.AddComponent<RespawnFallenObject>();
		respawn.m_vRespawnLocation = new Vector3(1, 2, 3);
		// The level's low point is -20, and the crate's Start removes its constraints.
		Play.Frames(1);
		Assert.Equal(RigidbodyConstraints.None, body.constraints);

		crate.transform.position = new Vector3(0, -25, 0);
		crate.transform.rotation = Quaternion.Euler(10, 20, 30);
		body.velocity = new Vector3(0, -10, 0);
		// Below the low point, the crate returns to its respawn point with no velocity, no
		// rotation and all constraints on. It is drawn with the transparent shader at alpha 0.02,
		// and within 60 frames it is opaque again on its first shader.
		Play.Frames(1);
		Assert.True(Near(new Vector3(1, 2, 3), crate.transform.position));
		Assert.Equal(Vector3.zero, body.velocity);
		Assert.True(Near(Vector3.forward, crate.transform.forward));
		Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
		Assert.Equal(0.02f, crate.renderer.material.color.a, 3);
		Assert.Equal("Toon/LightedTransparent", crate.renderer.material.shader.name);
		Play.Frames(60);
		Assert.Equal(1f, crate.renderer.material.color.a);
		Assert.Equal("Toon/Lighted", crate.renderer.material.shader.name);
	}

	[Fact]
	public void RotateObjects_RockBetweenTheirLimits_RestingAtEachEnd_AndStopWhilePaused()
	{
		MainGame game = Play.Level();
		RotateObjectOnY fan = new GameObject("Fan").AddComponent<RotateObjectOnY>();
		fan.fLowPoint = 30;
		fan.fHighPoint = 330;
		fan.fPauseTime = 0.5f;
		fan.fMoveSpeed = 100;
		Play.Frames(16);
		// A little past 30, it rests half a second, then snaps back to 30 and turns the other way.
		float rest = fan.transform.eulerAngles.y;
		Assert.True(rest > 30 && rest < 33);
		// The fan holds still through 20 frames of rest, and 10 frames later it is below 30,
		// turning back.
		Play.Frames(20);
		Assert.Equal(rest, fan.transform.eulerAngles.y);
		Play.Frames(10);
		Assert.True(fan.transform.eulerAngles.y < 30);
		// Pausing the game freezes the fan and keeps a newly added rotater from turning.
		game.m_bIsPaused = true;
		float y = fan.transform.eulerAngles.y;
		Play.Frames(10);
		Assert.Equal(y, fan.transform.eulerAngles.y);

		rotater spin = new GameObject("Spinner").AddComponent<rotater>();
		spin.xSpeed = 90;
		Play.Frames(10);
		Assert.Equal(0f, spin.transform.eulerAngles.x);
		game.m_bIsPaused = false;
		Play.Frames(10);
		// 18 degrees after ten frames matches an xSpeed of 90 per second over ten frames of 0.02
		// s.
		Assert.Equal(18f, spin.transform.eulerAngles.x, 1);
	}

	[Fact]
	public void RotateObjectOnXAndZ_TurnOnTheirOwnAxes()
	{
		Play.Level();
		RotateObjectOnX x = new GameObject("X").AddComponent<RotateObjectOnX>();
		RotateObjectOnZ z = new GameObject("Z").AddComponent<RotateObjectOnZ>();
		foreach (MonoBehaviour m in new MonoBehaviour[] { x, z })
			m.GetType().GetField("fMoveSpeed").SetValue(m, 50f);
		x.fLowPoint = z.fLowPoint = 20;
		x.fHighPoint = z.fHighPoint = 340;
		Play.Frames(10);
		// Ten frames at a speed of 50 give 10 degrees, as 50 × 10 × 0.02.
		Assert.Equal(10f, x.transform.eulerAngles.x, 1);
		Assert.Equal(10f, z.transform.eulerAngles.z, 1);
		// Past 20 they turn back.
		Play.Frames(15);
		Assert.InRange(x.transform.eulerAngles.x, 14f, 19f);
		Assert.InRange(z.transform.eulerAngles.z, 14f, 19f);
	}

	[Fact]
	public void StayOnPlatform_CarriesWhatTouchesIt_UntilContactEnds()
	{
		MainGame game = Play.Level();
		GameObject platform = Play.Obj("Platform", Vector3.zero);
		platform.AddComponent<StayOnPlatform>();
		GameObject crate = Play.Obj("Crate2", new Vector3(0, 1, 0));
		GameObject rock = Play.Obj("Rock", new Vector3(0, 1, 0));
		Play.Frames(1);
		// The marble's trigger and the crate's collision attach them to the platform. The rock's
		// trigger, though entered, does not attach it.
		Host.Trigger(game.m_RubberMarble, platform, "Enter");
		Host.Collide(crate, platform, "Stay");
		Host.Trigger(rock, platform, "Enter");
		// Raising the platform by 5 carries the marble and the crate from y 1 to y 6 and leaves
		// the rock at 1. Ending contact clears their parent.
		platform.transform.position = new Vector3(0, 5, 0);
		Assert.True(Near(new Vector3(0, 6, 0), game.m_RubberMarble.transform.position));
		Assert.True(Near(new Vector3(0, 6, 0), crate.transform.position));
		Assert.True(Near(new Vector3(0, 1, 0), rock.transform.position));
		Host.Trigger(game.m_RubberMarble, platform, "Exit");
		Host.Collide(crate, platform, "Exit");
		Assert.Null(game.m_RubberMarble.transform.parent);
		Assert.Null(crate.transform.parent);
	}

	[Fact]
	public void TrapDoor_ShakesThenOpensAndFreesBothHalves()
	{
		MainGame game = Play.Level();
		// Both halves start kinematic, with two ConfigurableJoints each.
		GameObject door = new GameObject("TrapDoor");
		door.transform.position = new Vector3(10, 0, 0);
		foreach (string side in new[] { "LeftSide", "RightSide" })
		{
			GameObject half = new GameObject(side);
			half.transform.parent = door.transform;
			half.AddComponent<Rigidbody>().isKinematic = true;
			half.AddComponent<ConfigurableJoint>();
			half.AddComponent<ConfigurableJoint>();
		}
		TrapDoor trap = door.AddComponent<TrapDoor>();
		// Until m_bDoCollapse is set, the door stays at x 10.
		Play.Frames(5);
		Assert.Equal(10f, door.transform.position.x);
		trap.m_bDoCollapse = true;
		// Once the collapse starts, the door shakes within 0.25 of x 10 for 20 frames without the
		// open sound. By 45 frames the sound plays, the door is back at 10, neither half is
		// kinematic and every joint limits its z rotation.
		Play.Frames(20);
		Assert.InRange(door.transform.position.x, 9.75f, 10.25f);
		Assert.False(game.m_2DSoundEffects["trapDoorOpen"].isPlaying);
		Play.Frames(25);
		Assert.True(game.m_2DSoundEffects["trapDoorOpen"].isPlaying);
		Assert.Equal(10f, door.transform.position.x);
		foreach (Transform half in door.transform)
		{
			Assert.False(half.rigidbody.isKinematic);
			foreach (ConfigurableJoint hinge in half.GetComponents<ConfigurableJoint>())
				Assert.Equal(ConfigurableJointMotion.Limited, hinge.angularZMotion);
		}
	}

	[Fact]
	public void WeightingPool_KeepsTheLiftsFiveAboveTheWaterCrate()
	{
		Play.Level();
		GameObject lifts = new GameObject("CrateLiftGroup");
		GameObject crate = Play.Obj("Crate_W", new Vector3(4, 2, 6));
		new GameObject("Pool").AddComponent<WeightingPool>();
		Play.Frames(1);
		// Moving the crate to (1, -3, 2) moves the lift group to (1, 2, 2), five above it.
		crate.transform.position = new Vector3(1, -3, 2);
		Play.Frames(1);
		Assert.True(Near(new Vector3(1, 2, 2), lifts.transform.position));
	}

	[Fact]
	public void ThreadedExecuter_RunsOnANewThread_AndHandsTheResultOn()
	{
		// The worker records its thread id, and the callback stores the result and releases the
		// wait, which gives up after five seconds.
		int caller = Environment.CurrentManagedThreadId;
		int worker = caller;
		string received = null;
		ManualResetEventSlim done = new ManualResetEventSlim();
		ThreadedExecuter<string> executer = new ThreadedExecuter<string>(() => { worker = Environment.CurrentManagedThreadId; return "result"; },
			r => { received = r; done.Set(); });
		executer.Start();
		Assert.True(done.Wait(5000));
		Assert.Equal("result", received);
		Assert.NotEqual(caller, worker);
	}
}
