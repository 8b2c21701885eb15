/*
 * Builds small arenas for the spider boss and checks its patrol, hearing, shooting, beam, shield
 * and leg damage, recovery, death, and the boss door and music. Each test starts from Rig.Reset;
 * the static helpers build a scene and return the player rig or the spider, and tests then mix
 * input and time with direct calls such as TakeDamage, BreakShield and DeathRoutine. Several waits
 * sit just either side of the spider's recovery and summoning times, so changing a Host.Run
 * duration can move a check to the wrong side of a state change.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The spider boss, its door and its music: J30 and J31, and the rules of the fight.</summary>
public class SpiderTests
{
	public SpiderTests() { Rig.Reset(); }

	// The player on a catwalk above the spider's floor, too high for it to see, facing a wall to fragment onto.
	static PlayerRig Catwalk()
	{
		Rig.Floor();
		// The catwalk is 2 m tall centred at y = 1, so its top is at 2 and the player spawns above
		// it at y = 3; the wall at z = 1.8 stands on its far edge.
		Rig.Box("Catwalk", new Vector3(0, 1, 0), new Vector3(4, 2, 4));
		Rig.Box("Wall", new Vector3(0, 3.5f, 1.8f), new Vector3(4, 3, 0.2f));
		return Rig.Player(new Vector3(0, 3, 0));
	}

	// Fragments a clone onto the wall, turns it along the wall and sends it running: d-pad right, then up twice.
	static GameObject RunningClone(PlayerRig rig)
	{
		Rig.Fragment();
		Rig.Hold("Horizontal_xboxdpad", 1, 0.05f);
		Host.Run(1.5f);
		Rig.Hold("Vertical_xboxdpad", 1, 0.05f);
		Rig.Hold("Vertical_xboxdpad", 1, 0.05f);
		// Returns Clone1ForSwitching, so callers get whichever clone the switching code holds.
		return rig.Main.Clone1ForSwitching;
	}

	[Fact] // J30
	public void SpiderPatrolsThenHearsTheRunningCloneAndShootsItWithBothGunsAndItsScientists()
	{
		PlayerRig rig = Catwalk();
		// Three patrol nodes, the first and last both at (4, 0, -2); after 1.5 s it heads from
		// node 0 to node 1 and has no target yet.
		SpiderAI spider = Rig.Spider(new Vector3(4, 0, -2), new Vector3(4, 0, 4), new Vector3(4, 0, -2));
		SpiderAI.Attachables h = spider.HookUps;
		Host.Run(1.5f);
		Assert.Same(spider.NodesArray[1], spider.TargetNode);
		Assert.Same(spider.NodesArray[0], spider.LastNode);
		Assert.Null(spider.Target);

		GameObject clone = RunningClone(rig);
		// Within 0.1 s of the clone running it becomes the target; the first shot appears at the
		// left fire point and one 0.6 s later at the right, with the firing clip played twice.
		Host.Run(0.1f);
		Assert.Same(clone, spider.Target);
		Rig.Until(() => GameObject.Find("SpiderFire(Clone)"));
		GameObject shot = GameObject.Find("SpiderFire(Clone)");
		Assert.True(Vector3.Distance(h.LSpiderFirePoint.transform.position, shot.transform.position) < 0.1f);
		Host.Run(0.6f);
		Assert.True(Vector3.Distance(h.RSpiderFirePoint.transform.position, GameObject.Find("SpiderFire(Clone)").transform.position) < 0.1f);
		Assert.Equal(2, h.Spidey.played.Count(c => c == h.Firing));
		// The clone has lost health from 10 and exactly one summoned scientist is also after it.
		Assert.True(clone.GetComponent<Health>().health < 10);
		Assert.Same(clone, spider.SummonedScientist.Single().GetComponent<UnitAI>().target);
	}

	[Fact] // J31
	public void TheBossMusicStartsInTheArenaAndTheBossDoorOpensOnceTheSpiderIsDeadAndClosesBehindHim()
	{
		Rig.Floor();
		Rig.Player(new Vector3(0, 1, 0));
		// Music zone at z = 2, door at 4, spider 20 m off; half a second forward switches to
		// Boss_Music with the volume still rising (0.15–0.5) while the locked door beeps.
		Rig.BossMusic(new Vector3(0, 1, 2));
		BossDoor door = Rig.BossDoor(new Vector3(0, 1, 4));
		SpiderAI spider = Rig.Spider(new Vector3(0, 0, 20));
		Rig.Walk(KeyCode.W, 0.5f);
		Assert.Equal("Boss_Music", AudioController.Music);
		float rising = AudioController.GetCategoryVolume("Music");
		Assert.InRange(rising, 0.15f, 0.5f);
		Assert.True(AudioController.IsPlaying("Negative_Beep"));
		Assert.False(door.Open);
		Assert.True(door.LockSign.activeSelf && !door.UnlockSign.activeSelf);

		// DeathRoutine is called directly; 0.5 s later the door is open with signs swapped and its
		// open clip played, env_bossSign is replaced by the unlocked version and the music has
		// fallen at least 0.05 below its earlier level.
		spider.DeathRoutine();
		Host.Run(0.5f);
		Assert.True(door.Open && door.UnlockSign.activeSelf && !door.LockSign.activeSelf);
		Assert.True(door.Door.animation.IsPlaying("Door_Open"));
		Assert.Contains(door.Door_OpenSFX, door.audio.played);
		Assert.Null(GameObject.Find("env_bossSign"));
		Assert.NotNull(GameObject.Find("env_bossSign_unlocked"));
		Assert.InRange(AudioController.GetCategoryVolume("Music"), 0f, rising - 0.05f);

		// Walking on through closes the door behind the player.
		Rig.Walk(KeyCode.W, 0.5f);
		Assert.False(door.Open);
		Assert.True(door.Door.animation.IsPlaying("Door_Close"));
		Assert.Contains(door.Door_CloseSFX, door.audio.played);
	}

	[Fact]
	public void AtLowCoreHealthTheBeamBlastsTheCloneAndHurtsThePlayerBesideIt()
	{
		PlayerRig rig = Catwalk();
		SpiderAI spider = Rig.Spider(new Vector3(4, 0, -1));
		// CoreHealth 2 is the low-core case; the clone is run back with two d-pad downs, and the
		// explosion must hurt the player and list both him and the clone in the blast radius.
		spider.CoreHealth = 2;
		GameObject clone = RunningClone(rig);
		Rig.Hold("Vertical_xboxdpad", -1, 0.05f);
		Rig.Hold("Vertical_xboxdpad", -1, 0.05f);
		Assert.True(Rig.Until(() => GameObject.Find("BeamExplosion(Clone)")));
		Assert.True(rig.Health.health < 2);
		Assert.NotNull(GameObject.Find("BeamFire(Clone)"));
		Host.Run(0.3f);
		Assert.Contains(spider.HookUps.FireBeam, spider.HookUps.Spidey.played);
		Assert.Contains(spider.HookUps.BeamHit, spider.HookUps.Spidey.played);
		Assert.Contains(clone, spider.SpiderBlastRadiusList);
		Assert.Contains(rig.Player, spider.SpiderBlastRadiusList);
	}

	// The spider in the middle of its floor, the player far behind it, out of its sight and hearing.
	static SpiderAI Arena()
	{
		Rig.Floor();
		Rig.Player(new Vector3(0, 1, -20));
		return Rig.Spider(Vector3.zero);
	}

	[Fact]
	public void TheShieldBlocksHitsAndWithItDownALegHitCripplesAllLegsUntilFourSecondsAfterAHeadHit()
	{
		SpiderAI spider = Arena();
		SpiderAI.Attachables h = spider.HookUps;
		// With the shield up a leg hit leaves all four leg flags set; after BreakShield one
		// back-left hit clears all four, gives the front-right leg its second material, adds steam
		// and 0.2 s later collapses body and head with leg and core colliders off.
		Host.Run(0.5f);
		spider.TakeDamage(h.FRLeg);
		Assert.True(spider.FRLegB && spider.FLLegB && spider.BRLegB && spider.BLLegB);
		spider.BreakShield();
		Assert.False(h.Shield.activeSelf);
		spider.TakeDamage(h.BLLeg);
		Assert.False(spider.FRLegB || spider.FLLegB || spider.BRLegB || spider.BLLegB);
		Assert.Same(h.FRLeg.GetComponent<SkinnedMeshRenderer>().materials[1], h.FRLeg.renderer.material);
		Assert.NotNull(h.BRLegSteamhold);
		Host.Run(0.2f);
		Assert.True(spider.animation.IsPlaying("Spider_Collapse") && h.Head.animation.IsPlaying("Head_Collapse"));
		Assert.False(h.FLLeg.collider.enabled || h.Core.collider.enabled);
		// Each head hit takes one core point, from 3 to 2 here.
		spider.TakeDamage(h.Head);
		Assert.Equal(3, spider.CoreHealth);
		Host.Run(1f);
		spider.TakeDamage(h.Head);
		Assert.Equal(2, spider.CoreHealth);
		// Recovery counts from the last head hit: 3.9 s after it legs and shield are still down,
		// at 4.1 s all are back and the steam is gone, and a leg hit again leaves its flag set
		// because the shield is up.
		Host.Run(3.9f);
		Assert.False(spider.ShieldActive || spider.FRLegB);
		Host.Run(0.2f);
		Assert.True(spider.FRLegB && spider.FLLegB && spider.BRLegB && spider.BLLegB);
		Assert.True(spider.ShieldActive && h.Shield.activeSelf);
		Assert.False(h.FRLegSteamhold);
		spider.TakeDamage(h.FRLeg);
		Assert.True(spider.FRLegB);
	}

	[Fact] // J30: after recovering, the spider can be crippled again by the player's assimilate
	public void AfterItRecoversTheSpidersLegsCanBeAssimilatedAgain()
	{
		Rig.Floor();
		// The player starts close enough that a right click after BreakShield clears BLLegB; a
		// head hit 1.2 s later and 4.1 s of waiting bring the leg and shield back.
		Rig.Player(new Vector3(-1.5f, 1, -3.3f));
		SpiderAI spider = Rig.Spider(Vector3.zero);
		SpiderAI.Attachables h = spider.HookUps;
		Host.Run(0.2f);
		spider.BreakShield();
		Rig.Press(KeyCode.Mouse1);
		Assert.False(spider.BLLegB);
		Host.Run(1.2f);
		spider.TakeDamage(h.Head);
		Host.Run(4.1f);
		Assert.True(spider.BLLegB && spider.ShieldActive);
		spider.BreakShield();
		Rig.Press(KeyCode.Mouse1);
		Assert.False(spider.BLLegB);
		Host.Run(0.2f);
		Assert.True(spider.animation.IsPlaying("Spider_Collapse"));
	}

	[Fact] // J30: a jump near the spider is heard whatever frame it falls on
	public void TheSpiderHearsASingleJumpBehindIt()
	{
		Rig.Floor();
		PlayerRig rig = Rig.Player(new Vector3(0, 1, -4));
		SpiderAI spider = Rig.Spider(Vector3.zero);
		Host.Run(0.5f);
		// The lone frame shifts the jump one frame against the earlier 0.5 s run; the spider must
		// still take the player as its target straight after the press.
		Host.Frame();
		Rig.Press("Jump");
		Assert.Same(rig.Player, spider.Target);
	}

	[Fact] // J25, at the boss
	public void ACloneBombBesideTheSpiderBreaksItsShield()
	{
		Rig.Floor();
		PlayerRig rig = Rig.Player(new Vector3(0, 1, -4.2f));
		SpiderAI spider = Rig.Spider(Vector3.zero);
		Host.Run(0.2f);
		Assert.NotNull(Rig.Fragment());
		// The fragment must succeed first; ClonesAvailable is then set to 4 before Defragment, and
		// 1.2 s later both the shield flag and the shield object are off.
		rig.Main.ClonesAvailable = 4;
		Rig.Press("Defragment");
		Host.Run(1.2f);
		Assert.False(spider.ShieldActive || spider.HookUps.Shield.activeSelf);
	}

	[Fact]
	public void HeadHitsDrainTheCoreToDeathWhichBlowsUpItsScientists()
	{
		SpiderAI spider = Arena();
		SpiderAI.Attachables h = spider.HookUps;
		// After 1.2 s exactly one scientist has been summoned; breaking the shield and hitting a
		// leg collapses the spider so the head can be hit.
		Host.Run(1.2f);
		GameObject scientist = spider.SummonedScientist.Single();
		spider.BreakShield();
		spider.TakeDamage(h.FRLeg);
		Host.Run(1.5f);
		spider.TakeDamage(h.Head);
		// Two head hits leave 1 core point; the third and one frame destroy the spider and its
		// scientist, leave a ragdoll and a death explosion, throw a DHeadLeg piece with nonzero
		// velocity and play the explosion sound.
		spider.TakeDamage(h.Head);
		Assert.Equal(1, spider.CoreHealth);
		spider.TakeDamage(h.Head);
		Host.Frame();
		Assert.False(spider);
		Assert.False(scientist);
		Assert.NotNull(GameObject.Find("RagScientist(Clone)"));
		Assert.NotNull(GameObject.Find("DeathExplosion(Clone)"));
		Assert.NotEqual(Vector3.zero, GameObject.Find("DHeadLeg(Clone)").rigidbody.velocity);
		Assert.True(AudioController.IsPlaying("Bot_Explosion"));
	}
}
