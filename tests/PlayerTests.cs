using UnityEngine;
using Xunit;

/// <summary>The player's jobs: J12 to J23.</summary>
public class PlayerTests
{
	readonly PlayerRig rig;

	public PlayerTests()
	{
		Rig.Reset();
		PlayerRig built = null;
		Host.Levels[2] = () => built = Rig.Room();
		Host.Load(2);
		rig = built;
		Host.Run(0.2f);
	}

	static bool Drawn(Texture t) { return Host.Draws.Exists(d => d.texture == t); }

	[Fact] // J12
	public void FragmentMakesOneCloneOnTheWallInViewAndOutOfRangeShowsTheReticle()
	{
		Rig.Hold("Mouse X", 1, 0.1f);
		Rig.Hold("Fragment", 1, 0.1f);
		Rig.Frames(2);
		GameObject clone = GameObject.FindGameObjectWithTag("Clone1");
		Assert.Equal("player_Subject12(Clone)", clone.name);
		Assert.InRange(clone.transform.position.z, 1.19f, 1.21f);
		Assert.InRange(clone.transform.eulerAngles.y, -0.01f, 0.01f);
		Assert.Same(clone, rig.Main.Clone1ForSwitching);

		Rig.Hold("Mouse X", 1, 1f);
		Rig.Hold("Fragment", 1, 0.1f);
		Assert.False(clone);
		Assert.Null(GameObject.FindGameObjectWithTag("Clone1"));
		Assert.True(Drawn(rig.Clones.RangeReticle));
	}

	[Fact] // J15
	public void AssimilateKillsTheScientistInViewAndEarnsAClone()
	{
		GameObject scientist = Rig.Scientist(new Vector3(3, 1, 0), 90);
		Rig.Hold("Mouse X", 1, 0.5f);
		Assert.True(rig.Main.InAssassinRange);
		Assert.True(Drawn(rig.Main.crosshairOut) && Drawn(rig.Main.AssimilationPopup_alt));
		Rig.Press(KeyCode.Mouse1);
		Rig.Frames(30);
		Assert.False(scientist);
		Assert.NotNull(GameObject.Find("RagScientist(Clone)"));
		Assert.Equal(1, rig.Main.ClonesAvailable);
		Assert.False(rig.Main.InAssassinRange);
	}
}
