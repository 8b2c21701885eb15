/*
 * Checks the clone's behaviour through the game's own input path. Each test starts from a reset
 * room with one scientist and a freshly fragmented clone. It then presses or holds inputs through
 * Rig, advances simulated time with Host, and asserts on transforms, shader values, the clone
 * count and what was spawned or destroyed.
 */
using UnityEngine;
using Xunit;

/// <summary>The clone's jobs: J24 and J25.</summary>
public class CloneTests
{
	readonly PlayerRig rig;
	readonly GameObject scientist, clone;

	public CloneTests()
	{
		Rig.Reset();
		rig = Rig.LoadRoom();
		// To the player's right, facing away from him and from the clone he fragments onto the wall.
		scientist = Rig.Scientist(new Vector3(3, 1, 0), 90);
		Host.Run(0.2f);
		clone = Rig.Fragment();
	}

	[Fact] // J24
	public void ArrowsTurnTheCloneTheDpadWalksItAndTheScientistItSeesGlowsUntilItIsGone()
	{
		Material glow = scientist.GetComponentInChildren<Tagging>().renderer.materials[2];
		Assert.Equal("Glow 2", glow.name);
		Assert.Equal(1.5f, glow.GetFloat("_AllPower"));

		Rig.Press(KeyCode.RightArrow);
		Host.Frame();
		Assert.InRange(clone.transform.eulerAngles.y, 10f, 80f);
		Host.Run(0.6f);
		Assert.InRange(clone.transform.eulerAngles.y, 89.9f, 90.1f);
		for (int i = 0; i < 3; i++)
			Rig.Hold("Vertical_xboxdpad", 1, 0.01f);
		CloneAI ai = clone.GetComponent<CloneAI>();
		Assert.Equal(2, ai.CloneSpeed);
		Vector3 from = clone.transform.position;
		Host.Run(1f);
		// At a yaw of 90 degrees the clone walks along +x. At speed 2 for 1 s that is 2 units,
		// hence the 1.95 to 2.05 window and an unchanged z.
		Assert.InRange(clone.transform.position.x - from.x, 1.95f, 2.05f);
		Assert.Equal(from.z, clone.transform.position.z, 3);
		Rig.Hold("Vertical_xboxdpad", -1, 0.01f);
		Assert.Equal(1, ai.CloneSpeed);

		Rig.Press("Recall");
		Host.Run(0.6f);
		// A destroyed Unity object converts to false, so this asserts that the recall removed the
		// clone.
		Assert.False(clone);
		Assert.Equal(1.5f, glow.GetFloat("_AllPower"));
		// The glow does not drop the moment the clone is gone; it only reaches 0 or less within
		// the next 2 s.
		Host.Run(2f);
		Assert.True(glow.GetFloat("_AllPower") <= 0);
	}

	[Fact] // J25
	public void WithFourClonesDefragmentBlowsUpTheScientistsNearTheCloneAndSpendsThem()
	{
		GameObject far = Rig.Scientist(new Vector3(9, 1, 0), 90);
		rig.Main.ClonesAvailable = 4;
		Rig.Press("Defragment");
		Assert.True(rig.RightHand.animation.IsPlaying("RHand_Detonate") && AudioController.IsPlaying("Flick_Press"));
		Host.Run(1f);
		// The blast must fall between 1.0 and 1.2 s after the press: at 1 s nothing is gone yet,
		// and by 1.2 s the near scientist, the clone and all four clones are spent.
		Assert.True(scientist && clone);
		Host.Run(0.2f);
		Assert.False(scientist);
		Assert.NotNull(GameObject.Find("RagScientist(Clone)"));
		Assert.True(far);
		Assert.False(clone);
		Assert.Equal(0, rig.Main.ClonesAvailable);
		Assert.True(AudioController.IsPlaying("Explosion"));
		Assert.NotNull(GameObject.Find("SuicideBlast(Clone)"));
	}

	[Fact]
	public void TheBombNeedsFourClonesBothWhenPressedAndWhenItGoesOff()
	{
		rig.Main.ClonesAvailable = 3;
		Rig.Press("Defragment");
		Assert.False(rig.RightHand.animation.IsPlaying("RHand_Detonate"));

		rig.Main.ClonesAvailable = 4;
		Rig.Press("Defragment");
		// The count drops after the press is accepted, so this checks the condition again when the
		// bomb would go off; 3 left untouched shows nothing was spent.
		rig.Main.ClonesAvailable = 3;
		Host.Run(1.5f);
		Assert.True(scientist && clone);
		Assert.Equal(3, rig.Main.ClonesAvailable);
	}
}
