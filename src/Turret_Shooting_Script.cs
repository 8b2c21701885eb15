/*
 * Keeps one projectile at each of two spawn points. Every frame, a slot whose object was
 * destroyed, or never made, gets a fresh copy of Projectile_Itself with no rotation.
 */
using UnityEngine;

public class Turret_Shooting_Script : MonoBehaviour {
	public GameObject Projectile_Location;
	public GameObject Projectile_Location_2;
	public GameObject Projectile_Itself;
	public GameObject NewProjectile;
	public GameObject NewProjectile_2;
		// Use this for initialization
	void Start ()
	{
	
	}
	
		// Update is called once per frame
	void Update ()
	{
		if (!NewProjectile)
		{
			NewProjectile = Instantiate(Projectile_Itself, Projectile_Location.transform.position, Quaternion.identity) as GameObject;
		}

		if (!NewProjectile_2)
		{
			NewProjectile_2 = Instantiate(Projectile_Itself, Projectile_Location_2.transform.position, Quaternion.identity) as GameObject;
		}
	}
}
