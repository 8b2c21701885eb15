/*
 * Builds the last level's boss arena from code. Spider assembles the boss object by object and
 * fills the hook-ups of its SpiderAI. BossDoor and BossMusic each place a trigger that carries
 * their component. Spider turns every offset into world space through the spider's own transform,
 * so the rig follows the spider's position, rotation and scale. BossDoor instead adds its offsets
 * straight to the given world position.
 */
using UnityEngine;

/// <summary>The boss arena as the last level holds it: the spider boss, its door and its music.</summary>
public static partial class Rig
{
	/// <summary>
	/// Shield_Spider_Boss, facing along Z: four legs, core, head with guns and fire points, the
	/// shield sphere, its sounds, effects and dead limbs, two scientist spawners and its patrol nodes.
	/// </summary>
	public static SpiderAI Spider(Vector3 position, params Vector3[] nodes)
	{
		GameObject s = Make("Shield_Spider_Boss", position);
		s.layer = EnemyLayer;
		Clips(s, 1f, "Spider_Walk", "Spider_Idle", "Spider_Collapse");
		SpiderAI ai = s.AddComponent<SpiderAI>();
		SpiderAI.Attachables h = Placeholders(ai.HookUps);
		h.Spidey = s.AddComponent<AudioSource>();
		// The clip is whatever h.Step holds at this point; assigning a new h.Step later leaves
		// this source's clip unchanged.
		h.Spidey.clip = h.Step;
		// Legs stand at the four corners, 1.5 out on X and Z and 1 up in the spider's local space,
		// and each hands back its own AudioSource through the out argument.
		h.FRLeg = Leg("Spider_FRLeg", new Vector3(1.5f, 1, 1.5f), s, out h.FRLegAS);
		h.FLLeg = Leg("Spider_FLLeg", new Vector3(-1.5f, 1, 1.5f), s, out h.FLLegAS);
		h.BRLeg = Leg("Spider_BRLeg", new Vector3(1.5f, 1, -1.5f), s, out h.BRLegAS);
		h.BLLeg = Leg("Spider_BLLeg", new Vector3(-1.5f, 1, -1.5f), s, out h.BLLegAS);
		Transform t = s.transform;
		h.Core = Box("Spider_Core", t.TransformPoint(new Vector3(0, 1.5f, 0)), new Vector3(1.5f, 1, 1.5f), s, "Spider");
		h.Neck = Make("Spider_Neck", t.TransformPoint(new Vector3(0, 2.1f, 0.6f)), s);
		h.Head = Box("Spider_Head", t.TransformPoint(new Vector3(0, 2.3f, 0.9f)), new Vector3(0.8f, 0.8f, 0.8f), h.Neck, "Spider");
		Clips(h.Head, 1f, "Head_Collapse");
		h.Guns = Make("Spider_Guns", t.TransformPoint(new Vector3(0, 2.1f, 1.2f)), h.Head);
		h.RSpiderFirePoint = Make("RSpiderFirePoint", t.TransformPoint(new Vector3(0.6f, 2.1f, 1.5f)), h.Guns);
		h.LSpiderFirePoint = Make("LSpiderFirePoint", t.TransformPoint(new Vector3(-0.6f, 2.1f, 1.5f)), h.Guns);
		h.BSpiderFirePoint = Make("BSpiderFirePoint", t.TransformPoint(new Vector3(0, 2.3f, 1.5f)), h.Head);
		h.Shield = Make("ShieldSphere", t.TransformPoint(new Vector3(0, 1.5f, 0)), s, "ShieldSphere");
		// Centred at the core's height, a 2.5 radius encloses the leg centres and the side fire
		// points, in the spider's local units. A leg centre is about 2.18 away, since 1.5² + 0.5²
		// + 1.5² = 4.75, and a side fire point about 1.72 away.
		h.Shield.AddComponent<SphereCollider>().radius = 2.5f;
		h.SteamParticle = Host.Prefab("SteamParticle");
		h.FireEffect = Effect("SpiderFire", 0.3f);
		h.WorldHitEffect = Effect("WorldHitEffect");
		h.BeamCharge = Effect("BeamCharge");
		h.BeamFire = Effect("BeamFire");
		h.BeamExplosion = Effect("BeamExplosion");
		h.DeathExplosion = Effect("DeathExplosion");
		h.DFRLeg = Limb("DFRLeg");
		h.DFLLeg = Limb("DFLLeg");
		h.DBRLeg = Limb("DBRLeg");
		h.DBLLeg = Limb("DBLLeg");
		h.DCoreLeg = Limb("DCoreLeg");
		h.DHeadLeg = Limb("DHeadLeg");
		h.DLGun = Limb("DLGun");
		h.DRGun = Limb("DRGun");
		h.Scientist = Scientist(Vector3.zero, 0, true);
		h.ScientistSpawners = new[] { Make("ScientistSpawner", t.TransformPoint(new Vector3(10, 1, 0))), Make("ScientistSpawner", t.TransformPoint(new Vector3(-10, 1, 0))) };
		// Read after Clips was called on s, because s.animation looks the Animation component up
		// at this moment and gives null if none is there yet.
		h.SpiderAnim = s.animation;
		// Each patrol point becomes its own SpiderNode object at that world position, in argument
		// order; with no nodes the array is empty.
		ai.NodesArray = System.Array.ConvertAll(nodes, n => Make("SpiderNode", n));
		// One bit per layer, so the mask matches objects on either the player layer or the clone
		// layer.
		ai.FindPLCL = (1 << PlayerLayer) | (1 << CloneLayer);
		ai.IgnoreForReaf = Physics.DefaultRaycastLayers;
		return ai;
	}

	static GameObject Leg(string name, Vector3 local, GameObject spider, out AudioSource sound)
	{
		GameObject leg = Box(name, spider.transform.TransformPoint(local), new Vector3(0.5f, 2, 0.5f), spider, "Spider");
		Shown(leg, 2, true);
		sound = leg.AddComponent<AudioSource>();
		return leg;
	}

	static GameObject Limb(string name) { return Host.Prefab(name).AddComponent<Rigidbody>().gameObject; }

	/// <summary>The arena's exit: the BossDoor trigger with Door_01_BOSS, its lock signs and the boss signs beside it.</summary>
	public static BossDoor BossDoor(Vector3 position)
	{
		BossDoor door = Placeholders(Trigger("BossDoorTrigger", position, new Vector3(4, 2, 2)).AddComponent<BossDoor>());
		door.gameObject.AddComponent<AudioSource>();
		Door(position + new Vector3(0, 0.5f, 1.5f), null, "Door_01_BOSS");
		door.LockSign = Make("LockSign", position + new Vector3(2.5f, 1, 1));
		door.UnlockSign = Make("UnlockSign", position + new Vector3(2.5f, 1, 1));
		Make("env_bossSign", position + new Vector3(-2.5f, 1, 1));
		Make("env_bossSign_unlocked", position + new Vector3(-2.5f, 1, 1));
		return door;
	}

	/// <summary>The trigger at the arena's entrance that starts the boss music.</summary>
	public static BossBattleMusic BossMusic(Vector3 position)
	{
		return Trigger("BossMusicTrigger", position, new Vector3(4, 2, 1)).AddComponent<BossBattleMusic>();
	}
}
