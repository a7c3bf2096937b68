// Jobs 12 to 26: the level scripts, each in a small level scene run frame by frame.
using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static bool Near(Vector3 a, Vector3 b) { return (a - b).magnitude < 0.01f; }

	[Fact]
	public void MainGame_IsTheLevelsInstance_ReadsTheArrows_AndPlaysNamedSounds()
	{
		MainGame game = Play.Level();
		Input.axes["Vertical"] = 1f;
		Input.axes["Horizontal"] = -1f;
		Play.Frames(1);
		Assert.Same(game, MainGame.GetInstance());
		Assert.True(game.m_bPressingUp && game.m_bPressingLeft);
		Assert.False(game.m_bPressingDown || game.m_bPressingRight);
		Play.Frames(1);
		Assert.False(game.m_bPressingUp || game.m_bPressingLeft);
		Assert.Same(Play.Any("trapDoorOpen").GetComponent<AudioSource>(), game.m_2DSoundEffects["trapDoorOpen"]);
	}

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
		GameObject mover = Play.Obj("Mover", new Vector3(300, 0, 0));
		mover.AddComponent<DontGoThroughThings>();
		Play.Frames(1);
		Host.Trigger(mover, Play.Obj("WallA", Vector3.zero), "Stay");
		Assert.True(Near(new Vector3(336, 0, -9.148252f), mover.transform.position));
		mover.transform.position = new Vector3(370, 0, -20);
		Host.Trigger(mover, Play.Obj("WaterTile1", Vector3.zero), "Stay");
		Assert.Equal(376.0804f, mover.transform.position.x, 3);
		mover.transform.position = new Vector3(370, 0, -40);
		Host.Trigger(mover, Play.Obj("WaterTile1", Vector3.zero), "Stay");
		Assert.Equal(370f, mover.transform.position.x, 3);
	}
}

public class TipBoxTests
{
	static readonly string[] s_Boxes = { "WelcomeBox", "CamBox", "EndBox", "JumpBox", "CamZoomBox", "HazardBox", "DeathBox", "FireBox",
		"CheckpointBox", "PhysicsBox", "WaterBox", "PaperBox", "AbilityBox", "HorBox", "CrateBox", "VertBox", "BeginBox", "BoostCoolBox",
		"Tr4pDoorBox", "BuzzS4wBox", "FenceBox", "W4terBox", "F4nBox", "Butt0nBox", "LightEnoughBox", "Ch3ckpointBox", "Magn3tBoostBox",
		"Magn3tAttractOtherBox", "Magn3tDetachBox", "El3ctricBox", "Endpoint" };

	// A level with every tip box and the script on the object that meets the zones.
	static GameObject TipScene(Type script, Action before = null)
	{
		MainGame game = Play.Level();
		if (before != null) before();
		foreach (string box in s_Boxes)
			new GameObject(box);
		GameObject tipper = Play.Obj("Tipper", Vector3.zero);
		Component c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(tipper, null);
		if (c is PaperTutorial2)
		{
			((PaperTutorial2)c).m_MovingCrate = Play.Obj("Crate", new Vector3(0, 50, 0));
			((PaperTutorial2)c).m_MovingCrate.AddComponent<Rigidbody>();
			((PaperTutorial2)c).m_EndLiftCollider = Play.Obj("EndLift", new Vector3(0, 100, 0)).GetComponent<BoxCollider>();
		}
		Play.Frames(1);
		return tipper;
	}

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
		Assert.False(Play.Any(box).active);
		Host.Trigger(tipper, zoneObject, phase);
		Assert.True(Play.Any(box).active);
		Assert.False(MainGame.GetInstance().m_bShowLevelTimer);
		Host.Trigger(tipper, zoneObject, "Exit");
		Play.Frames(1);
		Assert.False(Play.Any(box).active);
		Assert.True(MainGame.GetInstance().m_bShowLevelTimer);
	}

	[Fact]
	public void TipBoxes_StayHidden_WithTipsOff_AndTheCheckpointTipInHardcore()
	{
		foreach (bool hardcore in new[] { false, true })
		{
			GameObject tipper = TipScene(typeof(RubberTutorial5), () =>
			{
				MainMenuScript.m_bTipBoxesEnabled = hardcore;
				MainMenuScript.m_bHardcoreModeActive = hardcore;
			});
			Host.Trigger(tipper, Play.Obj("ShowCh3ckpointText", Vector3.zero), "Enter");
			Assert.False(Play.Any("CheckpointBox").active);
		}
		GameObject follower = TipScene(typeof(TwoMarbleTutorial1), () => MainMenuScript.m_bTipBoxesEnabled = false);
		Host.Trigger(follower, Play.Obj("ShowBeginText", Vector3.zero), "Stay");
		Assert.False(Play.Any("BeginBox").active);
		Assert.True(MainGame.GetInstance().m_bShowLevelTimer);
	}

	[Fact]
	public void TipBoxes_LockSwapsSpecialsAndTheCamera_UntilTheirZones()
	{
		GameObject tipper = TipScene(typeof(RubberTutorial1));
		MainGame game = MainGame.GetInstance();
		Assert.False(game.m_bCanSwap || game.m_bCanUseSpecial || game.m_bCanMoveCamera);
		Host.Trigger(tipper, Play.Obj("ShowCamControls", Vector3.zero), "Stay");
		Play.Frames(2);
		Assert.True(game.m_bCanMoveCamera);
		Assert.False(game.m_bCanUseSpecial);

		tipper = TipScene(typeof(PaperTutorial1));
		game = MainGame.GetInstance();
		game.m_bCanUseSpecial = true;
		Play.Frames(1);
		Assert.False(game.m_bCanUseSpecial);
		Host.Trigger(tipper, Play.Obj("ShowAbilityText", Vector3.zero), "Enter");
		Play.Frames(1);
		Assert.True(game.m_bCanUseSpecial);

		TipScene(typeof(MetalTutorial1), () => MainGame.m_bStartLevelFromCheckpoint = true);
		Play.Frames(1);
		Assert.True(MainGame.GetInstance().m_bCanUseSpecial);
	}

	[Fact]
	public void PaperTutorial2_FreezesTheCrateOnTheLift_EvenWithTipsOff()
	{
		PaperTutorial2 tutorial = TipScene(typeof(PaperTutorial2), () => MainMenuScript.m_bTipBoxesEnabled = false).GetComponent<PaperTutorial2>();
		Assert.Equal(RigidbodyConstraints.None, tutorial.m_MovingCrate.rigidbody.constraints);
		tutorial.m_MovingCrate.transform.position = new Vector3(0, 100.5f, 0);
		Play.Frames(1);
		Assert.Equal(RigidbodyConstraints.FreezeAll, tutorial.m_MovingCrate.rigidbody.constraints);
	}
}
