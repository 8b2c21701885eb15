using UnityEngine;

public class Cannon : MonoBehaviour 
{
	public GameObject cannonball;         // cannon
	public GameObject firePosition;       // position to fire the cannon ball
	private float nextFire;
	public float rateOfFire = 2.0f;       // how fast to fire cananonballs
	public float booyah = 1.0f;
	private float foobar = 2.0f;
	

	// Use this for initialization
	void  Start (){
	// The first shot comes rateOfFire seconds after start, not at once.
	nextFire = rateOfFire;
}

// Update is called once per frame
void  Update (){
	nextFire -= Time.deltaTime;		
	if (nextFire <= 0) {
		if (cannonball != null) {
			// firePosition is used without a null check, unlike cannonball.
			Quaternion cannonBallRotation = firePosition.transform.rotation;
			// Each shot is tilted by up to 30 degrees either way about the local X axis and then
			// the Y axis, which scatters the shots in a cone.
			cannonBallRotation *= Quaternion.AngleAxis (Random.Range(-30.0f, 30.0f),Vector3.right);
			cannonBallRotation *= Quaternion.AngleAxis (Random.Range(-30.0f, 30.0f),Vector3.up);
			GameObject cannonballInstance = Instantiate(cannonball, firePosition.transform.position, cannonBallRotation) as GameObject;
			if(cannonballInstance.rigidbody){
				// Balls without a rigidbody are spawned but never moved.
				cannonballInstance.rigidbody.velocity = cannonballInstance.transform.forward * 50;
			}
			// At 5 s of life and one shot every 2 s, up to three balls exist at once.
			Destroy (cannonballInstance, 5);	
		}
		// Resetting the timer instead of adding to it drops any overshoot, so a long frame delays
		// the next shot.
		nextFire = rateOfFire;
	}
	
	booyah += Time.deltaTime;
	foobar += Time.deltaTime;
	}
}
