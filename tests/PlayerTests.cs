/*
 * Drives the player through simulated input and time in a freshly loaded room, then checks what
 * fragmenting, recall, flux, assimilation, damage, respawn, checkpoints, movement, audio and the
 * hand effects leave behind in the scene, the HUD draws and the sound state. Each test gets its
 * own instance, so the constructor resets Rig, loads the room and runs 0.2 s before any input.
 * Tests then alternate feeding input (Hold, Press, Input.SetKey and SetButton) with advancing time
 * (Host.Run, Host.Frame, Rig.Frames, Rig.Until), asserting after each step, so the order of input
 * and waits is part of what is checked.
 */
using UnityEngine;
using Xunit;

/// <summary>The player's jobs: J12 to J23.</summary>
public class PlayerTests
{
	/// <summary>
	/// Handles to the loaded player's parts; xUnit builds a new test-class instance per test, so
	/// this is never shared between tests.
	/// </summary>
	readonly PlayerRig rig;

	public PlayerTests()
	{
		// Reset comes before loading so the room is built into cleared Rig and Host state instead
		// of on top of an earlier test's objects.
		Rig.Reset();
		rig = Rig.LoadRoom();
		// The 0.2 s run lets the room's start-up finish before a test's first input.
		Host.Run(0.2f);
	}

	[Fact] // J12
	public void FragmentMakesOneCloneOnTheWallInViewAndOutOfRangeShowsTheReticle()
	{
		// After a short turn the clone lands on the wall at z between 1.19 and 1.21, facing yaw 0
		// within ±0.01°.
		Rig.Hold("Mouse X", 1, 0.1f);
		GameObject clone = Rig.Fragment();
		Assert.Equal("player_Subject12(Clone)", clone.name);
		Assert.InRange(clone.transform.position.z, 1.19f, 1.21f);
		Assert.InRange(clone.transform.eulerAngles.y, -0.01f, 0.01f);
		// The new clone must also be the one held in Clone1ForSwitching.
		Assert.Same(clone, rig.Main.Clone1ForSwitching);

		// A full second of turning leaves no wall in range; the next fragment removes the existing
		// clone (Unity's bool conversion is false for a destroyed object), spawns none and draws
		// the range reticle.
		Rig.Hold("Mouse X", 1, 1f);
		Rig.Hold("Fragment", 1, 0.1f);
		Assert.False(clone);
		Assert.Null(GameObject.FindGameObjectWithTag("Clone1"));
		Assert.True(Rig.Drawn(rig.Clones.RangeReticle));
	}

	[Fact] // J15
	public void AssimilateKillsTheScientistInViewAndEarnsAClone()
	{
		// A scientist at x = 3 facing 90°; half a second of turning brings him into assassin
		// range, which shows the outer crosshair and the assimilation popup.
		GameObject scientist = Rig.Scientist(new Vector3(3, 1, 0), 90);
		Rig.Hold("Mouse X", 1, 0.5f);
		Assert.True(rig.Main.InAssassinRange);
		Assert.True(Rig.Drawn(rig.Main.crosshairOut) && Rig.Drawn(rig.Main.AssimilationPopup_alt));
		// Right mouse assimilates; 30 frames later a ragdoll replaces him, one clone is earned and
		// the range flag is cleared.
		Rig.Press(KeyCode.Mouse1);
		Rig.Frames(30);
		Assert.False(scientist);
		Assert.NotNull(GameObject.Find("RagScientist(Clone)"));
		Assert.Equal(1, rig.Main.ClonesAvailable);
		Assert.False(rig.Main.InAssassinRange);
	}

	[Fact]
	public void TheSurfaceInViewDecidesWhereTheCloneStands()
	{
		GameObject wall = GameObject.Find("Wall");
		// A CantSpawn tag makes fragmenting return null and draws the can't-spawn reticle instead.
		wall.tag = "CantSpawn";
		Assert.Null(Rig.Fragment());
		Assert.True(Rig.Drawn(rig.Clones.CantSpawnReticle));

		wall.tag = "Scaffold";
		// On a Scaffold surface the clone is placed at (0, 1.78, 1.7) instead of the ordinary
		// wall's z of about 1.2.
		Assert.Equal(new Vector3(0, 1.78f, 1.7f), Rig.Fragment().transform.position);

		// With a ceiling slab above and the view moved by Mouse Y, the clone stands at y ≈ 0.8.
		Rig.Box("Ceiling", new Vector3(0, 3.5f, 0), new Vector3(4, 1, 4));
		Rig.Hold("Mouse Y", 1, 0.5f);
		Assert.InRange(Rig.Fragment().transform.position.y, 0.79f, 0.81f);
	}

	[Fact]
	public void ClonesEarnedStayWithinFourAndDeathLeavesOne()
	{
		// Five Currency calls earn only four clones, the cap; a death from 10 damage then leaves
		// one, not zero.
		for (int i = 0; i < 5; i++)
			rig.Main.Currency();
		Assert.Equal(4, rig.Main.ClonesAvailable);
		rig.Health.Damage(10, 0);
		Assert.Equal(1, rig.Main.ClonesAvailable);
	}

	[Fact] // J13
	public void RecallWavesTheHandsThenRemovesTheCloneWithTheRetractParticlesAndTheSnap()
	{
		GameObject clone = Rig.Fragment();
		Vector3 at = clone.transform.position;
		// Recall starts both hands' recall clips together; the clone survives 0.4 s and is gone by
		// 0.5 s, when the retract particles appear 1.75 m above where it stood and the snap plays.
		Rig.Press("Recall");
		Assert.True(rig.RightHand.animation.IsPlaying("RHand_Recall") && rig.LeftHand.animation.IsPlaying("LHand_Recall"));
		Host.Run(0.4f);
		Assert.True(clone);
		Host.Run(0.1f);
		Assert.False(clone);
		Assert.Equal(at + new Vector3(0, 1.75f, 0), GameObject.Find("RetractParticles(Clone)").transform.position);
		Assert.True(AudioController.IsPlaying("Finger_Snap"));

		// A fragment before the recall is done replaces the clone, and the recall leaves the new one.
		Rig.Fragment();
		Rig.Press("Recall");
		// next still exists 0.6 s later, past the 0.5 s removal time measured above, so the
		// pending recall does not take the replacement.
		GameObject next = Rig.Fragment();
		Host.Run(0.6f);
		Assert.True(next);
	}

	[Fact] // J14
	public void FluxSwapsPlayerAndCloneInBulletTimeKillingTheScientistOnThePath()
	{
		// A chasing scientist at x = -5 and a far wall at x = 7; CloneRange is raised to 8 so the
		// fragment after turning can reach that wall.
		GameObject chaser = Rig.Scientist(new Vector3(-5, 1, 0), 60);
		Rig.Box("FarWall", new Vector3(7, 1.5f, 0), new Vector3(0.2f, 3, 4));
		rig.Clones.CloneRange = 8;
		Rig.Hold("Mouse X", 1, 0.5f);
		GameObject clone = Rig.Fragment();
		// from and to record both ends of the swap: the clone must appear where the player stood
		// and the player must end at the clone's x.
		Vector3 from = rig.Player.transform.position, to = clone.transform.position;
		GameObject victim = Rig.Scientist(new Vector3(3, 1, 0), 60);
		Host.Run(0.5f);
		// Before flux the chaser targets the player; one frame of held Flux slows time to 0.2,
		// sets the blur to 0.8, moves the clone to from and retargets the chaser onto the clone.
		Assert.Same(rig.Player, chaser.GetComponent<UnitAI>().target);
		Input.SetButton("Flux", true);
		Host.Frame();
		Assert.Equal(0.2f, Time.timeScale);
		Assert.Equal(0.8f, rig.FPSCamera.GetComponent<MotionBlur>().blurAmount);
		Assert.Equal(from, clone.transform.position);
		Assert.Same(clone, chaser.GetComponent<UnitAI>().target);
		// The victim at x = 3 lies on the dash toward the clone, so 2 s kills him; on arrival x
		// matches to 3 decimal places and time scale and blur are back to 1 and 0.
		Host.Run(2f);
		Assert.False(victim);
		Assert.Equal(to.x, rig.Player.transform.position.x, 3);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, rig.FPSCamera.GetComponent<MotionBlur>().blurAmount);

		// Killed during a dash to a clone on the wall ahead of his spawn, he stays where he respawns.
		Input.SetButton("Flux", false);
		// The first Damage kills the player and 2.5 s covers the respawn; a second death during
		// the next flux dash must leave him at z ≈ 0 with normal time scale.
		rig.Health.Damage(10, 0);
		Host.Run(2.5f);
		Rig.Fragment();
		Rig.Press("Flux");
		rig.Health.Damage(10, 0);
		Host.Run(0.5f);
		Assert.Equal(0f, rig.Player.transform.position.z, 2);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact] // J16
	public void WalkingOffALedgeOntoAScientistStompsHimAndThePlayerLandsGrounded()
	{
		// The room's floor ends 1 m behind the player; a ledge goes on 2 m more, 2.3 m above a pit floor.
		GameObject.Find("Floor").transform.position = new Vector3(0, -0.5f, 29);
		Rig.Box("Ledge", new Vector3(0, -0.5f, -2), new Vector3(2, 1, 2));
		Rig.Box("PitFloor", new Vector3(0, -2.8f, -15), new Vector3(60, 1, 30));
		GameObject scientist = Rig.Scientist(new Vector3(0, -1.3f, -3.7f));
		// Backing up until z < -3.3 puts him over the scientist at z = -3.7; the key is released
		// so only the fall brings him down, and the wait lasts until the scientist is destroyed.
		Input.SetKey(KeyCode.S, true);
		Rig.Until(() => rig.Player.transform.position.z < -3.3f);
		Input.SetKey(KeyCode.S, false);
		Rig.Until(() => !scientist);
		Assert.NotNull(GameObject.Find("RagScientist(Clone)"));
		Assert.True(AudioController.IsPlaying("Enemy_Death"));
		// His centre is past the edge, so he falls ever faster while he still stands on it.
		Host.Run(1f);
		// Still at the standing height 1.08 after 1 s, yet not grounded; stepping off with S drops
		// him onto the pit floor, whose top is 2.3 m lower, so he settles at 1.08 − 2.3 = −1.22.
		Assert.Equal(1.08f, rig.Player.transform.position.y, 3);
		Assert.False(rig.Main.PlayerGrounded);
		Input.SetKey(KeyCode.S, true);
		Rig.Until(() => rig.Main.PlayerGrounded);
		Input.SetKey(KeyCode.S, false);
		Host.Run(1f);
		Assert.Equal(-1.22f, rig.Player.transform.position.y, 3);
		Assert.True(rig.Main.PlayerGrounded);
	}

	[Fact] // J17
	public void TheHudShowsCrosshairConsolesPromptsAndPadArtAndHidesWhilePaused()
	{
		// A tutorial trigger numbered 1 around the player and four scientists from x = 1.5; after
		// turning, the outer crosshair, popup, bomb console and RTrigger prompt are all drawn
		// together.
		Rig.Trigger("Tutorial", Vector3.zero, new Vector3(3, 3, 3)).AddComponent<Trigger>().TriggerNumber = 1;
		for (int i = 0; i < 4; i++)
			Rig.Scientist(new Vector3(1.5f + i, 1, 0), 90);
		Rig.Hold("Mouse X", 1, 0.5f);
		UnitMain m = rig.Main;
		Assert.True(Rig.Drawn(m.crosshairOut) && Rig.Drawn(m.AssimilationPopup_alt) && Rig.Drawn(m.BombConsole) && Rig.Drawn(m.RTrigger_alt));
		// Twenty frames after one assimilation the inner crosshair and FourClones art show but the
		// B-button bomb prompt waits; it appears within the following second.
		Rig.Press(KeyCode.Mouse1);
		Rig.Frames(20);
		Assert.True(Rig.Drawn(m.crosshairIn) && Rig.Drawn(m.FourClones) && !Rig.Drawn(m.BombBButton_alt));
		Host.Run(1f);
		Assert.True(Rig.Drawn(m.BombBButton_alt));

		// With a clone out, each held arrow key lights only its own d-pad art.
		Rig.Hold("Mouse X", -1, 0.5f);
		Rig.Fragment();
		Input.SetKey(KeyCode.RightArrow, true);
		Host.Frame();
		Assert.True(Rig.Drawn(m.PiPDpadRight) && !Rig.Drawn(m.PiPDpadLeft));
		Input.SetKey(KeyCode.RightArrow, false);
		// Up shows the black picture-in-picture overlay with the background slid left (negative
		// x); 0.5 s after a pad named Pad is reported, the overlay is gone, clone controls show
		// and the background sits at x = 0.
		Input.SetKey(KeyCode.UpArrow, true);
		Host.Frame();
		Assert.True(Rig.Drawn(m.PiPBlack) && Rig.Drawn(m.PiPDpadUp) && Host.Draws.Find(d => d.texture == m.PiPBackgroundTexture).rect.x < 0);
		Input.SetJoystickNames("Pad");
		Host.Run(0.5f);
		Assert.True(!Rig.Drawn(m.PiPBlack) && Rig.Drawn(m.CloneControls) && Host.Draws.Find(d => d.texture == m.PiPBackgroundTexture).rect.x == 0);

		// Escape pauses, and then neither the crosshair nor the bomb console may be drawn.
		Rig.Press(KeyCode.Escape);
		Assert.False(Rig.Drawn(m.crosshairIn) || Rig.Drawn(m.BombConsole));
	}

	[Fact] // J18
	public void ShotsFlashAndBloodTheScreenDeathRespawnsThePlayerAndHealthRegrows()
	{
		// The shooter at x = -3 hits the clone first: its hit flash shows and Threat is 1 until
		// the clone dies, then 0.
		GameObject clone = Rig.Fragment();
		GameObject shooter = Rig.Scientist(new Vector3(-3, 1, 0), 90);
		Assert.True(Rig.Until(() => Rig.Drawn(clone.GetComponent<Health>().HitFlashClone)));
		Assert.Equal(1, rig.Main.Threat);
		Rig.Until(() => !clone);
		Assert.Equal(0, rig.Main.Threat);
		// The player's own hit then draws the flash and the blood splash at alpha 0.5 to two
		// decimals.
		Assert.True(Rig.Until(() => Rig.Drawn(rig.Health.HitFlash)));
		Assert.Equal(0.5f, Host.Draws.Find(d => d.texture == rig.Health.BloodSplash).color.a, 2);
		// Dying while turned away respawns him at (0, 1.5, 0) with yaw 0, Threat cleared and the
		// shooter's target dropped; 1.6 s later the death screen and all three restart images
		// show.
		Rig.Hold("Mouse X", -1, 0.5f);
		Rig.Until(() => rig.Health.Dead);
		Assert.Equal(new Vector3(0, 1.5f, 0), rig.Player.transform.position);
		Assert.Equal(0f, rig.Player.transform.eulerAngles.y, 2);
		Assert.Equal(0, rig.Main.Threat);
		Assert.Null(shooter.GetComponent<UnitAI>().target);
		Host.Run(1.6f);
		Assert.True(Rig.Drawn(rig.Health.DeathBackground) && Rig.Drawn(rig.Health.Restart1Tex) && Rig.Drawn(rig.Health.Restart2Tex) && Rig.Drawn(rig.Health.Restart3Tex));

		// Eight seconds after an assimilation the shooter is gone, health is back to 2 and the
		// death screen is hidden.
		Rig.Hold("Mouse X", -1, 0.5f);
		Rig.Press(KeyCode.Mouse1);
		Host.Run(8f);
		Assert.False(shooter);
		Assert.Equal(2f, rig.Health.health);
		Assert.False(Rig.Drawn(rig.Health.DeathBackground));

		// A 0.2 s PlayerHit length means that 0.5 s after a half-point hit the flash still shows
		// while the sound has ended.
		AudioController.Lengths["PlayerHit"] = 0.2f;
		rig.Health.Damage(0.5f, 0);
		Host.Run(0.5f);
		Assert.True(Rig.Drawn(rig.Health.HitFlash) && !AudioController.IsPlaying("PlayerHit"));
	}

	[Fact] // J19
	public void WalkingThroughACheckpointMakesItTheRespawnPoint()
	{
		// The checkpoint at x = 3, yaw 90, lies between the player and a kill volume at x = 7, so
		// walking right respawns him within 0.2 m of (3, 1.5, 0) facing 90°.
		Rig.CheckPoint(new Vector3(3, 1, 0), 90);
		Rig.KillVolume(new Vector3(7, 1, 0), new Vector3(1, 2, 4));
		Input.SetKey(KeyCode.D, true);
		Rig.Until(() => rig.Health.Dead);
		Assert.InRange(Vector3.Distance(new Vector3(3, 1.5f, 0), rig.Player.transform.position), 0, 0.2f);
		Assert.Equal(90f, rig.Player.transform.eulerAngles.y, 2);
	}

	[Fact] // J20
	public void WalkingIntoTheKillVolumeKillsThePlayerAndTheResetTakesTheClone()
	{
		GameObject clone = Rig.Fragment();
		// The volume is told the player's name, which need not be Player_v5.
		rig.Player.name = Rig.KillVolume(new Vector3(0, 1, -3), new Vector3(4, 2, 1)).Player = "Subject12";
		// One frame after death is enough for the reset: near the start, health 2, death screen
		// drawn and the clone removed.
		Input.SetKey(KeyCode.S, true);
		Rig.Until(() => rig.Health.Dead);
		Input.SetKey(KeyCode.S, false);
		Host.Frame();
		Assert.InRange(Vector3.Distance(new Vector3(0, 1.5f, 0), rig.Player.transform.position), 0, 0.2f);
		Assert.Equal(2f, rig.Health.health);
		Assert.True(Rig.Drawn(rig.Health.DeathBackground));
		Assert.False(clone);
	}

	[Fact] // J21
	public void KeysAndTheStickWalkTheWayThePlayerFacesJumpRisesAndFallsAndCrouchLowersUntilLetGo()
	{
		// After turning, 0.5 s of W moves x into 3.6–3.9 and 0.5 s of stick moves z into
		// −3.9…−3.6, so both inputs follow the facing; standing height stays 1.08.
		Rig.Hold("Mouse X", 1, 0.5f);
		Input.SetKey(KeyCode.W, true);
		Host.Run(0.5f);
		Input.SetKey(KeyCode.W, false);
		Assert.InRange(rig.Player.transform.position.x, 3.6f, 3.9f);
		Rig.Hold("Horizontal_xbox", 1, 0.5f);
		Assert.InRange(rig.Player.transform.position.z, -3.9f, -3.6f);
		Assert.Equal(1.08f, rig.Player.transform.position.y, 3);

		// The first frame off the ground already finds y between 1.58 and 1.78; falling back to
		// 1.081 must find him grounded.
		Rig.Press("Jump");
		Rig.Until(() => !rig.Controller.Grounded);
		Assert.InRange(rig.Player.transform.position.y, 1.58f, 1.78f);
		Rig.Until(() => rig.Player.transform.position.y <= 1.081f);
		Assert.True(rig.Controller.Grounded);

		// A second of crouch shrinks the controller height from 2 to 1 and lowers y by half that,
		// to 0.58; half a second after release both are restored.
		Input.SetButton("Crouch", true);
		Host.Run(1f);
		Assert.Equal(1f, rig.Player.GetComponent<CharacterController>().height);
		Assert.Equal(0.58f, rig.Player.transform.position.y, 3);
		Input.SetButton("Crouch", false);
		Host.Run(0.5f);
		Assert.Equal(2f, rig.Player.GetComponent<CharacterController>().height);
		Assert.Equal(1.08f, rig.Player.transform.position.y, 3);

		// From y = 100, one frame a second into the fall must drop exactly MaxFallSpeed ×
		// TempSpeed / 60, so this holds only once the fall has reached that cap.
		rig.Player.transform.position = new Vector3(0, 100, 0);
		Host.Run(1f);
		float y = rig.Player.transform.position.y;
		Host.Frame();
		Assert.Equal(rig.Controller.MaxFallSpeed * rig.Controller.TempSpeed / 60, y - rig.Player.transform.position.y, 3);
	}

	[Fact] // J22
	public void FootstepsAlternateWhileWalkingAndFragmentRecallAndJumpAreHeardOverTheMusic()
	{
		// The level playlist is already running; fragment, recall and jump each start their own
		// sound over it.
		Assert.Equal("Level_Music", AudioController.Music);
		Assert.True(AudioController.IsPlaylistPlaying());
		Rig.Fragment();
		Assert.True(AudioController.IsPlaying("Fragment"));
		Rig.Press("Recall");
		Assert.True(AudioController.IsPlaying("Recall"));
		Rig.Press("Jump");
		Assert.True(AudioController.IsPlaying("Player_Jump"));

		Host.Run(1f);
		// Both footstep clips are cut to 0.2 s so they cannot overlap: walking plays LFoot alone
		// at 0.2 s and RFoot alone at 0.65 s.
		AudioController.Lengths["LFoot"] = AudioController.Lengths["RFoot"] = 0.2f;
		Input.SetKey(KeyCode.D, true);
		Host.Run(0.2f);
		Assert.True(AudioController.IsPlaying("LFoot") && !AudioController.IsPlaying("RFoot"));
		Host.Run(0.45f);
		Assert.True(AudioController.IsPlaying("RFoot") && !AudioController.IsPlaying("LFoot"));
	}

	[Fact] // J23
	public void TheHandsSwingWhileWalkingIdleWhenStillAndCrackleOnAnAction()
	{
		Animation right = rig.RightHand.animation, left = rig.LeftHand.animation;
		// Walking 0.3 s plays both walk clips; letting go must bring both hands back to Idle.
		Input.SetKey(KeyCode.D, true);
		Host.Run(0.3f);
		Assert.True(right.IsPlaying("WalkRHand") && left.IsPlaying("WalkLHand"));
		Input.SetKey(KeyCode.D, false);
		Assert.True(Rig.Until(() => right.IsPlaying("Idle") && left.IsPlaying("Idle")));

		// The hand effects start on the Clear texture; left click switches both hands to Lightning
		// with an offset that moves each frame, and 3 s later both are Clear again.
		ScrollRight effect = rig.RightHand.GetComponent<ScrollRight>();
		ScrollLeft effectLeft = rig.LeftHand.GetComponent<ScrollLeft>();
		Assert.Same(effect.Clear, effect.HandEffect.mainTexture);
		Rig.Press(KeyCode.Mouse0);
		Assert.Same(effect.Lightning, effect.HandEffect.mainTexture);
		Assert.Same(effectLeft.Lightning, effectLeft.HandEffect.mainTexture);
		Vector2 offset = effect.HandEffect.mainTextureOffset;
		Host.Frame();
		Assert.NotEqual(offset, effect.HandEffect.mainTextureOffset);
		Host.Run(3f);
		Assert.Same(effect.Clear, effect.HandEffect.mainTexture);
		Assert.Same(effectLeft.Clear, effectLeft.HandEffect.mainTexture);

		// Holding the Assimilate axis keeps Lightning on both hands even after 4 s, longer than
		// the click's effect lasted.
		Input.SetAxis("Assimilate", 1);
		Host.Run(4f);
		Assert.Same(effect.Lightning, effect.HandEffect.mainTexture);
		Assert.Same(effectLeft.Lightning, effectLeft.HandEffect.mainTexture);
	}
}
