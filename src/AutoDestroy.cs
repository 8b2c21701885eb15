using UnityEngine;
	//===============================
	//===============================
	//=== AUTO DESTROY OBJECT SCRIPT
	
public class AutoDestroy : MonoBehaviour {
	
	//===============================
	//=== These Bools are used Inside the Prefabs
	
	public bool isScientistShot = false;
	/// <summary>
	/// The flags do not exclude each other, and each one that is set adds its own Destroy call in
	/// Update.
	/// </summary>
	public bool isDeathEffect = false;
	public bool isSparks = false;
	public bool isTurretFlash = false;
	public bool isTurretShot = false;
	public bool isRagdoll = false;
	public bool OnlyOnce = true;
	
	
	//== Nothing to do here, everything is done in the prefabs
	//== The Sparks prefab Shuld be just a re-run of a single shot ashell igniting on another.
	public GameObject CLN;
	public float RDDeathTime = 0.4f;
	
	
	void Start () {
		// Clone1 is looked up only once here, so an object tagged later is never followed.
		if(isSparks)
			CLN = GameObject.FindGameObjectWithTag("Clone1");
	}
	
	void Update () {
		
		//Ragdoll Destroy Timer
		if(isRagdoll){
			if(OnlyOnce){
				OnlyOnce = false;
			}
			Destroy(gameObject, RDDeathTime);
		}
		
		if(isSparks){
			if(CLN)
				transform.position = CLN.collider.bounds.center;
			Destroy(gameObject, 0.67f);
		}
		if(isTurretFlash)
			Destroy(gameObject, 0.02f);
		
		// A finished particle system goes at once. Otherwise the first matching flag in this order
		// picks the delay, with 2 s as the default.
		if(particleSystem){
			if(!particleSystem.IsAlive())
				Destroy(gameObject);
			
			else if(isDeathEffect){
				Destroy(gameObject, 0.75f);
			}
			else if(isScientistShot){
				Destroy(gameObject, 0.2f);
			}
			else if(isTurretShot){
				Destroy(gameObject, 2.0f);
			}
			else{
				Destroy(gameObject, 2.0f);
			}
		}
	}
}
