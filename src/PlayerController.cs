/*
 * Moves a CharacterController from gamepad or WASD input relative to the object's facing. It adds
 * a frame-counted jump, gravity that compounds in the air, and a crouch that shortens the capsule.
 * The CheckGround coroutine sets Grounded every frame with a 1.6-unit ray cast down from the
 * collider centre. Update reads Grounded to allow jumping and crouching and to reset gravity.
 */
using UnityEngine;
using System.Collections;
[RequireComponent (typeof (CharacterController))]
public class PlayerController : MonoBehaviour
{
	public bool CanControls = true;
	public bool Grounded;
	public float TempSpeed = 5.0f;
	public float MaxForwardMovement = 1.5f;
	public float MaxSidewaysMovement = 1.5f;
	public float MaxBackwardMovement = 1.5f;
	public float AccelCurve = 0.5f;
	public float DecelCurve = 0.5f;

	public float JumpSpeed = 20.0f;
	public float JumpHeight = 1.5f;
	public float MaxFallSpeed = 10.0f;
	public float Gravity = 9.81f;
	public float ApplGrav;
	public float CrouchModifier = 0.5f;
	public float SprintModifier = 1.5f;

	public float CrouchHeight = 1f;
	public float StrandingHeight = 2f;

	public float GravModifier = 1.1f;

	public Vector3 JumpTarget = Vector3.zero;
	public Vector3 CurrentPosition = new Vector3 (0, 0, 0);

	public float JumpCounter = 0;
	public Vector3 InputVector = new Vector3(0,0,0);
		 
	private Vector3 NInputVector;
	private CharacterController Pcontroller;

	// Use this for initialization
	void Awake()
	{
		Pcontroller = GetComponent<CharacterController>();
	}
	void Start ()
	{
		ApplGrav = Gravity;
		StartCoroutine(CheckGround ());
	}

	// Update is called once per frame
	void Update ()
	{
		if (CanControls)
		{
			// The gamepad wins when either of its axes is past the 0.1 dead zone; keyboard axes
			// are read only while a WASD key is held. While CanControls is on, a fresh vector with
			// y 0 is built every frame, so vertical motion does not carry over between frames.
			if(Input.GetAxis("Horizontal_xbox") > 0.1f || Input.GetAxis("Horizontal_xbox") < -0.1f ||
			   Input.GetAxis("Vertical_xbox") > 0.1f || Input.GetAxis("Vertical_xbox") < -0.1f)
			{
				InputVector = new Vector3(Input.GetAxis("Horizontal_xbox"),0,Input.GetAxis("Vertical_xbox"));
			}
			
			else if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) ||
			         Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D))
			{
				InputVector = new Vector3(Input.GetAxis("Horizontal"),0,Input.GetAxis("Vertical"));
			}
			
			else
			{
				InputVector = new Vector3 (0, 0, 0);
			}
			
			
			
			// Sideways input is scaled by MaxSidewaysMovement, forward by MaxForwardMovement and
			// backward by MaxBackwardMovement.
			InputVector = Vector3.Scale(InputVector, new Vector3(MaxSidewaysMovement, 1, InputVector.z < 0 ? MaxBackwardMovement : MaxForwardMovement));
			InputVector = transform.TransformDirection(InputVector);
		}
		if (CanControls && Grounded && Input.GetButtonDown("Jump"))
		{	
			JumpTarget = transform.position + new Vector3(0, JumpHeight, 0);	
			// Jump runs once per frame while the counter is positive. Gravity is applied only once
			// the counter reaches 0, which happens on the 18th frame.
			JumpCounter = 18;
		}
		if(JumpCounter > 0)
		{
			Jump();
		}
		
		// The crouch height holds while grounded with the button down. Releasing the button
		// restores StrandingHeight, while holding it in the air keeps whatever height is already
		// set.
		if (CanControls && Grounded && Input.GetButton("Crouch"))
		{
			StartCoroutine(Crouching());
		}
		else if (!Input.GetButton("Crouch"))
		{
			Pcontroller.height = StrandingHeight;
		}
		
		if (Grounded)
		{
			ApplGrav = Gravity;
		}
		else
		{
			// In the air, gravity compounds by 1.1 each frame; for example, 9.81 becomes about
			// 25.4 after 10 frames. It resets when grounded, and the fall it gives is capped below.
			ApplGrav *= GravModifier;
		}

		if (JumpCounter < 1)
		{
			InputVector.y -= ApplGrav * Time.deltaTime;
			// The fall never passes MaxFallSpeed, TempSpeed times that in units per second.
			InputVector.y = Mathf.Max(InputVector.y, -MaxFallSpeed);
		}
		Pcontroller.Move(InputVector*TempSpeed*Time.deltaTime);
	}

	IEnumerator Crouching ()
	{
		Pcontroller.height = CrouchHeight;
		
		
		yield return null;
	}

	
	IEnumerator CheckGround ()
	{
		while (true)
		{
			Debug.DrawRay(collider.bounds.center, transform.up * -1.0f * 1.6f, Color.white, 0.1f);
			if ( Physics.Raycast( collider.bounds.center, transform.up * -1.0f , 1.6f))
			{
				Grounded = true;
			}
			else 
			{
				Grounded = false;
			}
			yield return null;
		}
	}
	public void Jump()
	{
		JumpCounter--;
		if (JumpCounter > 4)
		{
			// Adds half the remaining distance to JumpTarget while the counter is still above 4
			// after the decrement, that is for the first 13 frames (17 down to 5). With JumpHeight
			// 1.5 the first push is 0.75, and it shrinks as the body rises. The next four frames
			// add neither lift nor gravity.
			InputVector.y += Vector3.Distance(transform.position, JumpTarget) * 0.5f;
		}
		 
	}

	IEnumerator ProcessMovement ()
	{
		yield return null;
	}
}
