using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The enemies' jobs: J26 to J29.</summary>
public class EnemyTests
{
	public EnemyTests()
	{
		Rig.Reset();
		Rig.Floor();
	}

	[Fact] // J26
	public void TheScientistWalksItsNodesInALoopAndIdlesCrossesArmsFidgetsAndTalksOnIdleNodes()
	{
		// Nodes on a square with an idle node of each type along its sides, the player far off.
		Rig.Player(new Vector3(-20, 1, -20));
		GameObject s = Rig.Scientist(Vector3.up);
		UnitAI ai = s.GetComponent<UnitAI>();
		ai.NodeNumberArray = new[] { 1, 2, 3 };
		Rig.Node(1, new Vector3(0, 1, 6));
		Rig.Node(2, new Vector3(6, 1, 6));
		Rig.Node(3, new Vector3(6, 1, 0));
		Rig.IdleNode(new Vector3(0, 1, 3), 1);
		Rig.IdleNode(new Vector3(3, 1, 6), 2);
		Rig.IdleNode(new Vector3(6, 1, 3), 3);
		Rig.IdleNode(new Vector3(3, 1, 3), 4);
		var route = new List<string>();
		var stops = new HashSet<string>();
		for (int i = 0; i < 60 * 20; i++)
		{
			Host.Frame();
			string node = ai.TargetNodeGO ? ai.TargetNodeGO.name : null;
			if (node != null && (route.Count == 0 || route[route.Count - 1] != node))
				route.Add(node);
			foreach (string clip in new[] { "Scientist_Idle", "Scientist_ArmsCrossed", "Scientist_Fidget", "Scientist_Talk" })
				if (s.animation.IsPlaying(clip) && ai.agent.velocity == Vector3.zero)
					stops.Add(clip);
		}
		Assert.Equal(new[] { "Node1", "Node2", "Node3", "Node1" }, route.GetRange(0, 4));
		Assert.Equal(4, stops.Count);
		Assert.StartsWith("SciDialogue", Assert.Single(s.audio.played).name);
	}

	[Fact] // J27
	public void AScientistSpotsThePlayerCallsItsPodWhichRunsIntoRangeAndBothShootHim()
	{
		// Both just out of reach: the player walks into the spotter's view; the podmate stays out of its own.
		PlayerRig rig = Rig.Player(Vector3.up);
		UnitAI spotter = Rig.Scientist(new Vector3(0, 1, 10.8f), 180).GetComponent<UnitAI>();
		UnitAI podmate = Rig.Scientist(new Vector3(-11.5f, 1, 1), 0).GetComponent<UnitAI>();
		Rig.Frames(2);
		Assert.Null(spotter.target);
		Input.SetKey(KeyCode.W, true);
		for (int i = 0; i < 60 && !spotter.target; i++)
			Host.Frame();
		Input.SetKey(KeyCode.W, false);
		Rig.Frames(2);
		Assert.Same(rig.Player, spotter.target);
		Assert.Same(rig.Player, podmate.target);
		Assert.Equal(1, rig.Main.Threat);
		Assert.True(spotter.animation.IsPlaying("Scientist_Run") && podmate.animation.IsPlaying("Scientist_Run"));
		Assert.Equal(2f, rig.Health.health);

		Host.Run(0.6f);
		Vector3 toPlayer = rig.Player.transform.position - podmate.transform.position;
		Assert.InRange(toPlayer.magnitude, 9f, 10f);
		Assert.InRange(Vector3.Angle(podmate.transform.forward, toPlayer), 0f, 15f);
		Assert.True(podmate.animation.IsPlaying("Scientist_Shoot") && AudioController.IsPlaying("Enemy_Shoot"));
		Assert.InRange(rig.Health.health, 0f, 0.2f);
		Assert.Equal(2, rig.Main.Threat);
	}

	[Fact] // J27: a dead podmate in sight draws only its own pod
	public void AssimilatingAScientistTurnsItsPodmateNearbyOnThePlayerButNotAnotherPod()
	{
		PlayerRig rig = Rig.Player(Vector3.up);
		Rig.Scientist(new Vector3(3, 1, 0), 90);
		UnitAI podmate = Rig.Scientist(new Vector3(6, 1, 2), 90).GetComponent<UnitAI>();
		UnitAI stranger = Rig.Scientist(new Vector3(6, 1, -2), 90).GetComponent<UnitAI>();
		stranger.PodNumber = 1;
		Rig.Hold("Mouse X", 1, 0.5f);
		Rig.Press(KeyCode.Mouse1);
		Assert.Same(rig.Player, podmate.target);
		Assert.Null(stranger.target);
	}

	[Fact] // J27: the shot reaches only the gun's range
	public void AScientistTurningToShootMissesThePlayerWhoHasRunOutOfItsGunsRange()
	{
		PlayerRig rig = Rig.Player(Vector3.up);
		UnitAI spotter = Rig.Scientist(new Vector3(0, 1, 9.3f), 110).GetComponent<UnitAI>();
		Input.SetKey(KeyCode.S, true);
		Rig.Until(() => spotter.animation.IsPlaying("Scientist_Shoot"));
		Input.SetKey(KeyCode.S, false);
		Assert.True(Vector3.Distance(spotter.transform.position, rig.Player.transform.position) > 11f);
		Assert.Equal(2f, rig.Health.health);
	}

	[Fact] // J27: a one-node scientist fights as soon as it spots the player
	public void AScientistWalkingToItsOnlyNodeStopsToShootThePlayerItSpots()
	{
		PlayerRig rig = Rig.Player(Vector3.up);
		UnitAI s = Rig.Scientist(new Vector3(0, 1, 14), 180).GetComponent<UnitAI>();
		s.NodeNumberArray = new[] { 1 };
		Rig.Node(1, new Vector3(0, 1, -30));
		Assert.True(Rig.Until(() => s.target));
		Host.Run(1.5f);
		Assert.True(rig.Health.health < 2);
	}

	[Fact] // J27: a fire ray that hits nothing is no clear shot
	public void AScientistBesideThePlayerStandingOnAStepShootsHim()
	{
		// The fire point lies inside the player's box and the ray to his centre rises into the open.
		Rig.Box("Step", new Vector3(0, 0.3f, -0.5f), new Vector3(2, 0.6f, 1));
		Rig.Player(new Vector3(0, 1.7f, -0.5f));
		UnitAI s = Rig.Scientist(new Vector3(0, 1, 0.55f), 180).GetComponent<UnitAI>();
		Host.Run(0.5f);
		Assert.True(s.animation.IsPlaying("Scientist_Shoot"));
	}

	[Fact] // J27: a scientist that has the player in view as it starts shoots him
	public void AScientistThatSeesThePlayerAtOnceShootsHim()
	{
		PlayerRig rig = Rig.Player(Vector3.up);
		Rig.Scientist(new Vector3(0, 1, 5), 180);
		Host.Run(1.5f);
		Assert.True(rig.Health.health < 2);
	}

	[Fact] // J28
	public void AUnitSentAcrossTheFloorPlaysItsWalkThenItsIdle()
	{
		Rig.Make("Main Camera", new Vector3(0, 10, -10), null, "MainCamera").AddComponent<Camera>().transform.rotation = Quaternion.Euler(45, 0, 0);
		Animation anim = Rig.Walker(new Vector3(4, 0, 0));
		Rig.Frames(2);
		Assert.True(anim.IsPlaying("idle1"));
		Assert.Equal(1, anim["TopBlendWeapon"].layer);
		Rig.Click(512, 384);
		Rig.Frames(10);
		Assert.True(anim.IsPlaying("walk") && !anim.IsPlaying("idle1"));
		Host.Run(1.5f);
		Assert.True(anim.IsPlaying("idle1") && !anim.IsPlaying("walk"));
		Assert.InRange(anim.transform.position.magnitude, 0f, 0.01f);
	}

	[Fact] // J29: the guns are checked against the turret's own target
	public void TheTurretKeepsFiringAtACloneWhileThePlayerStandsElsewhere()
	{
		Rig.Box("Wall", new Vector3(0, 1.5f, 1.8f), new Vector3(4, 3, 0.2f));
		PlayerRig rig = Rig.Player(Vector3.up);
		GameObject clone = Rig.Fragment();
		Rig.Walk(KeyCode.S, 1f);
		rig.Main.Threat = 8;
		TurretAI turret = Rig.Turret(new Vector3(6, 2, 1), 270);
		Host.Run(1f);
		Assert.Same(clone, turret.target);
		Assert.True(clone.GetComponent<Health>().health < 5);
	}

	[Fact] // J29
	public void PastSevenThreatTheTurretWakesTracksThePlayerAndShootsHimThenSleepsWhenHeDies()
	{
		PlayerRig rig = Rig.Player(Vector3.up);
		// Seven scientists have seen him already; the eighth sees him as he walks on.
		rig.Main.Threat = 7;
		Rig.Scientist(new Vector3(0, 1, 10.8f), 180);
		TurretAI turret = Rig.Turret(new Vector3(6, 3, 8), 180);
		Turret_Shooting_Script loader = turret.Guns.GetComponent<Turret_Shooting_Script>();
		Host.Run(0.5f);
		GameObject shot = loader.NewProjectile;
		Assert.False(turret.AlreadyActive);

		Input.SetKey(KeyCode.W, true);
		for (int i = 0; i < 60 && !turret.target; i++)
			Host.Frame();
		Input.SetKey(KeyCode.W, false);
		Assert.Equal(8, rig.Main.Threat);
		Assert.Same(rig.Player, turret.target);
		Assert.InRange(turret.Tower.transform.localEulerAngles.y, 35f, 45f);
		Assert.InRange(turret.Guns.transform.localEulerAngles.x, 10f, 14f);
		Assert.Contains(turret.ShotSound, turret.audio.played);

		Host.Run(0.4f);
		Assert.NotNull(GameObject.Find("BloodEffect(Clone)"));
		Assert.True(rig.Health.Dead);
		Assert.False(turret.AlreadyActive);
		Assert.Equal(0, turret.Tower.transform.localEulerAngles.y);
		Assert.False(shot);
		Host.Frame();
		Assert.True(loader.NewProjectile);
	}
}
