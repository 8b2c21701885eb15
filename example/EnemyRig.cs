using UnityEngine;

/// <summary>What the enemies use in a level: patrol nodes, idle nodes, the turret, and a walking unit.</summary>
public static partial class Rig
{
	/// <summary>A patrol node, which a scientist finds by the tag "Node" + its number.</summary>
	public static GameObject Node(int number, Vector3 position)
	{
		return Make("Node" + number, position, null, "Node" + number);
	}

	/// <summary>A trigger that makes a scientist idle (type 1), cross its arms (2), fidget (3) or talk (4).</summary>
	public static IdleNodeScript IdleNode(Vector3 position, int type)
	{
		IdleNodeScript node = Trigger("IdleNode", position, new Vector3(0.5f, 1, 0.5f)).AddComponent<IdleNodeScript>();
		node.NodeType = type;
		node.ScientistMask = 1 << EnemyLayer;
		return node;
	}

	/// <summary>A turret, tagged Turret: a tower that turns, guns that pitch with a fire point each side, kept loaded with shots.</summary>
	public static TurretAI Turret(Vector3 position, float yaw)
	{
		GameObject go = Box("Turret", position, Vector3.one, null, "Turret");
		go.AddComponent<AudioSource>();
		TurretAI t = Placeholders(go.AddComponent<TurretAI>());
		t.isTurret = true;
		t.EnemyMask = (1 << PlayerLayer) | (1 << CloneLayer);
		t.Tower = Make("Tower", position, go);
		t.Guns = Make("Guns", position, t.Tower);
		t.LFirePoint = Make("LFirePoint", position + new Vector3(-0.3f, 0, 0.6f), t.Guns);
		t.RFirePoint = Make("RFirePoint", position + new Vector3(0.3f, 0, 0.6f), t.Guns);
		t.TurretMuz = Effect("TurretMuz", 0.02f);
		t.BloodEffect = Effect("BloodEffect");
		t.WorldEffect = Effect("WorldEffect");
		t.TurretShot = Effect("TurretShot");
		Turret_Shooting_Script loader = t.Guns.AddComponent<Turret_Shooting_Script>();
		loader.Projectile_Location = t.LFirePoint;
		loader.Projectile_Location_2 = t.RFirePoint;
		loader.Projectile_Itself = t.TurretShot;
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return t;
	}

	/// <summary>A click-to-move unit with UnitAnimation: idle, walk, run and a weapon clip laid over its spine.</summary>
	public static Animation Walker(Vector3 position)
	{
		GameObject u = Make("Unit", position);
		Animation anim = Clips(u, 1f, "idle1", "walk", "run", "TopBlendWeapon");
		u.AddComponent<UnitDiablo>();
		u.AddComponent<UnitAnimation>().weaponBlendBone = Make("Spine", position, u).transform;
		return anim;
	}
}
