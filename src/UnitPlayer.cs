using UnityEngine;

/// <summary>
/// Move is done through CharacterController, so Start disables the component if it is absent rather
/// than failing every frame.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class UnitPlayer : Unit {
	/// <summary>
	/// Vertical speed in units per second, reused as vel.y.
	/// </summary>
	private float verticalSpeed;
	
	public float jumpSpeed = 5;		// jump velocity
	public float playermovespeed = 8;		// horizontal move speed

	private CharacterController control;

	public bool grounded;		// True when grounded, false when jumping
	private float cameraRotationX;
	public float cameraRotationXMax = 60;

	private Vector3 lookPoint = Vector3.zero;
	
	public Texture crosshair;

	public override void Start () {
		Screen.showCursor = false;
		
		base.Start();
		
		control = GetComponent<CharacterController>();
		if ( !control ) {
			Debug.LogError( "UnitPlayer.Start() " + name + " could not get CharacterController!" );
			enabled = false;
			return;
		}
		
		// The agent is moved by hand with the same step as the controller, so it must not drive
		// the transform itself.
		agent.updatePosition = false;
		agent.updateRotation = false;
	}

	public override void Update () {
		Screen.lockCursor = true;
		
		//Turn player with mouse
		transform.Rotate( 0, Input.GetAxis( "Mouse X" ) * turnSpeed * Time.deltaTime, 0 );
		cameraRotationX -= Input.GetAxis( "Mouse Y" ) * turnSpeed * Time.deltaTime;
		cameraRotationX = Mathf.Clamp( cameraRotationX, -cameraRotationXMax, cameraRotationXMax );
		// The camera copies the body yaw first, then adds pitch, so pitch never tilts the body.
		Camera.main.transform.rotation = transform.rotation;
		Camera.main.transform.Rotate( cameraRotationX, 0, 0 );
		
		RaycastHit hit;
		
		//Check if player is grounded
		grounded = false;
		if( Physics.Raycast( transform.position, -Vector3.up, out hit ))
		{
			// Grounded only within 1.1 units below the pivot and on slopes with normal.y above
			// 0.75, about 41 degrees.
			grounded = (hit.distance <= 1.1f && hit.normal.y > 0.75f);
		}
		
		// If we are grounded, we can jump
		if( !grounded )
		{
	        // Airborne, speed accumulates each frame; with gravity -9.81 after 0.5 s a jump of 5
	        // becomes about 0.1 downward.
	        verticalSpeed += Physics.gravity.y * Time.deltaTime;
	    }
	    else if( Input.GetButtonDown( "Jump" ) )
	    {
			verticalSpeed = jumpSpeed;
	    }
	    else
	    {
	    	//Using a small number instead of zero to stair step down the ramps of terrain
	    	verticalSpeed = -0.1f;
	    }
	    
		// Set speed based on keyboard input
		Vector3 vel = new Vector3( Input.GetAxis( "Horizontal" ), 0, Input.GetAxis( "Vertical" ) );
		// Normalizing keeps diagonal speed equal to straight speed; zero input stays zero.
		vel.Normalize();
		vel = transform.TransformDirection( vel );
		vel *= playermovespeed;
		vel.y = verticalSpeed;
			
		control.Move( vel * Time.deltaTime );
		
		//This syncs the agent with the charater controller
		agent.Move(vel * Time.deltaTime);
		
		// The viewport centre matches the crosshair drawn in OnGUI, so the weapon aims where the
		// crosshair points.
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f));
		if ( Physics.Raycast( ray, out hit, 100 ) ) {
			lookPoint = hit.point;
		}
		else {
			// With no hit within 100 units, the weapon aims at a point 100 units along the ray.
			lookPoint = ray.origin + ray.direction * 100;
		}
		
		if ( pweapon ) {
			pweapon.transform.LookAt( lookPoint );
		
			if ( Input.GetButton( "Fire1" ) ) {
				pweapon.Attack();
			}
		}
		
		base.Update();
	}
	
	void OnGUI() {
		if ( crosshair ) {
			Rect r = new Rect(Screen.width*0.5f - crosshair.width*0.5f, Screen.height*0.5f - crosshair.height*0.5f, crosshair.width, crosshair.height);
			GUI.DrawTexture(r, crosshair);
		}
	}
}
