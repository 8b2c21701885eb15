/*
 * Checks level furniture around a player spawned at (0, 1, 0) on a bare floor: doorways and door
 * triggers, locked doors and their signs, story triggers and prompts, objective markers, talking
 * scientists, alarms, flickering lights and effects that remove themselves. Each test places
 * objects through Rig helpers, moves the player with Rig.Walk or raw input, then advances time and
 * asserts on animations, played clips, drawn HUD textures and whether objects still exist.
 */
using UnityEngine;
using Xunit;

/// <summary>The world: J32 to J40.</summary>
public class WorldTests
{
	readonly PlayerRig rig;

	public WorldTests()
	{
		Rig.Reset();
		Rig.Floor();
		rig = Rig.Player(new Vector3(0, 1, 0));
	}

	[Fact] // J32
	public void WalkingThroughADoorwayOpensAndClosesItsDoorAndAStoryTriggerShowsItsPromptForThreeSeconds()
	{
		// A plain doorway at z = 4 and one at z = 10 carrying story trigger 1; reaching the first
		// opens it with exactly one clip played, and after passing it the close clip is the second
		// played.
		Trigger door = Rig.Doorway(new Vector3(0, 1, 4));
		Rig.Doorway(new Vector3(0, 1, 10), 1);
		Rig.Walk(KeyCode.W, 0.4f);
		Assert.True(door.Door.animation.IsPlaying("Door_Open"));
		Assert.Equal(new[] { door.Door_OpenSFX }, door.audio.played);
		Host.Run(0.5f);
		Rig.Walk(KeyCode.W, 0.5f);
		Assert.True(door.Door.animation.IsPlaying("Door_Close"));
		Assert.Equal(door.Door_CloseSFX, door.audio.played[1]);

		// A further 0.3 s reaches trigger 1, which sets Trigger1 and draws RTrigger_alt; both are
		// off 3 s later.
		Rig.Walk(KeyCode.W, 0.3f);
		Assert.True(rig.Main.triggers.Trigger1);
		Assert.True(Rig.Drawn(rig.Main.RTrigger_alt));
		Host.Run(3f);
		Assert.False(rig.Main.triggers.Trigger1);
		Assert.False(Rig.Drawn(rig.Main.RTrigger_alt));
	}

	[Fact] // J33
	public void ALockedDoorBeepsUntilItsSwitchIsPressedThenOpensAndItsSignsSwap()
	{
		// LockedDoor returns the switch, and its ReftoPickup is the door; approaching the door
		// beeps, leaves it shut and shows the interact prompt.
		PickUp button = Rig.LockedDoor(1, new Vector3(0, 1, 4), new Vector3(2, 1, 3));
		Rig.Walk(KeyCode.W, 0.4f);
		PickUp door = button.ReftoPickup;
		Assert.True(AudioController.IsPlaying("Negative_Beep"));
		Assert.False(door.Open);
		Assert.True(Rig.Drawn(rig.Main.Interact_alt));

		// Alpha6 presses the switch, unlocking and opening the door with the boop and swapping the
		// lock objects on both door and switch.
		Rig.Press(KeyCode.Alpha6);
		Assert.False(door.LOCKED);
		Assert.True(door.Door.animation.IsPlaying("Door_Open") && door.Open);
		Assert.True(AudioController.IsPlaying("Button_Boop"));
		Assert.True(door.UnlockSign.activeSelf && button.UnlockedComp.activeSelf);
		Assert.False(door.LockSign.activeSelf || button.LockedComp.activeSelf);
		Assert.False(Rig.Drawn(rig.Main.Interact_alt));
	}

	[Fact] // J34
	public void WalkingIntoADoorTriggerRaisesItsDoorEveryFrame()
	{
		GameObject door = Rig.Box("Door", new Vector3(0, 1.5f, 7), new Vector3(3, 3, 0.2f));
		DoorTrigger t = Rig.Trigger("DoorTrigger", new Vector3(0, 1, 4), new Vector3(3, 3, 3)).AddComponent<DoorTrigger>();
		// Door and watched object are set directly; 0.2 s with the player outside leaves the door
		// at 1.5.
		t.door = door;
		t.objectThatEntersTrigger = rig.Player;
		Host.Run(0.2f);
		Assert.Equal(1.5f, door.transform.position.y);
		Rig.Walk(KeyCode.W, 0.4f);
		float y = door.transform.position.y;
		Assert.True(y > 1.5f);
		Rig.Frames(2);
		// Two frames later y has grown by exactly 2, a fixed 1 per frame while the player stays
		// inside.
		Assert.Equal(y + 2, door.transform.position.y);
	}

	[Fact] // J35
	public void ALockSignBlinksItsLightAndPanelEverySecond()
	{
		GameObject sign = Rig.LockedDoor(1, new Vector3(0, 1, 4), new Vector3(2, 1, 3)).LockSign;
		DoorLockSign_Ilum panel = sign.GetComponent<DoorLockSign_Ilum>();
		// Dark with NoIlum at 0.5 s, lit with Ilum at 1.5 s, dark again at 2.5 s: a one-second
		// toggle of light and material together.
		Host.Run(0.5f);
		Assert.False(sign.light.enabled);
		Assert.Same(panel.NoIlum, sign.renderer.material);
		Host.Run(1f);
		Assert.True(sign.light.enabled);
		Assert.Same(panel.Ilum, sign.renderer.material);
		Host.Run(1f);
		Assert.False(sign.light.enabled);
		Assert.Same(panel.NoIlum, sign.renderer.material);
	}

	[Fact] // J36
	public void ReachingEachObjectiveHidesItAndShowsTheNextScaledAndDimmedTowardThePlayer()
	{
		// Markers 1, 7 and 12 at z = 3, 7 and 40; at start only the first is shown and collidable.
		GameObject first = Rig.Objective(1, new Vector3(0, 1, 3));
		GameObject seventh = Rig.Objective(7, new Vector3(0, 1, 7));
		GameObject twelfth = Rig.Objective(12, new Vector3(0, 1, 40));
		Host.Run(0.2f);
		Assert.False(seventh.renderer.enabled || seventh.collider.enabled || twelfth.renderer.enabled);
		Rig.Walk(KeyCode.W, 0.4f);
		Assert.False(first.renderer.enabled || first.collider.enabled);
		Assert.True(seventh.renderer.enabled && seventh.collider.enabled);
		Rig.Walk(KeyCode.W, 0.5f);
		// After walking up to marker 7 and a RightShoulder press, 7 hides and 12 shows; 0.2 s
		// later 12 is scaled to 2 and uses the Half texture.
		Rig.Press("RightShoulder");
		Assert.False(seventh.renderer.enabled);
		Assert.True(twelfth.renderer.enabled && twelfth.collider.enabled);
		Host.Run(0.2f);
		Assert.Equal(2f, twelfth.transform.localScale.x);
		ObjectiveIndicator indicator = twelfth.GetComponent<ObjectiveIndicator>();
		Assert.Same(indicator.Half, indicator.Objective.mainTexture);

		// A marker that starts before the player is spawned takes him up once he is there.
		rig.Player.SetActive(false);
		GameObject early = Rig.Objective(13, new Vector3(0, 1, 60));
		Host.Frame();
		rig.Player.SetActive(true);
		Host.Frame();
		Assert.Equal(2f, early.transform.localScale.x);
	}

	[Fact] // J37
	public void TwoScientistsTalkInTurnAsThePlayerPassesAndAnotherSpeaksAtHisTrigger()
	{
		// The first two talkers share the trigger at z = 3: passing it plays only the first, the
		// second speaks within 3.6 s, and the third waits for its own trigger at z = 8.
		TalkingOfTheMonth one = Rig.Talker("Scientist_OfTheMonth", new Vector3(2, 1, 3));
		TalkingOfTheMonth two = Rig.Talker("Scientist_ThoughtWasMe", new Vector3(-2, 1, 3));
		TalkingOfTheMonth science = Rig.Talker("ScienceScienceScience", new Vector3(2, 1, 8));
		Rig.Trigger("TwoGuysTalking", new Vector3(0, 1, 3), new Vector3(3, 3, 1)).AddComponent<TwoGuysTalkingTrigger>();
		Rig.Trigger("ScienceTrigger", new Vector3(0, 1, 8), new Vector3(3, 3, 1)).AddComponent<ScienceScienceScience>();
		Rig.Walk(KeyCode.W, 0.4f);
		Assert.Equal(new[] { one.Of_The_Month }, one.audio.played);
		Assert.Empty(two.audio.played);
		Host.Run(3.6f);
		Assert.Equal(new[] { two.Thought_Was_Me }, two.audio.played);
		Assert.Empty(science.audio.played);
		Rig.Walk(KeyCode.W, 0.7f);
		// Played lists are compared whole, so a repeat would fail; the first talker still has
		// exactly one clip after the later trigger.
		Assert.Equal(new[] { science.Science_x3 }, science.audio.played);
		Assert.Single(one.audio.played);
	}

	[Fact] // J38
	public void TheAlarmLightBlinksAndTheBeaconTurnsWhileTheStationAlarmSounds()
	{
		AlarmRotation beacon = Rig.Alarm(new Vector3(0, 3, 5));
		// The blinking light sits on the beacon's parent; it and the beams stay off while no alarm
		// plays.
		Light light = beacon.transform.parent.light;
		Host.Run(0.2f);
		Assert.False(light.enabled || beacon.Beam1.renderer.enabled);
		// The sound a scientist starts when he spots the player.
		AudioController.Lengths["Station_Alarm"] = 2f;
		AudioController.Play("Station_Alarm");
		Host.Run(0.5f);
		Assert.True(light.enabled && beacon.Beam1.renderer.enabled && beacon.Beam2.renderer.enabled);
		Assert.InRange(beacon.transform.localEulerAngles.z, 175f, 185f);
		Host.Run(0.5f);
		Assert.False(light.enabled);
		Host.Run(0.7f);
		Assert.True(light.enabled);
		Host.Run(0.5f);
		Assert.False(light.enabled || beacon.Beam1.renderer.enabled);
	}

	[Fact] // J39
	public void AFlickeringLightBlacksOutBrieflyAtItsTimes()
	{
		GameObject lamp = Rig.Make("FlickerLight", new Vector3(0, 3, 5));
		lamp.AddComponent<Light>();
		// With delay 1 the lamp is lit at 3 s, dark at 3.05 s, lit at 3.15 s and dark again at
		// 8.05 s.
		lamp.AddComponent<FlickerLight>().delay = 1;
		Host.Run(3f);
		Assert.True(lamp.light.enabled);
		Host.Run(0.05f);
		Assert.False(lamp.light.enabled);
		Host.Run(0.1f);
		Assert.True(lamp.light.enabled);
		Host.Run(4.9f);
		Assert.False(lamp.light.enabled);
	}

	[Fact] // J40
	public void EffectsRagdollsAndWrecksClearThemselvesAway()
	{
		// The sparks are expected at this clone's collider centre.
		GameObject clone = (GameObject)Object.Instantiate(Rig.ClonePrefab(), new Vector3(0, 1, 3), Quaternion.identity);
		GameObject sparksPrefab = Rig.Effect("Sparks", 5f);
		sparksPrefab.GetComponent<AutoDestroy>().isSparks = true;
		GameObject sparks = (GameObject)Object.Instantiate(sparksPrefab);
		GameObject rag = (GameObject)Object.Instantiate(Rig.Ragdoll());
		GameObject wreck = Rig.Make("Wreck", new Vector3(0, 0, 6));
		wreck.AddComponent<MeshExploder>();
		wreck.AddComponent<DelayForExplosion>();
		// At 0.15 s wreck and sparks exist; by 0.3 s the wreck is replaced by Wreck pieces, by 0.8
		// s the isSparks sparks are gone while the ragdoll stays, and by 5.3 s the ragdoll is
		// gone.
		Host.Run(0.15f);
		Assert.True(wreck && sparks);
		Assert.Equal(clone.collider.bounds.center, sparks.transform.position);
		Host.Run(0.15f);
		Assert.False(wreck);
		Assert.NotNull(GameObject.Find("Wreck pieces"));
		Host.Run(0.5f);
		Assert.False(sparks);
		Assert.True(rag);
		Host.Run(4.5f);
		Assert.False(rag);
	}

	[Fact] // J32
	public void StoryTriggerFourChainsIntoPromptFiveAndNeverFiresAgain()
	{
		// Story trigger 4 shows the X prompt, clears itself within 5 s and hands over to the Y
		// prompt of trigger 5, which is gone 8 s later.
		Rig.Doorway(new Vector3(0, 1, 3), 4);
		Rig.Walk(KeyCode.W, 0.3f);
		Assert.True(Rig.Drawn(rig.Main.Xbutton_alt));
		Host.Run(5f);
		Assert.False(rig.Main.triggers.Trigger4);
		Assert.True(Rig.Drawn(rig.Main.Ybutton_alt));
		Host.Run(8f);
		Assert.False(rig.Main.triggers.Trigger5 || Rig.Drawn(rig.Main.Ybutton_alt));
		// Walking back out and in again must not fire trigger 4 or its prompt a second time.
		Rig.Walk(KeyCode.S, 0.6f);
		Rig.Walk(KeyCode.W, 0.6f);
		Assert.False(rig.Main.triggers.Trigger4 || Rig.Drawn(rig.Main.Xbutton_alt));
	}
}
