/*
 * Drives an automated turret built on Unit. CalcAngle runs from Start, and again after Deactivate,
 * and every 0.1 s samples the angle from the base's forward to the target and from the guns'
 * forward to it. LookAt uses the first angle to decide when to rotate, and TurretFiring uses the
 * second, together with distance, to decide when to shoot. Activate runs once the player's Threat
 * passes 7 and starts TargetFind and LookAt. Update then launches TurretFiring whenever a target
 * exists and Firing is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Turret that wakes once the player's threat exceeds 7, takes the last visible target its scan
/// finds, aims and fires alternating barrels.
/// </summary>
public class TurretAI : Unit
{
	private float LockPos;
	
	private float GunPlayerAngleCur;
	private float AngleShootingCheck;
	private float GuntoPlayerDis;
	
	public bool Firing;

	public bool FireLeft;
	public bool AlreadyActive;
	
	public float AttackRange = 22f;
	public float AwarenessRange = 25f;
	public float Damage = 3f;
	public float KnockBack = 2f;
	public float RateOfFire = 0.2f;
	public float BurstSize = 20f;
	public float EnemyLOS = 90f;
	
	
	public AudioClip ShotSound;

	public GameObject target;
	
	public GameObject Tower;
	public GameObject Guns;
	public GameObject Player;

	public GameObject TurretShot;

	public GameObject LFirePoint;
	public GameObject RFirePoint;
	public GameObject TurretMuz;
	
	public GameObject BloodEffect;
	public GameObject WorldEffect;
	
	public Vector3 PlayerPos;
	
	private float GunPlayerAngleMax = 30f;
	private float GunInaccuracyHigh = 0.6f;
	private float GunInaccuracylow = -0.6f;

	public bool FireRight = true;
	
	public LayerMask EnemyMask = 0;

	private UnitMain PlayerSRef;
	private Health targethp;

	public List<GameObject> targets = new List<GameObject>();

	public List<GameObject> Damageables = new List<GameObject>();

	public override void Start ()
	{
		base.Start();
		Player = GameObject.FindGameObjectWithTag("Player");
		
		if (Player)
		{
			PlayerSRef = Player.GetComponent<UnitMain>();
		}
		
		StartCoroutine(CalcAngle());
		
		Damage = 1.5f;
	}
	
	public override void Update ()
	{
		if (PlayerSRef.Threat > 7 && !AlreadyActive)
		{
			Activate();
		}
		
		// Firing stays true for the whole life of TurretFiring, so only one firing coroutine runs
		// at a time.
		if (target && !Firing)
		{
			StartCoroutine(TurretFiring());
		}
		
		base.Update();
	}
	
	public void Activate()
	{
		AlreadyActive = true;
		StartCoroutine(TargetFind());
		StartCoroutine(LookAt());
	}
	
	public void Deactivate()
	{
		// StopAllCoroutines also kills CalcAngle, so it is restarted below to keep the angles
		// current.
		StopAllCoroutines();
		AlreadyActive = false;
		Firing = false;
		StartCoroutine(CalcAngle());
		Guns.transform.localEulerAngles = new Vector3(0,0,0);
		Tower.transform.localEulerAngles = new Vector3(0,0,0);
	}
	
	IEnumerator LookAt()
	{
		while (true)
		{
			// Tracks only while the target is within EnemyLOS minus 10 degrees of the base's
			// forward, 80 by default; otherwise the loop idles a frame and checks again.
			while (GunPlayerAngleCur < EnemyLOS - 10f && target)
			{
				Vector3 Direction = target.collider.bounds.center - transform.position;
				Direction = Direction.normalized;
				// The direction is made local so that its yaw can go to Tower and its pitch to
				// Guns, each keeping its other two angles.
				Vector3 LocDir = transform.InverseTransformDirection(Direction);
				Quaternion newQuat = Quaternion.LookRotation(LocDir);
				Vector3 newTeuler = new Vector3(Tower.transform.localEulerAngles.x, newQuat.eulerAngles.y, Tower.transform.localEulerAngles.z);
				Tower.transform.localEulerAngles = newTeuler;
				Vector3 newGuneuler = new Vector3(newQuat.eulerAngles.x, Guns.transform.localEulerAngles.y, Guns.transform.localEulerAngles.z);
				Guns.transform.localEulerAngles = newGuneuler;
				yield return null;
			}
			yield return null;
		}
	}
	
	IEnumerator TurretFiring()
	{
		Debug.Log("Beginning Firing Turret.");
		Firing = true;
		while (true)
		{
			if (!target)
			{
				Firing = false;
				break;
			}
			
			while (target)
			{
				if (!target)
				{
					Firing = false;
					break;
				}
				GuntoPlayerDis = Vector3.Distance(target.collider.bounds.center, transform.position);
				// Shoots only while the guns point within 30 degrees of the target and it is
				// closer than AttackRange, 22 by default. Outside that, the loops yield a frame
				// and test again.
				while (target && (AngleShootingCheck < GunPlayerAngleMax && GuntoPlayerDis < AttackRange))
				{
					GuntoPlayerDis = Vector3.Distance(target.collider.bounds.center, transform.position);
					if (!target)
					{
						Firing = false;
						break;
					}
					
					// The barrels alternate: the right shot carries the raycast and damage, the
					// left only the muzzle flash and sound. With RateOfFire 0.2, one damaging ray
					// leaves every 0.4 s.
					while (FireRight)
					{
						if (!target)
						{
							Firing = false;
							break;
						}
						Instantiate(TurretMuz, RFirePoint.transform.position, Guns.transform.rotation);
						audio.PlayOneShot(ShotSound);
						FireRight = false;
						FireLeft = true;
						yield return new WaitForSeconds(RateOfFire);
						GameObject NewPlayer = GameObject.FindGameObjectWithTag("Player");
						if (!target)
						{
							Firing = false;
							break;
						}
						// Aims at the target's pivot, jittered by up to 0.6 units on each axis, so
						// successive rays spread around it.
						Vector3 PlayerPos = target.transform.position + new Vector3(Random.Range(GunInaccuracylow, GunInaccuracyHigh), Random.Range(GunInaccuracylow, GunInaccuracyHigh), Random.Range(GunInaccuracylow, GunInaccuracyHigh));
						Vector3 FireAngle = PlayerPos - RFirePoint.transform.position;
						Vector3 NFireAngle = FireAngle.normalized;
						RaycastHit Right;
						
						// The ray stops at the first collider within AttackRange. A Health there
						// takes Damage(3, 0) and gets blood; anything else gets the world effect.
						if (Physics.Raycast(RFirePoint.transform.position, NFireAngle, out Right, AttackRange))
						{
							Health targethp = Right.transform.GetComponent<Health>();
							
							if (targethp)
							{
								targethp.Damage(3, 0);
								GameObject Blood = Instantiate(BloodEffect, Right.point, Quaternion.identity) as GameObject;
							}
							else
							{
								GameObject HitnonDamage = Instantiate(WorldEffect, Right.point, Quaternion.identity) as GameObject;
							}
						}
						if (!target)
						{
							Firing = false;
							break;
						}
					}
					
					while (FireLeft)
					{
						if (!target)
						{
							Firing = false;
							break;
						}
						Instantiate(TurretMuz, LFirePoint.transform.position, Guns.transform.rotation);
						audio.PlayOneShot(ShotSound);
						FireRight = true;
						FireLeft = false;
						yield return new WaitForSeconds(RateOfFire);
					}
					yield return null;
				}
				yield return null;
			}
			Firing = false;
			yield return null;
		}
	}
	
	IEnumerator CalcAngle()
	{
		while (true)
		{
			// Angles are refreshed only while a target exists, so the last values stay after it is
			// lost.
			while (target)
			{
			// The acos of the dot product of two unit vectors is the angle between them: straight
			// ahead gives 0 degrees, square to the side 90, and directly behind 180.
			Vector3 PosReaf = transform.forward;
			Vector3 AngleToTarget = target.collider.bounds.center - transform.position;
			Vector3 Normalized1r = PosReaf.normalized;
			Vector3 Normalized2r = AngleToTarget.normalized;
			float DotToReaf = Vector3.Dot(Normalized1r, Normalized2r);
			float AngleToReafRad = Mathf.Acos(DotToReaf);
			GunPlayerAngleCur = AngleToReafRad * Mathf.Rad2Deg;
				
			Vector3 gPosReaf = Guns.transform.forward;
			// Gun angle is measured to the current target.
			Vector3 gAngleToTarget = target.transform.position - Guns.transform.position;
			Vector3 gNormalized1r = gPosReaf.normalized;
			Vector3 gNormalized2r = gAngleToTarget.normalized;
			float gDotToReaf = Vector3.Dot(gNormalized1r, gNormalized2r);
			float gAngleToReafRad = Mathf.Acos(gDotToReaf);
			AngleShootingCheck = gAngleToReafRad * Mathf.Rad2Deg;
			yield return new WaitForSeconds(0.1f);
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Comparator for List.Sort that puts nearer objects first; a destroyed entry compares equal to
	/// anything.
	/// </summary>
	int SortByDistance(GameObject a, GameObject b)
	{
		if(!a || !b)
			return 0;
		if (Vector3.Distance(transform.position, a.transform.position) > Vector3.Distance(transform.position, b.transform.position))
			return 1;
		return -1;
	}
	
	IEnumerator TargetFind()
	{
		while (true)
		{
			// Every second, collects colliders on EnemyMask within AwarenessRange and keeps those
			// within EnemyLOS of forward; the default of 90 degrees means the front half. An enemy
			// is accepted only if a 0.4-radius sphere cast toward it hits that enemy first.
			Collider[] enemies = Physics.OverlapSphere(transform.position, AwarenessRange, EnemyMask);
			
			foreach (Collider enemy in enemies)
			{
				Vector3 PosToNormalize = transform.forward;
				Vector3 AngleToNormalize = enemy.transform.position - transform.position;
				Vector3 Normalized1 = PosToNormalize.normalized;
				Vector3 Normalized2 = AngleToNormalize.normalized;
				float DotToEnemy = Vector3.Dot(Normalized1, Normalized2);
				float AngleToEnemyrad = Mathf.Acos(DotToEnemy);
				float AngleToEnemyDegrees = AngleToEnemyrad * Mathf.Rad2Deg;
				
				if (AngleToEnemyDegrees < EnemyLOS)
				{
					RaycastHit CheckHit;
					if (Physics.SphereCast(collider.bounds.center, 0.4f, (enemy.bounds.center - collider.bounds.center).normalized, out CheckHit, EnemyMask))
					{
						if (enemy.collider == CheckHit.collider && !targets.Contains(enemy.gameObject))
						{
							// targets is cleared after each acceptance, so it holds a single entry
							// when sorted. Nothing in this class resets target to null, so a
							// target is kept until a later scan accepts another or the object is
							// destroyed.
							targets.Add(enemy.gameObject);
							targets.Sort(SortByDistance);
							targets.RemoveAll(item => item == null);
							if (targets.Count > 0)
							{
								target = targets[0];
							}
							targets.Clear ();
						}
					}
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}
}
