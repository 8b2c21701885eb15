/*
 * Picks a behaviour for a shadow from WhatAmI, which SetUp fills in together with the ammo counts.
 * Update checks the mode every frame. Mode 1 fires a four-bullet rifle volley and mode 2 fires a
 * cannon shot on each frame until that ammo reaches zero. The other modes only log.
 */
using UnityEngine;

public class ShadowBehavior : MonoBehaviour 
{
	public GameObject Lfirepoint;
    public GameObject Rfirepoint;
    public GameObject Rfirepoint2;
    public GameObject Rfirepoint3;
    public GameObject Rfirepoint4;
	
    public GameObject CannonBall;
    public GameObject Bullet;
	
	
	public int WhatAmI;
	public float coolDown = 12f;
	public int RifleAmmo;  
    public int CannonAmmo; 
	public float KickBack = 10f;
    public float fBulletVelocity = 60f;
    public float fCannonVelocity = 30f;
	
	
	
	void Start () 
	{
		
	}
	
	/// <summary>
	/// Another script calls this to choose the mode and starting ammo.
	/// </summary>
	public void SetUp(int ShadowSetting, int rifleammo, int cannonammo)
	{
		WhatAmI = ShadowSetting;
		RifleAmmo = rifleammo;
		CannonAmmo = cannonammo;
		
	}
	
	
	void Update ()
	{
		// This runs every frame, so with mode 1 and RifleAmmo 5, five volleys spawn over the next
		// five frames and then firing stops.
		switch (WhatAmI)
		{
		case 0:
			Debug.Log("shadow what do case: 0 : Nothing");
			break;
			
		case 1:
			Debug.Log("shadow what do case: 1 : shoot");
			fireRifle();
			break;
			
		case 2:
			Debug.Log("shadow what do case: 2 : cannon");
			firecannon();
			break;
			
		case 3:
			Debug.Log("shadow what do case: 3 : Running");
			break;
			
		case 4:
			Debug.Log("shadow what do case: 4 ; walking");
			break;
			
		case 5:
			Debug.Log("shadow what do case: 5 : jumping");
			break;
		
		default:
			break;
		}
	}
	
	
	
	
	public void  firecannon()
	{
		if(CannonAmmo > 0)
        {
        
         	// Ammo still goes down when no CannonBall prefab is set, because the decrement sits
         	// outside this check.
         	if(CannonBall)
        	{
          
			Vector3 firePos = Lfirepoint.transform.position;

			GameObject CannonShot = Instantiate(CannonBall, firePos, Quaternion.identity)as GameObject;

			// The shot moves along this object's forward direction, not the fire point's.
			CannonShot.rigidbody.velocity = transform.forward * fCannonVelocity;   
                 
			// Cannon shots are removed 3 seconds after they spawn.
			Destroy(CannonShot,3f);
			}
          
		  CannonAmmo--;
         
		}
	}
	
	public void fireRifle()
	{
		// One volley spawns four bullets and costs one unit of ammo.
		if(RifleAmmo > 0)
        {
            if(Bullet != null)
            {
                 
			 Vector3  RfirePos = Rfirepoint.transform.position;
			 Vector3  RfirePos2 = Rfirepoint2.transform.position;
			 Vector3  RfirePos3 = Rfirepoint3.transform.position;
		     Vector3  RfirePos4 = Rfirepoint4.transform.position;

			 GameObject Bullet1 = Instantiate(Bullet, RfirePos, Quaternion.identity) as GameObject;
		     GameObject Bullet2 = Instantiate(Bullet, RfirePos2, Quaternion.identity) as GameObject;
		     GameObject Bullet3 = Instantiate(Bullet, RfirePos3, Quaternion.identity) as GameObject;
		 	 GameObject Bullet4 = Instantiate(Bullet, RfirePos4, Quaternion.identity) as GameObject;

			 // All four bullets share one velocity along this object's forward direction, so they
			 // fly in parallel from their fire points.
			 Bullet1.rigidbody.velocity = transform.forward * fBulletVelocity;
		     Bullet2.rigidbody.velocity = transform.forward * fBulletVelocity;
		     Bullet3.rigidbody.velocity = transform.forward * fBulletVelocity;
             Bullet4.rigidbody.velocity = transform.forward * fBulletVelocity;
	        
             // Bullets are removed 2 seconds after they spawn.
             Destroy(Bullet1, 2f);
             Destroy(Bullet2, 2f);
             Destroy(Bullet3, 2f);
		     Destroy(Bullet4, 2f);
            }
          RifleAmmo--;
		}
	}
}
