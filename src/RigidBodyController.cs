/*
 * Reads the W, A, S, D and Space keys each frame and turns them into forces on the Rigidbody.
 * Update does the work that needs per-frame input: it stores the velocity in local axes, sets one
 * flag per movement key, runs the ground check and applies the jump at once. FixedUpdate reads
 * those flags at the physics rate and pushes the body along its own axes. The flags and
 * CurrentSpeedX are the only state the two methods share.
 */
using UnityEngine;

public class RigidBodyController : MonoBehaviour 
{
  public float Acceleration;
  public float TopSpeed;
  public Vector3 CurrentPosition;
  public Vector3 StoredForce;
  public Rigidbody Playerbody;

	public GameObject Player;
	public float CurrentSpeedX;
	public float CurrentSpeedZ;
	public float CurrentSpeedY;
	public float CurrentSpeedTotal;
	public bool IsMoveForward;
	public bool IsMoveBack;
	public bool IsMoveLeft;
	public bool IsMoveRight;
	public bool IsJumping;
	public bool IsGrounded;

	public float CanCheckForGround;

	public float Speedrb = 10f;
	public float SideMovementrb = 10f;
	public float BackMovementrb = 10f;
	public float JumpSpeed = 500f;

	public float SideMovement = 23f;


	void Start () 
	{

    }

    void Update() 
	{
		// The velocity is turned into the object's local axes, so X is speed to its right and Z is
		// speed along its facing. A body facing world +X and moving at world (5, 0, 0) gets a
		// local Z of 5.
		CurrentSpeedX = transform.InverseTransformDirection(Playerbody.velocity).x;
		CurrentSpeedZ = transform.InverseTransformDirection(Playerbody.velocity).z;
		CurrentSpeedY = transform.InverseTransformDirection(Playerbody.velocity).y;
		// The speed is the velocity's length, so local (3, 0, -3) gives about 4.2.
		CurrentSpeedTotal = Playerbody.velocity.magnitude;
		CurrentSpeedTotal = Mathf.Abs (CurrentSpeedTotal);
		/// controls
		//forward W
		if(Input.GetKey(KeyCode.W))
		{
			IsMoveForward = true;
		}
		else
			IsMoveForward = false;



		//back S
		if(Input.GetKey(KeyCode.S))
		{
			IsMoveBack = true;
		}
		else
			IsMoveBack = false;



		//left A
		if(Input.GetKey(KeyCode.A))
		{
			IsMoveLeft = true;
		}
		else
			IsMoveLeft = false;



		//right D
		if(Input.GetKey(KeyCode.D))
		{
			IsMoveRight = true;
		}
		else
			IsMoveRight = false;

		// The blue ray is only drawn for one second as a visual aid. The test below uses its own
		// origin and a length of 1.
		Debug.DrawRay(transform.position + new Vector3(0,-1,0) , transform.up * -0.3f, Color.blue,1);
		if(Physics.Raycast(transform.position, transform.up * -1, 1f))
		{
			IsGrounded = true;
		}
		else
			IsGrounded = false;

		// GetKeyDown is true only on the frame of the press, so holding Space gives one impulse.
		// An impulse of 500 on a body of mass 50 adds 10 units per second upward.
		if(Input.GetKeyDown(KeyCode.Space) && IsGrounded)
		{
			Playerbody.AddForce(Vector3.up * JumpSpeed ,ForceMode.Impulse);
		}

    }

	/// <summary>
	/// The flags set in Update apply force on every physics step while a key is held. Opposite keys
	/// both push, so they cancel when their strengths are equal.
	/// </summary>
	void FixedUpdate()
	{
		if(IsMoveForward)
		{
			MoveForwards();
		}


		if(IsMoveBack)
		{
			MoveBackwords();
		}


		if(IsMoveLeft)
		{
			MoveLeft();
		}


		if(IsMoveRight)
		{
			MoveRight();
		}



		// When forward isn't held, local rightward speed above 0.1 gets an opposing push of half
		// its size. A local X of 4 gives a force of -2 along local right.
		if(IsMoveForward == false && CurrentSpeedX > 0.1)
		{
			Playerbody.AddRelativeForce(Vector3.right * (-0.5f * CurrentSpeedX),ForceMode.Force);
		}

	}


    void Jump()
	{
		Playerbody.AddForce(Vector3.up * JumpSpeed ,ForceMode.Impulse);
	}
	


	void MoveForwards()
	{
		Playerbody.AddRelativeForce(Vector3.forward * Speedrb,ForceMode.Force);
	}
	


	void MoveBackwords()
	{
		// The strength is negated so the push goes along local back.
		Playerbody.AddRelativeForce(Vector3.forward * -BackMovementrb,ForceMode.Force);
	}


	void MoveLeft()
	{
		Playerbody.AddRelativeForce(Vector3.right * -SideMovementrb,ForceMode.Force);
	}


	void MoveRight()
	{
		Playerbody.AddRelativeForce(Vector3.right * SideMovementrb,ForceMode.Force);
	}


	void ApplyTotalForce()
	{

	}

}
