/*
 * Runs the end-of-game escape. While the player stands in the trigger zone, RightShoulder ends the
 * game, and a timer then plays the shuttle door animation, turns smoke on and off, fades to black
 * and loads scene 4. Start finds the smoke emitters, options manager, camera and player by name,
 * and switches off the smoke and the end camera. On the press the script sets game-over flags on
 * the pause menu and options, hides the health GUI, moves the player to a fixed spot, clears each
 * scientist's target, calls UnitMain.EndGame and enables the end camera. Triggered keeps the zone
 * from arming again.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {
	
	
	
	//Textures
	public Texture Black;
	
	//string public GameObject
	public GameObject PlayerObj;
	public GameObject MainCamera;
	public GameObject EndCamera;
	public GameObject EscapeDoor;
	public GameObject Options; 
	public GameObject PauseCam;
	
	
	public GameObject Smoke1;
	public GameObject Smoke2;
	public GameObject Smoke3;
	public GameObject Smoke4;	
	
	
	
	//Floats
	public float Timer;
	public float FadeTime = 3f;
	public float MusicTimer;
	
	//Bools
	public bool once = true;
	public bool EngageEnd;
	public bool Triggered;
	public bool EndFade;
	public bool StartTimer;
	
	
	PauseMenu Ref2Pause;
	
	public  float fadecounter;
	public float fAlpha;
	public float fFadeAlpha;
	
	/// <summary>
	/// Compared against collider names, so only an object with exactly this name arms the ending.
	/// </summary>
	public string Player = "Player_v5";
	
	Health Ref2Health;
	UnitMain Ref2UnitMain;
	OptionsManager Ref2Options;
	
	// Use this for initialization
	void Start () 
	{
		
		
		Smoke1 = GameObject.Find("Smoke1");
		
		Smoke2 = GameObject.Find("Smoke2");
		
		Smoke3 = GameObject.Find("Smoke3");
		
		Smoke4 = GameObject.Find("Smoke4");
		
		if(Smoke1) 
		{
			Smoke1.particleEmitter.emit = false;
			
		}
		
		if(Smoke2) 
		{
			Smoke2.particleEmitter.emit = false;
			
		}
		
		
		if(Smoke3) 
		{
			Smoke3.particleEmitter.emit = false;
			
		}
		
		
		
		if(Smoke4)
		{
			Smoke4.particleEmitter.emit = false;
			
		}
		
		
		Options = GameObject.Find("OptionsManager(Clone)");
		
		if(Options)
		{
			
			Ref2Options = Options.GetComponent<OptionsManager>();
		}
		
		if(PauseCam)
		{
			Ref2Pause = PauseCam.GetComponent<PauseMenu>();
			
			
		}
		if(EscapeDoor) 
		{
			EscapeDoor.animation.Play("EscapeShuttle_Idle");
			
		
		}
		
		MainCamera = GameObject.Find("FPSCamera");
		
		PlayerObj = GameObject.Find("Player_v5");
		
		if(PlayerObj)
		{
			Ref2Health = PlayerObj.GetComponent<Health>();
			Ref2UnitMain = PlayerObj.GetComponent<UnitMain>();
		}
		
		Ref2UnitMain.triggers.Trigger9 = false;
		
		MusicTimer = 1;
		if(EndCamera) 
		{
			EndCamera.SetActive(false);
			
		}
		
	}
	
	
	
	void OnTriggerEnter(Collider Entered)
	
	{
		if(Player == Entered.name && !Triggered) 
		{
			
			Ref2UnitMain.triggers.Trigger9 = true;
			
			EngageEnd = true;	
			
		}
		
	}
	
	void OnTriggerExit(Collider Exit)
	
	{
		if(Player == Exit.name && !Triggered) 
		{
			Ref2UnitMain.triggers.Trigger9 = false;
			
			EngageEnd = false;
		}
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		
		if(EngageEnd)
		{
			if(Input.GetButtonDown("RightShoulder")) 
			{
				if(PauseCam)
				{
					Ref2Pause.GAMEOVER = true;
				}
				
				Screen.lockCursor = true; 
				Screen.showCursor = false;
				
				if(Options) 
				{
					Ref2Options.GameComplete = true;
				
				
				}
				
				
				
                if(PlayerObj)
				{
					Ref2Health.ShowGUI = false;
				}

				
				
				Ref2UnitMain.triggers.Trigger9 = false;
				// Setting Triggered and clearing EngageEnd makes the press act once; the zone
				// callbacks ignore the player afterwards.
				Triggered = true;
				
				
				EngageEnd = false;
				
				
				PlayerObj.transform.position = new Vector3(-10f,15f,-19f);
				GameObject[] Scientist = GameObject.FindGameObjectsWithTag("Scientist");
				
				foreach(GameObject g in Scientist)
				{
					UnitAI o = g.GetComponent<UnitAI>();
						
						o.target = null;
					
				}
				
				Ref2UnitMain.EndGame();
				
				EndCamera.SetActive(true);
				
				
				AudioController.Stop("Boss_Music");
				AudioController.Play("Rotating_Door");
				// Timeline from here: shuttle animation at 1 s, smoke on from 4.65 s, fade from 5
				// s, smoke off at 7 s, and scene 4 at 5 + FadeTime, which is 8 s by default.
				StartTimer = true;
				
				
			}
		}
		if(StartTimer)
		{
			Timer += Time.deltaTime;
			
			// once keeps the shuttle animation from restarting on every later frame.
			if(Timer >= 1 && once) 
			{
				once = false;
				EscapeDoor.animation.Play("EscapeShuttle_Anim");
				
			
			
			}
			
			// After 7 s this block still turns smoke on each frame, but the block below runs in
			// the same frame and turns it off, so it ends off.
			if(Timer >= 4.65f) 
			{
				if(Smoke1) 
			    {
			   
			        Smoke1.particleEmitter.emit = true;
			
			    }
			
			    if(Smoke2) 
			    {
			       
				Smoke2.particleEmitter.emit = true;
			
			    }
			
			
			    if(Smoke3) 
			    {
			      
			        Smoke3.particleEmitter.emit = true;
			
			    }
			
			
			
			    if(Smoke4)
			    {
			        Smoke4.particleEmitter.emit = true;
			
			    }
				
			
			}
			
			
			if(Timer >= 5) 
			{
				
				EndFade = true;
				
			
			}
			if(Timer >= 7) 
			{
				if(Smoke1) 
				{
					Smoke1.particleEmitter.emit = false;
					
				}
				
				if(Smoke2) 
				{
					Smoke2.particleEmitter.emit = false;
					
				}
				
				
				if(Smoke3) 
				{
					Smoke3.particleEmitter.emit = false;
					
				}
				
				
				
				if(Smoke4)
				{
					Smoke4.particleEmitter.emit = false;
					
				}
				
			}
			
			// The fade starts at 5 s and takes FadeTime to reach full black, so the load comes as
			// the screen is fully covered.
			if(Timer >= 5f + FadeTime)
			{
				Application.LoadLevel(4);
			}
			
		}
		
		if(EndFade)
		{
			
			
			
			fadecounter += Time.deltaTime;
			// Clamped so the alpha stays at 1 while waiting for the load.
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
				
			// For example, 1.5 s into a 3 s fade gives an alpha of 0.5; the clamp keeps it between
			// 0 and 1.
			fAlpha = fadecounter / FadeTime;
			fFadeAlpha = Mathf.Clamp(fAlpha, 0f, 1f);
				
			Color TempCol = GUI.color;
				
			TempCol.a = fFadeAlpha;
				
			//Setup GUI
			GUI.color = TempCol;
				
			Rect pos = new Rect(Screen.width * 0, Screen.height * 0, W, H);
			GUI.DrawTexture(pos, Black);
				
				
				
			// Restores full alpha because GUI.color carries over to later GUI drawing.
			TempCol.a = 1.0f;
			GUI.color = TempCol;
			
		
		}
	
	
		
	
	}



}
