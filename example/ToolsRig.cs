using UnityEngine;

/// <summary>The world's odd tools and prototypes: the shadow shooter, the cannon, the prototype units, the rigidbody body and the skill window.</summary>
public static partial class Rig
{
	/// <summary>A shot prefab that flies by its rigidbody, tagged so its copies can be counted.</summary>
	public static GameObject Shot(string name, string tag)
	{
		GameObject shot = Host.Prefab(name);
		shot.tag = tag;
		shot.AddComponent<Rigidbody>().useGravity = false;
		return shot;
	}

	/// <summary>The shadow with its left cannon point and four right rifle points.</summary>
	public static ShadowBehavior Shadow(Vector3 position)
	{
		GameObject s = Make("Shadow", position);
		ShadowBehavior shadow = s.AddComponent<ShadowBehavior>();
		shadow.Lfirepoint = Make("Lfirepoint", position + new Vector3(-0.5f, 1, 0.5f), s);
		shadow.Rfirepoint = Make("Rfirepoint", position + new Vector3(0.5f, 1.2f, 0.5f), s);
		shadow.Rfirepoint2 = Make("Rfirepoint2", position + new Vector3(0.5f, 1.1f, 0.5f), s);
		shadow.Rfirepoint3 = Make("Rfirepoint3", position + new Vector3(0.5f, 1, 0.5f), s);
		shadow.Rfirepoint4 = Make("Rfirepoint4", position + new Vector3(0.5f, 0.9f, 0.5f), s);
		shadow.Bullet = Shot("Bullet", "Shot");
		shadow.CannonBall = Shot("CannonBall", "Shot");
		return shadow;
	}

	public static Cannon Cannon(Vector3 position)
	{
		GameObject c = Make("Cannon", position);
		Cannon cannon = c.AddComponent<Cannon>();
		cannon.firePosition = Make("FirePosition", position + new Vector3(0, 0.5f, 1), c);
		cannon.cannonball = Shot("Cannonball", "Cannonball");
		return cannon;
	}

	/// <summary>The prototype player: a character controller, its camera at the eyes and the weapon under it.</summary>
	public static UnitPlayer UnitPlayer(Vector3 position)
	{
		GameObject p = Make("UnitPlayer", position);
		UnitPlayer unit = Placeholders(p.AddComponent<UnitPlayer>());
		Make("Main Camera", position + new Vector3(0, 0.7f, 0), p, "MainCamera").AddComponent<Camera>();
		Make("Weapon", position + new Vector3(0.3f, 0.4f, 0.3f), p).AddComponent<PlayerWeapon>().worldHitEffect = Effect("WorldHitEffect", 5);
		return unit;
	}

	/// <summary>The click-to-move prototype unit, its pivot at its feet.</summary>
	public static UnitDiablo UnitDiablo(Vector3 position)
	{
		GameObject d = Make("UnitDiablo", position);
		d.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
		Placeholders(d.AddComponent<Health>());
		return d.AddComponent<UnitDiablo>();
	}

	/// <summary>The rigidbody-driven body. The stand-in's rigidbodies have no collision response, so gravity is off and the floor is only seen by the ground ray.</summary>
	public static RigidBodyController RigidBody(Vector3 position)
	{
		GameObject b = Make("RigidBodyPlayer", position);
		b.AddComponent<CapsuleCollider>();
		RigidBodyController controller = b.AddComponent<RigidBodyController>();
		controller.Player = b;
		controller.Playerbody = b.AddComponent<Rigidbody>();
		controller.Playerbody.useGravity = false;
		controller.JumpSpeed = 5;
		return controller;
	}

	/// <summary>The tabbed window with its skill tree, whose root holds one Skill child per name.</summary>
	public static TabbedWindow SkillWindow(params string[] skills)
	{
		GameObject w = Make("SkillWindow", Vector3.zero);
		TabbedWindow window = w.AddComponent<TabbedWindow>();
		window.skillTree = w.AddComponent<SkillTree>();
		window.skillTree.skillsRoot = Make("Skills", Vector3.zero, w);
		foreach (string name in skills)
		{
			Skill skill = Placeholders(Make(name, Vector3.zero, window.skillTree.skillsRoot).AddComponent<Skill>());
			skill.description = name + " skill";
		}
		return window;
	}

	/// <summary>Clicks the middle of a rect the GUI drew (GUI coordinates, y down).</summary>
	public static void Click(Rect r)
	{
		Click(r.x + r.width / 2, Screen.height - r.y - r.height / 2);
	}
}
