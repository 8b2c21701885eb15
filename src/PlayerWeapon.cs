using UnityEngine;
using System.Collections;

public class PlayerWeapon : MonoBehaviour
{
	
	public GameObject worldHitEffect;
	public GameObject Player;
	public GameObject MainCamera;
	
	public float range = 50.0f;
	public float damageMin = 5.0f;
	public float damageMax = 10.0f;
	public float rateOfFire = 1.0f;

	private bool firing = false;
	private Health health;
	
	private UnitMain CloneCurrency;
	
	// Use this for initialization
	void Start ()
	{
		
		MainCamera = GameObject.FindGameObjectWithTag("FPSCamera");
		Player 	   = GameObject.FindGameObjectWithTag("Player");
	}
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// The firing flag guards against overlapping attacks; DoAttack clears it after rateOfFire
	/// seconds.
	/// </summary>
	public void Attack ()
	{
		// start the attack coroutine unless we're already firing
		if (firing == false)
			StartCoroutine( DoAttack() );
	}

	IEnumerator  DoAttack()
	{
			firing = true;
			RaycastHit hit;
			if (Physics.Raycast(transform.position, transform.forward, out hit, range))
			{
				health = hit.transform.GetComponent<Health>();
				if (health)
					health.Damage(Random.Range(damageMin, damageMax), 0);
				else if (worldHitEffect)
					Instantiate(worldHitEffect, hit.point, Quaternion.LookRotation(hit.normal));
			}
			yield return new WaitForSeconds(rateOfFire);
			firing = false;
	}
}
