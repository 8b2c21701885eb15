/*
 * Drives the elevator ride as one timed sequence. Entering the trigger zone arms a button, and
 * pressing it starts a timer. Update then uses that timer to play sounds, close the door, lift the
 * car and player, fade to black and load scene 3. Start finds the player, car, door and ride audio
 * by object name. Trigger9 on UnitMain is raised only while the button is usable. Triggered stops
 * the ride from being armed again once it has started, and it starts set in scene 3.
 */
using UnityEngine;
using System.Collections.Generic;

public class Elevator : MonoBehaviour {
	
	
	//Textures
	public Texture Black;
	
	
	//AudioClips
	public AudioClip Door_CloseSFX;
	public AudioClip Ding;
	
	
	//GameObjects
	public GameObject Player;
	public GameObject Ellyvator;
	public GameObject Door;
	public GameObject EllyvatorAudio;
	
	
	
	//Floats
	public float FadeTime = 3f;
	/// <summary>
	/// Seconds since the button press; every stage of the ride is keyed off this value.
	/// </summary>
	public float Timer;
	public float ETimer;
	/// <summary>
	/// Music volume falls from 1 by half a unit per second, so the Music category reaches 0 about
	/// two seconds after the press.
	/// </summary>
	public float MusicTimer = 1f;
	
	
	
	
	//Bool
	public bool once = true;
	public bool once2 = true;
	public bool once3 = true;
	
	public bool ButtonReady;
	public bool DoElevatorStuff;
	public bool EndFade;
	public bool Triggered;
	
	
	public List<GameObject> SciList = new List<GameObject>();
	
	
	/// <summary>
	/// Per-frame upward step rather than a position; it grows every frame, so the car speeds up the
	/// longer it rides.
	/// </summary>
	public float EllyY;
	
	public float PlayerY;
	
	
	
	
	public  float fadecounter;
	public float fAlpha;
	public float fFadeAlpha;
	
	
	UnitMain Ref2UnitMain;
	// Use this for initialization
	void Start () 
	{
		
		// In scene 3 the zone starts spent, so the button can never arm there.
		if(Application.loadedLevel == 3) 
		{
			Triggered = true;
		}
		
		
		
		Player = GameObject.Find("Player_v5");
		
		EllyvatorAudio = GameObject.Find("env_elevator_final");
		
		Ellyvator = GameObject.Find("Elevator_GameObject");
		Door = GameObject.Find("env_elevator_door");
		
		
		
	
		
		if(Player)
		{
			
			Ref2UnitMain = Player.GetComponent<UnitMain>();
			
		}
		
		Ref2UnitMain.triggers.Trigger9 = false;
		DoElevatorStuff = false;
		ButtonReady = false;
		Door.animation.Play("elevator_door_idle");
			
	}
	
	
	
	
	void OnTriggerEnter(Collider Enter)
	{
		if(Enter.name == Player.name && !Triggered)
		{
			ButtonReady = true;
			Ref2UnitMain.triggers.Trigger9 = true;
		
		}
		
	}
	
	
	
	void OnTriggerExit(Collider Exit)
	{
		if(Exit.name == Player.name && !Triggered) 
		{
			ButtonReady = false;
			Ref2UnitMain.triggers.Trigger9 = false;
		
		
		}
		
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
		if(Triggered) 
		{
			Ref2UnitMain.triggers.Trigger9 = false;
		
		}
		if(ButtonReady) 
		{
			
			if(Input.GetButtonDown("RightShoulder") || Input.GetKeyDown(KeyCode.E))
			{
				DoElevatorStuff = true;
				AudioController.Play("Button_Boop");
				
				// Clearing ButtonReady and setting Triggered stops both the zone and a second
				// press from restarting the ride.
				ButtonReady = false;
				
				Triggered = true;
						GameObject[] Scientist = GameObject.FindGameObjectsWithTag("Scientist");
				
				// Every Scientist-tagged object with a Health component takes 20 damage with no
				// knockback at the press.
				foreach(GameObject g in Scientist)
				{
					Health hp = g.GetComponent<Health>();
					if(hp)
					{
						
						hp.Damage(20,0);
					}
					
				}
			}
		}
		
		if(DoElevatorStuff)
		{
			
			MusicTimer -= (Time.deltaTime / 2);
			
			AudioController.SetCategoryVolume("Music", MusicTimer);
			Timer += Time.deltaTime;
			
			
			// Ding plays between 0.5 and 1 s, the door closes between 1 and 2 s, and from 2 s the
			// lift sound starts and the car and player climb.
			if(Timer >= 0.5f && Timer <= 1) 
			{
				if(once3)
				{
				   audio.PlayOneShot(Ding);
					
					once3 = false;
					
				}
			
			}
			else if(Timer > 1 && Timer <= 2) 
			{
				if(once2)
				{
				   audio.PlayOneShot(Door_CloseSFX);
					Door.animation.Stop();
					Door.animation.Play("elevator_door_close");
					
					
					
				    once2 = false;
					
				}
				
			
			}
			

			else if(Timer > 2) 
			{
				if(once) 
				{
					if(EllyvatorAudio) 
					{
					    EllyvatorAudio.audio.Play();
						
					}
					// Play the elevator/door, Fade MUSIC OUT
					once = false;
				}
				
				
				
				
				//Move the elevator up
				EllyY += Time.deltaTime / 150;
				
				
				//Move Player up
				
			 	PlayerY += Time.deltaTime / 149.6f;
				
				// The player's step grows by deltaTime/149.6 against the car's deltaTime/150, so
				// the player rises slightly faster.
				Player.transform.position += new Vector3(0,PlayerY,0);
				
				Ellyvator.transform.position += new Vector3(0,EllyY,0);
			}
			
		}
		// With the default FadeTime of 3, the fade starting at 7 s reaches full black at 10 s,
		// when scene 3 loads.
		if(Timer >=  7) 
		{
			//Reveal black texture fading out.
			
			EndFade = true;
		}
		
		
		
		if(Timer >= 10) {
			Application.LoadLevel(3);
		
		}
		
		
		
		if(EndFade)
		{
			
			
			
			fadecounter += Time.deltaTime;
			if(fadecounter >= FadeTime)
			{
				fadecounter = FadeTime;
			
			}
		
		}
	
	
	}
	
	
	
	void OnGUI()
	{
		
		if(EndFade) 
		{
			float W = Screen.width;
			float H = Screen.height;
				
			fAlpha = fadecounter / FadeTime;
			fFadeAlpha = Mathf.Clamp(fAlpha, 0f, 1f);
				
			Color TempCol = GUI.color;
				
			TempCol.a = fFadeAlpha;
				
			//Setup GUI
			GUI.color = TempCol;
				
			Rect pos = new Rect(Screen.width * 0, Screen.height * 0, W, H);
			GUI.DrawTexture(pos, Black);
				
				
				
			// GUI.color carries over to later GUI calls, so its alpha is restored after drawing
			// the overlay.
			TempCol.a = 1.0f;
			GUI.color = TempCol;
			
		
		}
		
	}
	
	
}
