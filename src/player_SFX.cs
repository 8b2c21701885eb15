using UnityEngine;
using System.Collections;

public class player_SFX : MonoBehaviour {
	
	//Vars for walk SFX
	public GameObject Player;
	public GameObject PlayerBody;
	public Animation PlayerAnim;
	public bool lfoot;
	public bool rfoot;
	
	//Vars for recall SFX
	public bool doneFragment;
	
	//Vars for checking the velocity of the player character
	public Vector3 currVel;
	private Vector3 prevPos;
	
	private UnitMain Ref2PlyrUM;
	
	// Use this for initialization
	void Start () {
		
		// Level music only starts in scene index 2 and is not restarted if already playing.
		if (!AudioController.IsPlaying ("Level_Music") && Application.loadedLevel == 2)
		{
			AudioController.PlayMusic("Level_Music");
		}
		
		
		//Walk SFX init
		PlayerBody = GameObject.Find ("player_subject12_final");
		// Needs an object with this exact name and an Animation component, otherwise Start fails
		// here.
		PlayerAnim = PlayerBody.GetComponent<Animation>();
		Player = GameObject.FindGameObjectWithTag ("Player");
		
		//Recall and Jump SFX init
		Ref2PlyrUM = Player.GetComponent<UnitMain>();
		
		//Walk SFX init
		lfoot = true;
		StartCoroutine(WalkSounds());
		
	}
	// Update is called once per frame
	void Update () {
		
		// The playlist is restarted whenever it stops, every frame.
		if (!AudioController.IsPlaylistPlaying())
		{
			AudioController.PlayMusicPlaylist();
		}
		
		
		
		//Check if player is calling Jump
		if (Input.GetButtonDown("Jump") && Ref2PlyrUM.PlayerGrounded)
		{
			if (!Ref2PlyrUM.Paused)
			{
				PlayerAnim["Player_Jump"].speed = 2;
				PlayerAnim.Play("Player_Jump");
				AudioController.Play("Player_Jump");
			}
			
		}
		
		//Check if player is calling Recall
		if (Input.GetButtonDown("Recall") && !AudioController.IsPlaying("Recall") && !Ref2PlyrUM.Paused)
		{
			if(Ref2PlyrUM.Clone1ForSwitching)
			{
				AudioController.Play("Recall");
			}
		}
			
		//Check if player is calling Fragment
		if( Input.GetAxisRaw("Fragment") >= 0.1f  || Input.GetButtonDown("MouseFragment") )
		{
			// doneFragment acts as a latch: one sound per press, rearmed only after the axis falls
			// below 0.1 or the mouse button is released.
			if (!Ref2PlyrUM.Paused && doneFragment == true)
			{
				doneFragment = false;
				AudioController.Play("Fragment");
				// Returning skips the rearm check in the same frame so the latch cannot reset
				// immediately.
				return;
			}
			
		}
		
		if ( Input.GetAxisRaw("Fragment") < 0.1f || Input.GetButtonUp("MouseFragment"))
		{
			if (doneFragment == false)
			{
				doneFragment = true;
			}
		}
		
		}//end of Update()
	
	
	
	public void AssSound()
	{
		if  ( !AudioController.IsPlaying("Assimilate") )
		{
			AudioController.Play("Assimilate");	
		}
	}
	
	IEnumerator WalkSounds ()
	{
		while(true)
		{
			
			// Footsteps alternate left and right every 0.45 s while any move input is held, the
			// player is grounded, not jumping and not paused.
			while((Input.GetAxis("Horizontal") > 0.1f || Input.GetAxis("Vertical_xbox") > 0.1f 	||
									Input.GetButton("Horizontal") || Input.GetButton("Vertical") 		|| 
									Input.GetAxis("Vertical_xbox") > 0.1f || Input.GetAxis("Horizontal_xbox") < -0.1f 	|| 
									Input.GetAxis("Vertical_xbox") < -0.1f || Input.GetAxis("Horizontal_xbox") > 0.1f) 
									&& Ref2PlyrUM.PlayerGrounded && PlayerAnim.IsPlaying("Player_Jump") == false
									&& Ref2PlyrUM.Paused == false)
				
			{
				
				if(lfoot)
				{
				
					AudioController.Play("LFoot");
					lfoot = false;	
				
				}//end of if(lfoot)
				
				else 
				{
					AudioController.Play("RFoot");
					lfoot = true;
				}//end of else{} 
				
					
				PlayerAnim["Player_Walk"].speed = 2.0f;
				if(PlayerAnim.IsPlaying("Player_Walk") == false)
				{
					PlayerAnim.Play("Player_Walk");
				}
			
				
				// This wait sets step cadence; it should stay in step with the walk animation at
				// speed 2.
				yield return new WaitForSeconds(0.45f);
					
			}
			
			if(PlayerAnim.IsPlaying("Player_Idle") == false)
			{
				PlayerAnim.Play("Player_Idle");
			}
			// The short wait while idle keeps the loop from spinning and lets a new step start
			// within 0.1 s.
			yield return new WaitForSeconds(0.1f);
			
		}//end of while(true)
	}//end of IEnumerator
	
	
}//end of class
