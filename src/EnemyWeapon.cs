using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy gun placed as a child of a scientist. It fires at most once every rateOfFire seconds.
/// </summary>
public class EnemyWeapon : MonoBehaviour {
	
	
		 
	public GameObject worldHitEffect;
	public GameObject FireEffect;
	public GameObject ScientistBody;
	public GameObject Player;
	public GameObject ThisEnemy;
	
	UnitMain PlayerScript;
	bool firing = false;
	
	public bool isClone;
	UnitAI ReferenceToAI;
	
	Animation ScientistAnim;
	
	public float range = 10;
	public float rateOfFire = 1;
	public float damage = 1;
		
	
	// Use this for initialization. Awake, so the gun is set up before its scientist's Start can
	// fire it.
	void Awake () 
	{
		
		Player = GameObject.FindGameObjectWithTag("Player");
		
		// The parent must have an Animation and a UnitAI.
		ScientistAnim = transform.parent.gameObject.animation;
		
		ScientistBody = transform.parent.gameObject;
		
		ReferenceToAI = ScientistBody.GetComponent<UnitAI>();
		
		if(Player)
		{
			
			PlayerScript = Player.GetComponent<UnitMain>();
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void Attack(float knockback)
	{
		// Calls made during the cooldown are dropped, not queued.
		if(!firing)
		{
			StartCoroutine(DoAttack(knockback));
		}
	}
	
	IEnumerator DoAttack(float KnockBackFromUnit)
	{
		firing = true; // setting to the timer here.
		
			// The muzzle effect is offset by 1 on world X, whatever the gun's facing.
			Instantiate(FireEffect,transform.position + new Vector3(1,0,0),Quaternion.LookRotation(transform.forward));
		
		
		
		//Shoot line of sight raycast
		RaycastHit hit;
		// ReferenceToAI.target must be non-null and have a collider. The ray aims at the centre of
		// its bounds.
		if(Physics.Raycast(transform.position, (ReferenceToAI.target.collider.bounds.center - transform.position), out hit, range, ReferenceToAI.enemyMask))
		{
			//hit something
			
			//Did I hit a Living thing?
			Health targethp =  hit.transform.GetComponent<Health>();
			
			// Health hits take damage. Other hits spawn worldHitEffect, if one is set.
			if(targethp)
			{
				targethp.Damage(damage, KnockBackFromUnit);
			}
			else if(worldHitEffect)
			{
				Instantiate(worldHitEffect, hit.point,Quaternion.LookRotation(hit.normal));
				
			}
				
		}
		yield return new WaitForSeconds(rateOfFire);
		// Cleared only after the wait, which is what enforces the fire rate.
		firing = false;
	}
}
