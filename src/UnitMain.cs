/*
 * Drives the first-person player. Each Update reads pause, assimilation, recall, flux and fragment
 * input, keeps the single clone reference Clone1ForSwitching in step with the scene, and slides
 * the HUD panels in or out. Start launches looping coroutines that poll ground contact, clone
 * visibility, controller presence and assimilation range, and they write flags that Update and
 * OnGUI read. Slide kills whatever lies on the line to the clone, slows time, moves the clone onto
 * the player's spot and lerps the player to where the clone stood. OnGUI draws the HUD from that
 * shared state, picking controller or keyboard textures by the Controller flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UnitMain : Unit
{

/// <summary>
/// Copied into health once, in Start.
/// </summary>
public float healthMax = 100f;

public Texture crosshairIn, crosshairOut, CloneSymbol, HealthBkgSymbol;
public Texture[] hptextures;
public Texture NoClones, BombConsole, BombBButton, BombBButton_alt ,OneClone, TwoClones, ThreeClones, FourClones, AssimilationPopup, AssimilationPopup_alt;
public Texture PiPDpadUp, PiPDpadDown, PiPDpadRight, PiPDpadLeft, PiPBlack, PiPBackgroundTexture, CloneControls, Interact, CloneControls_alt, Interact_alt;
public Texture RTrigger, LTrigger, Dpad, Xbutton, RTrigger_alt, LTrigger_alt, Dpad_alt, Xbutton_alt, Ybutton, Ybutton_alt;
public Texture BombTutorial_1, BombTutorial_2, BombTutorial_2_alt;

public Material NonGlowy, Glowy;

public float health;

public float HoldAccelTemp;
private float fadecounter = 1f;
private float flashCount;

public float LaunchHeight = 10f;
/// <summary>
/// Lerp rate for Clonesapault and Slide. Slide overwrites it with 8, so the inspector value only
/// holds until the first flux.
/// </summary>
public float smooth = 5;

/// <summary>
/// Raised by UpThreat and reset to zero by DeathReset.
/// </summary>
public int Threat;
/// <summary>
/// Moved up and down by SightPingUp and SightPingDown with no clamping.
/// </summary>
private int SPing;
private float counter;
private float fAlpha;

public Vector3 StartPosition = new Vector3(0,-1,-23);

/// <summary>
/// Vertical offset added to the flux lerp target. Slide picks 0.5 when the clone stands more than
/// half a unit above the player, and 0.01 otherwise.
/// </summary>
public float heightmod;

public float FIXMEIMAMAGICNUMBER = 100f;

/// <summary>
/// Time scale for every bullet time after the first, and for every one when the spider boss was
/// found in Start.
/// </summary>
public float BulletTimeSpeed = .22f;
/// <summary>
/// Time scale for the first bullet time only, and only when no spider boss was found.
/// </summary>
public float FirstBT = .2f;
public float AssassForce = 100f;

//GUI 
private float CloneConsolePosition = -250;	//250 is on screen
/// <summary>
/// Y pixel of the bomb console. It rests at 0.9 of screen height with no clone and rises to 0.65
/// while a clone exists.
/// </summary>
private float BombConsolePosition;	//Used to switch between peekaboo walls AND console position
/// <summary>
/// Adds Time.deltaTime * smooth per slide frame. Past 5.1 the player snaps to the target, and it
/// resets to zero after each slide.
/// </summary>
private float FluxTimer;
/// <summary>
/// Two-second cycle while four clones are held: hidden for the first second and shown for the
/// second, so the B prompt blinks.
/// </summary>
private float BTimer;
/// <summary>
/// 1 for a player-requested recall, which plays the snap sound. 2 when a new fragment replaces the
/// clone.
/// </summary>
private float RecallType;
private int guiDepth;
/// <summary>
/// Kept within 1 to 4 by Currency and CurrencyDown. OnGUI picks the count texture from it, and
/// DeathReset drops it to 1.
/// </summary>
public int ClonesAvailable;

//bombtutorial
[System.Serializable]
public class TriggersTogether 
{
	/// <summary>
	/// OnGUI tests Trigger1 through Trigger7 as one else-if chain, so only the lowest set flag
	/// shows its prompt. Trigger9 is tested separately and can show alongside it.
	/// </summary>
	public bool Trigger1;
	public bool Trigger2;
	public bool Trigger3;
	public bool Trigger4;
	public bool Trigger5;
	public bool Trigger6;
	public bool Trigger7;
	public bool Trigger9;
}
public TriggersTogether triggers = new TriggersTogether();

public bool Clone1Active = true;

/// <summary>
/// Player position captured just before the clone is moved there, in Slide and Swap.
/// </summary>
public Vector3 MyPosition;
public Vector3 ClonePosition;
private Vector3 LaunchAltitude;
private Vector3 Respawn;

public LayerMask WalkMask = new LayerMask();
public LayerMask CheckPointMask = new LayerMask();
public LayerMask CloneMask = new LayerMask();
public LayerMask IgnoreDoor = new LayerMask();
public LayerMask enemyplusglass = new LayerMask();

/// <summary>
/// The one live clone, or null. Update looks it up again by the "Clone1" tag each frame it is
/// missing, so a clone spawned elsewhere is picked up on the next frame.
/// </summary>
public GameObject Clone1ForSwitching;
public GameObject hitEffect;
public GameObject MainCamera;
public GameObject PauseCamera;
public GameObject RightHand;
public GameObject Fragment_Create_Particles;
public GameObject MyTrig;
public GameObject RHand;
public GameObject LHand;
public GameObject Sphere_Effect;
public GameObject LightningOrb;
public GameObject AssBolt;
public GameObject AssBolt_Location;
public GameObject RetractParticles;
public GameObject SpiderB;
/// <summary>
/// Last retract particle instance; it is destroyed five seconds after it spawns.
/// </summary>
private GameObject NewRetractPart;

/// <summary>
/// Found by name each frame while a clone exists. OnGUI moves its viewport into the top-left PiP
/// box.
/// </summary>
public Camera CloneCamera;

/// <summary>
/// Used only by CheckForAssassinRange's ray. Slide's sphere cast takes no mask.
/// </summary>
public LayerMask SlideKillMask = new LayerMask();

private List<GameObject> CaughtInSlide = new List<GameObject>();
/// <summary>
/// Filled in Start with objects tagged PNode01. SortNodesByDistance can order it nearest first.
/// </summary>
public List<GameObject> CheckList = new List<GameObject>();

/// <summary>
/// False while a Slide runs, which blocks a second flux until the first ends.
/// </summary>
public bool CanSlide = true;
/// <summary>
/// Edge latch: a fragment fires on press and is re-armed only after the trigger falls below 0.1 or
/// the mouse button is released.
/// </summary>
public bool CanClone = true;
private bool ShowGUI = true;
public bool PlayerGrounded = true;
public bool Paused = false;
public bool BulletTimed = false;
public bool InAssassinRange = false;
public bool ScreenFlash = false;
/// <summary>
/// Only ever set true, on fragment. From then on the PiP frame is drawn whenever a clone exists.
/// </summary>
public bool PiPBackground = false;

public bool isAssing;

public bool CanFlux = false;

public bool DpadUp;
public bool DpadDown;
public bool DpadLeft;
public bool DpadRight;
/// <summary>
/// Latch so a held up press sets DpadUp once. It clears when the vertical dpad axis reads zero.
/// </summary>
public bool DpadDownV;

/// <summary>
/// True when any joystick name is reported. HuntingGamepads refreshes it every half second.
/// </summary>
public bool Controller;
//bools end

public string[] Joysticks;

private bool ThreatUp;

private bool StartTimer;
private bool NoClonesUI;
private bool SeeClone;
/// <summary>
/// True once the clone console has slid fully in while the GUI is shown.
/// </summary>
private bool ShowPiP;
private bool DisplayB;
/// <summary>
/// Set after the first bullet time, so later ones use BulletTimeSpeed.
/// </summary>
private bool BulletOnce;
/// <summary>
/// The pause camera's active state as left at the end of the previous Update.
/// </summary>
private bool PauseUpLastFrame;

public Clones GarretHatesMyControls;

private MotionBlur ReferenceToMotionBlur;

public Health hpscript;
private Health RefToHealth;

private Animation RightHandAnimationComp;
private ScrollLeft LeftLightHandAniRef;
public Health CloneHealth;
private player_SFX SFXSRef;

public override void Start ()
{
	// Unit's setup runs before this class caches its own references.
	base.Start();

	MyTrig = GameObject.FindGameObjectWithTag("MyTrigger");
	
	if(PauseCamera)
	{
		PauseCamera.SetActive(false);
	}
	
	Screen.showCursor = false;
	
	MainCamera = GameObject.FindGameObjectWithTag ("FPSCamera");
	health = healthMax;
	
  	SFXSRef = GetComponent<player_SFX>();
	
	
	hpscript = GetComponent<Health>();
	
	GarretHatesMyControls = GetComponent<Clones>();
	
	ReferenceToMotionBlur = GetComponentInChildren<MotionBlur>();
	
	// Dereferenced without a check, so a MotionBlur must exist among the children. Slide later
	// toggles the same reference between 0.8 and 0.
	ReferenceToMotionBlur.blurAmount = 0;
	
	StartCoroutine(CheckForAssassinRange());
	
	// Same GetComponent call as hpscript, so both fields hold the same Health.
	RefToHealth = GetComponent<Health>();
	LeftLightHandAniRef = GetComponentInChildren<ScrollLeft>();
	
	//UI
	BombConsolePosition = (Screen.height * 0.9f);
	
	// Looked up once here. BulletTime tests it, so the boss's presence at start decides the first
	// slow-motion scale.
	SpiderB = GameObject.Find("Shield_Spider_Boss");
	
	GameObject[] FoundNodes = GameObject.FindGameObjectsWithTag("PNode01");
	
	foreach(GameObject FoundNode in FoundNodes)
	{
		// The Contains check stops nodes already assigned in the inspector from being listed
		// twice.
		if(!CheckList.Contains(FoundNode.gameObject))
			CheckList.Add(FoundNode.gameObject);
	}
	
	//Checks
	StartCoroutine(GhostClone());
	StartCoroutine(HuntingGamepads());
	StartCoroutine(GroundingCheck());
	//Checks end
	
	Joysticks = Input.GetJoystickNames();
	
}// Start()


/// <summary>
/// Pause detection runs first and Paused is then derived from the main camera, so every later input
/// check in the same frame sees the new pause state.
/// </summary>
public override void Update()
{
	
	
	// The release that closes the pause menu this frame does not open it again.
	if( !PauseUpLastFrame && ((Input.GetButtonUp("Pause")) || (Input.GetKeyUp(KeyCode.Escape)))  )
	{
		Pause();
	}
	PauseUpLastFrame = PauseCamera.activeSelf;
	
	// Paused is never set by Pause itself. Pause turns MainCamera off, and this test turns that
	// into Paused = true on the same frame.
	if(MainCamera.activeInHierarchy)
	{
		Paused = false;
	}
	else if(!MainCamera.activeInHierarchy)
	{
		Paused = true;
	}
	
	// On build index 3 the far clip planes of both cameras are forced to 150 every frame.
	if(Application.loadedLevel == 3)
	{
	
		if(CloneCamera)
		{
			CloneCamera.camera.farClipPlane = 150f;
		}

		MainCamera.camera.farClipPlane = 150f;		
	}

	
	// Cursor lock is reapplied on every unpaused frame, so it returns by itself once the main
	// camera is back.
	if(!Paused)
	{
		Screen.lockCursor = true;
		Screen.showCursor = false;
	}
	
   if(((Input.GetKeyDown(KeyCode.Mouse1))  || Input.GetAxis("Assimilate") > 0.2f) )
   {
		if(!Paused)
		{
			// Assassinate starts the Assimilation clip, so further presses are ignored until that
			// clip ends and one press gives one burst.
			if(transform.FindChild("FPSCamera/player_Right_Hand").animation.IsPlaying("Assimilation") == false)
			{   
				Assassinate();
				
	        	SFXSRef.AssSound();
				
				// With the call above, one press runs five casts at 0, 0.05, 0.1, 0.15 and 0.2
				// seconds. An enemy that enters the cast within that window is still hit, and each
				// call also spawns a bolt.
				Invoke("Assassinate", .05f);
				Invoke("Assassinate", .1f);
				Invoke("Assassinate", .15f);
				Invoke("Assassinate", .2f);					
			}
		}
      
   }
	
	// Hand animations start at once. The clone itself is destroyed half a second later through
	// BOBSANDSTUFF.
	if(Input.GetButtonDown("Recall") && Clone1ForSwitching && !Paused)
	{
		RecallType = 1;
		RHand.animation.Play("RHand_Recall");
		LHand.animation.Play("LHand_Recall");
		Health hp = Clone1ForSwitching.GetComponent<Health>();
		
		BOBSANDSTUFF();
	}
	
	if(Input.GetButtonDown("Flux") && Clone1ForSwitching && CanSlide && !Paused)
	{
		StartCoroutine(Slide());
	}

	if(!Clone1ForSwitching)
	{
		Clone1ForSwitching = GameObject.FindGameObjectWithTag("Clone1");
	}
	
	if(Clone1ForSwitching)
	{
		CloneCamera = GameObject.Find("NewCloneCam").camera;
	}
	
	// Trigger past 0.1 or mouse button down, gated by the CanClone latch so holding fires only
	// once.
	if((Input.GetAxisRaw("Fragment") >= .1f || Input.GetButtonDown("MouseFragment")) && !Paused && CanClone)
	{
			CanClone = false;
				
			// Only one clone exists at a time: an existing clone is recalled at once (RecallType
			// 2, so no snap sound) before the new one is made, and a recall still pending is
			// cancelled so it cannot take the new one.
			CancelInvoke("RecallClone");
			if(Clone1ForSwitching)
			{
				RecallType = 2;
				RecallClone();
				// Cleared at once because Destroy takes effect at the end of the frame. The next
				// frame's tag lookup then finds the newly made clone instead.
				Clone1ForSwitching = null;
			}
			
			PiPBackground = true;
			RHand.animation.Play("RHand_Fragment");
			LHand.animation.Play("LHand_Fragment");
			
			transform.FindChild("FPSCamera/player_Right_Hand").animation.CrossFadeQueued("Idle", .125f);
			transform.FindChild("FPSCamera/player_Left_Hand").animation.CrossFadeQueued("Idle", .125f);
			
			Sphere_Effect.animation.Play("Sphere_Fragment");
			GameObject newLightningOrb = Instantiate(LightningOrb, Sphere_Effect.transform.position , Quaternion.identity) as GameObject;
			
			// The Clones component spawns the new clone.
			GarretHatesMyControls.ShadowMakeWithCam();
		
	}
	else if(Input.GetAxis("Fragment") < .1f || Input.GetButtonUp("MouseFragment"))
	{
		if(!Paused && CanClone == false)
		{
			CanClone = true;
		}
	}
	
	// Each keyboard arrow pairs with the pad direction that turns the clone the same way;
	// the PiP overlay reads these flags directly.
	if(Input.GetAxisRaw("Horizontal_xboxdpad") == 1 || Input.GetKey(KeyCode.RightArrow))
	{
		DpadRight = true;
		DpadLeft = false;
	}
	else if (Input.GetAxisRaw("Horizontal_xboxdpad") == -1 || Input.GetKey(KeyCode.LeftArrow))
	{
		DpadLeft = true;
		DpadRight = false;
	}
	else
	{
		DpadLeft = false;
		DpadRight = false;
	}
	
	// DpadUp is cleared only by a down press. The else branch clears DpadDown alone, so the up
	// arrow stays lit in the PiP after release.
	if((Input.GetAxisRaw("Vertical_xboxdpad") == 1 || Input.GetKey(KeyCode.UpArrow)) && DpadDownV == false)
	{
		DpadDown = false;
		DpadUp = true;	
		DpadDownV = true;
	}
	else if(Input.GetAxisRaw("Vertical_xboxdpad") == -1 || Input.GetKey(KeyCode.DownArrow))
	{
		DpadDown = true;
		DpadUp = false;
	}

	else
	{
		DpadDown = false;
	}
	
	// With the keyboard the dpad axis stays 0, so the latch clears every frame.
	if(Input.GetAxisRaw("Vertical_xboxdpad") == 0)
	{
		DpadDownV = false;
	}
	
	if(Clone1ForSwitching)
	{
		// At 500 px/s the console travels from -250 to 0 in half a second, and then the PiP view
		// turns on.
		CloneConsolePosition += Time.deltaTime * 500f;
		
		if(CloneConsolePosition >= 0)
		{
			CloneConsolePosition = 0;
			if(ShowGUI)
			{
				ShowPiP = true;
			}
		}
		
		if(Application.loadedLevel != 3)
		{
			// Example on a 1080-pixel screen: the console rises from 972 to 702, 270 px, in about
			// 0.54 s.
			BombConsolePosition -= Time.deltaTime * 500f;
			if(BombConsolePosition <= Screen.height * 0.65f)
			{
				BombConsolePosition = Screen.height * 0.65f;
			}
		}
		

	}
	
	//If clones are dead, remove the console, otherwise, oh well.
	if(!Clone1ForSwitching)
	{
		CloneConsolePosition = -250;
		if(Application.loadedLevel != 3)
		{
		BombConsolePosition = (Screen.height * 0.9f);
		}
		else if(Application.loadedLevel == 3)
		{
		// On level index 3 the console sits at 0.65 whether or not a clone exists.
		BombConsolePosition = (Screen.height * 0.65f);
		}
		ShowPiP = false;
	}
	
	if(!ShowGUI)
	{
		ShowPiP = false;
	}
	
	if(ClonesAvailable == 4)
	{
		// BTimer below 1 hides the prompt, 1 to 2 shows it, and at 2 it wraps to 0.
		BTimer += Time.deltaTime;
		
		if(BTimer < 1)
		{
			DisplayB = false;
		}
		else if(BTimer < 2)
		{
			DisplayB = true;
		}
		else if(BTimer >= 2)
		{
			BTimer = 0;
		}
	}
	else if(ClonesAvailable <= 3)
	{
		BTimer = 0;
		DisplayB = false;
	}

	
	base.Update();
}

#region CoroutineGrounding
/// <summary>
/// Ten times a second it sphere-casts 1.5 units downward from the collider centre and stomps an
/// object named Scientist_v3 if it hits one. A separate ray sets PlayerGrounded, so that flag can
/// be up to 0.1 s stale.
/// </summary>
private IEnumerator GroundingCheck()
{
	while(true)
	{
		RaycastHit CheckForEnemy;
			
		if(Physics.SphereCast (collider.bounds.center , 0.25f, transform.up * -1 ,out CheckForEnemy, 1.5f) )
		{
			if(CheckForEnemy.collider.name == "Scientist_v3")
			{
				Health Shealth = CheckForEnemy.collider.gameObject.GetComponent<Health>();
				Shealth.Stomped();
			}
		}
		
		
		Debug.DrawRay(collider.bounds.center, transform.up * -1 * 1.5f, Color.magenta, .1f);
		
		// No layer mask, so any collider within 1.5 units below counts as ground.
		if(Physics.Raycast(collider.bounds.center, transform.up * -1 
			 ,1.5f) == true)
		{
			PlayerGrounded = true;
		}
		else
		{
			PlayerGrounded = false;
		}
		
		yield return new WaitForSeconds(.1f);
	}
}
#region Recall Clone
public void BOBSANDSTUFF()
{
	// Delays the recall by half a second. Update cancels this pending call when a new fragment is
	// made.
	Invoke("RecallClone", .5f);	
}

/// <summary>
/// Particles spawn only when both the prefab and the clone exist, 1.75 above the clone's pivot. The
/// field is not nulled here; after the end-of-frame destroy, Unity's null test on it reads false.
/// </summary>
public void RecallClone()
{
	
	if(RetractParticles)
	if(Clone1ForSwitching)
	{
	NewRetractPart =  Instantiate(RetractParticles, Clone1ForSwitching.transform.position + new Vector3(0,1.75f,0), Quaternion.identity) as GameObject;
	}
	Destroy(Clone1ForSwitching);
		
		if(RecallType == 1)
		{
			AudioController.Play("Finger_Snap");
		}
		if(NewRetractPart)
		{
			Destroy(NewRetractPart, 5);
		}
	
}//Recall the clone to respawn immediately

#endregion
#region Clone Is Visible Check

/// <summary>
/// Ten times a second it casts from the camera toward the clone's bounds centre, 10 units past it,
/// against CloneMask. SeeClone keeps its last value while no clone exists.
/// </summary>
private IEnumerator GhostClone()
{
	while(true)
	{
		if(Clone1ForSwitching)
		{
			if(Physics.Raycast(MainCamera.transform.position , Clone1ForSwitching.collider.bounds.center - MainCamera.transform.position  , Vector3.Distance(MainCamera.transform.position, Clone1ForSwitching.collider.bounds.center) + 10f, CloneMask))
			{
				SeeClone = true;
				
			}
			else 
			{
				SeeClone = false;
			}
			
		}
		yield return new WaitForSeconds(.1f);
	}
}
#endregion
#endregion
#region Pathfinding for re-maps
/// <summary>
/// Comparison for List.Sort that orders nodes nearest the player first.
/// </summary>
int SortNodesByDistance(GameObject a, GameObject b)
{
	// Make sure that both exist.
	if(!a || !b) 
		return 0;
	
	// A is farther from the player than B.
	if(Vector3.Distance(transform.position, a.transform.position) > Vector3.Distance(transform.position, b.transform.position))
	{	
		return 1;
	}

	// Otherwise A is at least as close to the player as B.
	return -1;
}
#endregion

#region Q/E for Cloens and other things

	/// <summary>
	/// Clears threat, drops a higher clone count to 1, and makes every Scientist, Turret and the
	/// spider boss drop its target. Turrets are also deactivated, and a living clone takes 100
	/// damage.
	/// </summary>
	public void DeathReset()
	{
		Threat = 0;
		if(ClonesAvailable > 1)
		{
			ClonesAvailable = 1;
		}
		
		GameObject[] GutsRaven = GameObject.FindGameObjectsWithTag("Scientist");
		
		foreach(GameObject RavenSkele in GutsRaven)
		{
			UnitAI Skully = RavenSkele.GetComponent<UnitAI>();
			Skully.target = null;
		}
		
		GameObject[] Turrets = GameObject.FindGameObjectsWithTag("Turret");
		
		foreach(GameObject hookTur in Turrets)
		{
			TurretAI JusDes = hookTur.GetComponent<TurretAI>();
			JusDes.target = null;
			JusDes.Deactivate();
		}
		
		GameObject FindSpiders = GameObject.Find("Shield_Spider_Boss");
		if(FindSpiders)
		{
			SpiderAI LevelFour = FindSpiders.GetComponent<SpiderAI>();
			if(LevelFour)
				LevelFour.Target = null;
		}
		
		if(Clone1ForSwitching)
		{
			CloneHealth = Clone1ForSwitching.GetComponent<Health>();
			
			CloneHealth.Damage(100,0);
		}
	}
	
	public void SightPingUp()
	{
		SPing++;
		
	}
	
	public void SightPingDown()
	{
		SPing--;
	}
	
	public void UpThreat()
	{
		Threat++;
	}
	
	
	//ASSASSINATE PLZ
	//KABOOM
	
	//RAYCAST DONT FAIL ME NOW
	
	public void Assassinate()
	{
		// Sphere-casts 0.55 radius, 4 units along the camera's forward from 0.6 above the collider
		// centre against enemyplusglass, and acts only on the first collider hit. Spider parts
		// route damage through the boss's SpiderAI. Other Health objects are assassinated with
		// AssassForce, and scientists add a clone charge, which Currency caps at 4.
		Debug.DrawRay(transform.position + new Vector3(0,.7f,0), MainCamera.transform.forward * 4, Color.red, 3.5f);
		
		RaycastHit hit;
		
		GameObject CreateAssBolt = Instantiate(AssBolt, AssBolt_Location.transform.position, Quaternion.identity) as GameObject;
		
		if(Physics.SphereCast( collider.bounds.center + new Vector3(0,.6f,0), .55f , MainCamera.transform.forward, out hit, 4f, enemyplusglass))
		{
			
				
				if(hit.collider.tag == "Spider")
				{
					GameObject LevelFour = GameObject.Find("Shield_Spider_Boss");
					
					if(LevelFour)
					{
						SpiderAI FightSpider = LevelFour.GetComponent<SpiderAI>();
						FightSpider.TakeDamage(hit.collider.gameObject);	
					}
					
				}
				else if(hit.transform.GetComponent<Health>())
					{
						Health EnemyHealthScript = hit.transform.GetComponent<Health>();
						
					if(EnemyHealthScript)
					{
						EnemyHealthScript.Assassinated(AssassForce); //Kill!
						
						if(EnemyHealthScript.isScientist)
						{
							Currency();//Gain Stuff.
						}
					}
				}
			
		}
		// Played whether or not the cast hit, so a miss still animates and re-blocks input in
		// Update.
		transform.FindChild("FPSCamera/player_Right_Hand").animation.Play("Assimilation");
		transform.FindChild("FPSCamera/Cuff_GO/player_Cuff").animation.Play("Cuff_Assimilate");
		transform.FindChild("FPSCamera/player_Right_Hand").animation.CrossFadeQueued("Idle", .125f);
	}
	
	/// <summary>
	/// Runs every frame. The 3.5-unit ray is shorter than Assassinate's 4-unit cast, so a target
	/// can be struck without the prompt showing. A hit on anything that is neither spider nor
	/// scientist leaves InAssassinRange at its previous value.
	/// </summary>
	private IEnumerator CheckForAssassinRange()
	{
		while(true)
		{
			
			Ray laserRay = new Ray(transform.position + new Vector3(0,.7f,0), MainCamera.transform.forward);
			RaycastHit  hit ;
			    
			if (Physics.Raycast(laserRay, out hit , 3.5f, SlideKillMask))
			{
					if(hit.collider.tag == "Spider")
					{
						InAssassinRange = true;
					}	
					else 
					{
						Health EnemyHealthScript = hit.transform.GetComponent<Health>();
						
						if(EnemyHealthScript && EnemyHealthScript.isScientist == true)
						{
							InAssassinRange = true;
						}
					}

			}
			else
			{
				InAssassinRange = false;
			}
			
			
			yield return null;
			
		}
	}

#endregion

#region Controllers

/// <summary>
/// Refreshes the joystick list every half second, so plugging in or removing a pad changes the
/// prompt textures within that delay.
/// </summary>
private IEnumerator HuntingGamepads()
{
	while(true)
	{
		Joysticks = Input.GetJoystickNames();
		Controller = Joysticks.Length > 0 ? true : false;
		yield return new WaitForSeconds(.5f);
	}
}
#endregion
#region Pause Settings
	public void Pause()
	{
		AudioController.Play ("Pause");
		
		// Time stops here. Update sets Paused through MainCamera being turned off, not through
		// this method.
		Time.timeScale = 0.0f;
		MainCamera.SetActive(false);
		PauseCamera.SetActive(true);
	}

	public void EndGame()
	{
		
		// Turning off the main camera makes Update treat the game as paused from then on.
		MainCamera.SetActive(false);
	}

#endregion

#region Bullet Times

/// <summary>
/// Example: in a scene without the boss, the first call sets scale 0.2 and later calls 0.22. With
/// the boss, every call uses 0.22.
/// </summary>
public void BulletTime()
{
	BulletTimed = true;
			
		if(!BulletOnce && !SpiderB)
		{
		Time.timeScale = FirstBT;
		}
		else
		{
		Time.timeScale = BulletTimeSpeed;
		}
		
		BulletOnce = true;
}


public void UnBulletTime()
{
		BulletTimed = false;
		// Always restores full speed, whatever scale was set before.
		Time.timeScale = 1;
}
#endregion
#region Clone Catapulting
/// <summary>
/// Only lifts the player when within 2.5 of the clone. Each frame closes a deltaTime * smooth
/// fraction of the gap. At 60 fps with smooth 5 that is about 8%, so a 10-unit rise gets within 3
/// units in about 14 frames.
/// </summary>
private IEnumerator Clonesapault()
{
		
		if(!Clone1ForSwitching)
		{
			Clone1ForSwitching = GameObject.FindGameObjectWithTag("Clone1");
		}
		
		if(Vector3.Distance(transform.position, Clone1ForSwitching.transform.position) < 2.5f)
		{
			
			LaunchAltitude = transform.position + new Vector3(0,LaunchHeight,0);
			
			while(Vector3.Distance(transform.position , LaunchAltitude) > 3f)
			{
				transform.position = Vector3.Lerp(transform.position, LaunchAltitude, Time.deltaTime * smooth);
				yield return null;
			}
			
		}
		else
		{
			Debug.Log("Assist Clone Not in Range");
		}
		

}
#endregion
#region Flux
private IEnumerator Slide()
{
	CanSlide = false;
	
	transform.FindChild("FPSCamera/player_Left_Hand").animation.Play("FLUX");
	AudioController.Play("Flux");
	//attempt to fix teleporting issues with:
	
	
	GameObject[] ScientistsArray = GameObject.FindGameObjectsWithTag ("Scientist");
	
	foreach (GameObject Sci in ScientistsArray)
    {
		UnitAI SciSRef = Sci.GetComponent<UnitAI>();
		// Scientists chasing the player switch to the clone, and all others lose their target.
		if(Clone1ForSwitching && SciSRef.target == SciSRef.Player)
		{
			SciSRef.target = Clone1ForSwitching;
		}
		else if(Clone1ForSwitching)
		{
			SciSRef.target = null;
		}
		
	}//attempt to fix teleporting issues with:
	
    smooth = 8;
	
	ReferenceToMotionBlur.blurAmount = 0.8f;
	
	Unit CanDisableNav = Clone1ForSwitching.transform.GetComponent<Unit>();
	
	
	ClonePosition = Clone1ForSwitching.transform.position + new Vector3(0, 0 ,0);
	
	Vector3 KillAngle = ClonePosition - this.transform.position;
	float LengthOfSlide = Vector3.Distance (transform.position, ClonePosition);
	
	RaycastHit[] hits;
    // No layer mask, so every object with Health on the 0.5-radius path to the clone gets
    // SlideKilled.
    hits = Physics.SphereCastAll (transform.position, 0.5f, KillAngle, LengthOfSlide);
		
		foreach(RaycastHit Caught in hits)
		{
		Health EnemyHealthScript = Caught.transform.GetComponent<Health>();
		
			if(EnemyHealthScript)
			{
				EnemyHealthScript.SlideKilled();//Kill!
			}

		}
	
	
	
	
	//Set bullet time, then navigate mesh
	
	BulletTime();

	
	MyPosition = this.transform.position;
	// The clone is placed on the player's starting spot between the navmesh off and on calls.
	CanDisableNav.DeactivateNavMesh();
	Clone1ForSwitching.transform.position = MyPosition;

	CanDisableNav.ActivateNavMesh();
	
	if(ClonePosition.y > (transform.position.y + .5f))
	{
	heightmod = .5f;
	}
	else
	{
	heightmod = .01f	;
	}
	
	// Ends within 0.4 of the clone spot or when the player dies. FluxTimer bounds the slide when
	// the 0.5 proximity test never passes, for instance with the 0.5 heightmod lifting the target.
	// At full speed it passes 5.1 after about 39 frames; at scale 0.2, after about 190.
	while(Vector3.Distance (transform.position, ClonePosition) > .4f && !hpscript.Dead)
	{
		transform.position = Vector3.Lerp(transform.position, ClonePosition + new Vector3(0, heightmod, 0) , Time.deltaTime * smooth);
		FluxTimer += Time.deltaTime * smooth;
		
		if(Vector3.Distance (transform.position, ClonePosition) < .5f || FluxTimer > 5.1f)
		{
			transform.position = ClonePosition;
		}
		
		yield return null;
	}
		FluxTimer = 0;
	
	UnBulletTime();
	
	ReferenceToMotionBlur.blurAmount = 0;
	
	// Re-armed only after time and blur are restored, so a new flux cannot start mid-slide.
	CanSlide = true;
}
#endregion

#region Clone System

	public void Currency()
	{
		// Example: at 4 a call keeps 4, and from 2 it gives 3.
		ClonesAvailable++;
		if(ClonesAvailable > 4)
		{
			ClonesAvailable = 4;
		}
	}
	
	public void CurrencyDown()
	{
		ClonesAvailable--;
		// Never drops below 1, so a call at 1 leaves 1.
		if(ClonesAvailable < 1)
		{
			ClonesAvailable = 1;
		}
	}

	public void AddFlash()
	{
		// Sets the flash flag and counts the calls in flashCount.
		ScreenFlash = true;
		flashCount++;
	}
	
#endregion

#region Other
void Swap()
{
	if(Clone1ForSwitching == false)
	{
		Clone1ForSwitching = GameObject.FindGameObjectWithTag("Clone1");
	}
	
	// The clone's height is zeroed, so the player lands at y = 0 whatever height the clone stood
	// at.
	ClonePosition = Clone1ForSwitching.transform.position;
	ClonePosition.y = 0;
	MyPosition = transform.position;
	
	transform.position = ClonePosition;
	Clone1ForSwitching.transform.position = MyPosition;
}
#endregion

#region Cool GUI Stuffs
	void OnGUI() 
	{
	
	// Nothing is drawn while paused or with the GUI hidden. Later DrawTexture calls paint over
	// earlier ones.
	if(ShowGUI && !Paused)
	{
		
		 Rect crosshairInPos = new Rect(Screen.width * 0.5f - crosshairIn.width* 0.25f, Screen.height * 0.5f - crosshairIn.height* 0.25f, crosshairIn.width* 0.65f, crosshairIn.height* 0.65f);
		 
		Rect crosshairOutPos = new Rect(Screen.width * 0.5f - crosshairOut.width* 0.25f, Screen.height * 0.5f - crosshairOut.height* 0.25f, crosshairOut.width* 0.65f, crosshairOut.height* 0.65f);

        // The console and its overlays share one rect, so the count and B-button textures line up
        // exactly over it.
        Rect BombConsolePos = new Rect(Screen.width * 0.625f, BombConsolePosition, Screen.width * 0.35f, Screen.height * 0.35f);
        Rect OneCloneSelectPos = new Rect(Screen.width * 0.625f, BombConsolePosition, Screen.width * 0.35f, Screen.height * 0.35f);
        Rect TwoCloneSelectPos = new Rect(Screen.width * 0.625f, BombConsolePosition, Screen.width * 0.35f, Screen.height * 0.35f);
        Rect ThreeCloneSelectPos = new Rect(Screen.width * 0.625f, BombConsolePosition, Screen.width * 0.35f, Screen.height * 0.35f);
        Rect FourCloneSelectPos = new Rect(Screen.width * 0.625f, BombConsolePosition, Screen.width * 0.35f, Screen.height * 0.35f);
        Rect BombsDisplayBButton = new Rect(Screen.width * 0.625f, BombConsolePosition, Screen.width * 0.35f, Screen.height * 0.35f);
		
		Rect AssimilationPopupPos = new Rect( Screen.width * 0.75f, Screen.height * 0.5f - AssimilationPopup.height * 0.25f, Screen.width * 0.09f, Screen.height * 0.125f);
		
		// Every PiP rect starts at CloneConsolePosition, so the whole panel slides in together.
		Rect PiPDPad = new Rect(CloneConsolePosition, 0, Screen.width * 0.459f, Screen.height * 0.941f);
		Rect PiPDPadDown = new Rect(CloneConsolePosition, 0, Screen.width * 0.459f, Screen.height * 0.941f);
		Rect PiPDPadRight = new Rect(CloneConsolePosition, 0, Screen.width * 0.459f, Screen.height * 0.941f);		
		Rect PiPDPadLeft = new Rect(CloneConsolePosition, 0, Screen.width * 0.459f, Screen.height * 0.941f);
		
		
		Rect ControlsPos = new Rect(CloneConsolePosition, Screen.height * 0.27f, Screen.width * 0.309f, Screen.height * 0.661f);
		Rect BlackPos = new Rect(CloneConsolePosition, 0, Screen.width * 0.459f, Screen.height * 0.941f);
		
		
		//ONLY RETRIEVE AND DISPLAY THIS IF I HAVE A CLONE UP AND READY TO ROLL.
		if(PiPBackground && Clone1ForSwitching)
		{
			// A black panel covers the PiP until the console has fully slid in.
			if(!ShowPiP)
			{
				GUI.DrawTexture(BlackPos, PiPBlack);
			}
			
			if(Controller)
			{
				GUI.DrawTexture(ControlsPos, CloneControls);
			}
			else if (!Controller)
			{
				GUI.DrawTexture(ControlsPos, CloneControls_alt);
			}
			GUI.DrawTexture(PiPDPad, PiPBackgroundTexture);
			// One arrow at a time, with priority up, down, right, left.
			if(DpadUp)
			{
				GUI.DrawTexture(PiPDPadDown, PiPDpadUp);
			}
			else if(DpadDown)
			{
				GUI.DrawTexture(PiPDPadDown, PiPDpadDown);
			}
			else if(DpadRight)
			{
				GUI.DrawTexture(PiPDPadRight, PiPDpadRight);
			}
			else if(DpadLeft)
			{
				GUI.DrawTexture(PiPDPadLeft, PiPDpadLeft);
			}				
		}
		
		if(ShowPiP && Clone1ForSwitching)
		{
			// Viewport rects are normalized with the origin at the bottom left, so y 0.685 and
			// height 0.293 put the clone view in the top-left box.
			CloneCamera.rect = new Rect(0.0435f, 0.685f, 0.2818f, 0.293f);
		}
		
		
		if(Controller && InAssassinRange)
		{
			GUI.DrawTexture(AssimilationPopupPos, AssimilationPopup);
			
		}
		else if(!Controller && InAssassinRange)
		{
			GUI.DrawTexture(AssimilationPopupPos, AssimilationPopup_alt);
		}
		
		if(NoClonesUI)
		{
			Rect NoClonesPos = new Rect(Screen.width * 0.5f - NoClones.width* 0.25f, Screen.height * 0.5f - NoClones.height* 0.25f, NoClones.width * 0.5f, NoClones.height  * 0.5f);
			
			GUI.DrawTexture(NoClonesPos, NoClones);	
		}		
		
		// The crosshair swaps to the outer texture while a target is in assimilation range.
		if(!InAssassinRange)
		{
			GUI.DrawTexture(crosshairInPos, crosshairIn);
		}
		else if(InAssassinRange)
		{
			GUI.DrawTexture(crosshairOutPos, crosshairOut);
		}
		
		GUI.DrawTexture(BombConsolePos, BombConsole);
		
		if(ClonesAvailable == 1)
		{
			GUI.DrawTexture(OneCloneSelectPos, OneClone);
		}
		else if(ClonesAvailable == 2)
		{
			GUI.DrawTexture(TwoCloneSelectPos, TwoClones);
		}
		else if(ClonesAvailable == 3)
		{
			GUI.DrawTexture(ThreeCloneSelectPos, ThreeClones);
		}
		else if(ClonesAvailable == 4)
		{
			GUI.DrawTexture(FourCloneSelectPos, FourClones);
		}
			
		if(Controller && DisplayB)
		{
			GUI.DrawTexture(BombsDisplayBButton, BombBButton);
		}
		else if(!Controller && DisplayB)
		{
			GUI.DrawTexture(BombsDisplayBButton, BombBButton_alt);
			
		}
		
		
		//triggered Tutorial TEMP MACHINE, SORRY
		
		if(triggers.Trigger1)
		{
				Rect RTTutorial = new Rect(Screen.width * 0.125f, Screen.height * 0.05f, Screen.width * 0.75f, Screen.height * 0.25f);
			if(Controller)
			{
				GUI.DrawTexture(RTTutorial, RTrigger);
			}
			else if(!Controller)
			{
				GUI.DrawTexture(RTTutorial, RTrigger_alt);
				
			}
		}
		else if(triggers.Trigger2)
		{
				Rect LTTutorial = new Rect(Screen.width * 0.125f, Screen.height * 0.05f, Screen.width * 0.75f, Screen.height * 0.25f);
			if(Controller)
			{
				GUI.DrawTexture(LTTutorial, LTrigger);
			}
			else if(!Controller)
			{
				GUI.DrawTexture(LTTutorial, LTrigger_alt);
				
			}
		}
		else if(triggers.Trigger3)
		{
				Rect DpadTutorial = new Rect(Screen.width * 0.125f, Screen.height * 0.05f, Screen.width * 0.75f, Screen.height * 0.25f);
			if(Controller)
			{
				GUI.DrawTexture(DpadTutorial, Dpad);
			}
			else if(!Controller)
			{
				GUI.DrawTexture(DpadTutorial, Dpad_alt);
				
			}
		}
		
		else if(triggers.Trigger4)
		{
				Rect XTutorial = new Rect(Screen.width * 0.125f, Screen.height * 0.05f, Screen.width * 0.75f, Screen.height * 0.25f);
			if(Controller)
			{
				GUI.DrawTexture(XTutorial, Xbutton);
			}
			else if(!Controller)
			{
				GUI.DrawTexture(XTutorial, Xbutton_alt);
				
			}
		}
		
		else if(triggers.Trigger5)
		{
				Rect YTutorial = new Rect(Screen.width * 0.125f, Screen.height * 0.05f, Screen.width * 0.75f, Screen.height * 0.25f);
			if(Controller)
			{
				GUI.DrawTexture(YTutorial, Ybutton);
			}
			else if(!Controller)
			{
				GUI.DrawTexture(YTutorial, Ybutton_alt);
				
			}
		}
		
		else if(triggers.Trigger6)
		{
				// This prompt has one texture for both controller and keyboard.
				Rect Bomb1Tutorial = new Rect(Screen.width * 0.125f, Screen.height * 0.05f, Screen.width * 0.75f, Screen.height * 0.25f);
			
				GUI.DrawTexture(Bomb1Tutorial, BombTutorial_1);
				
			
			
		}
		
		else if(triggers.Trigger7)
		{
				Rect Bomb2Tutorial = new Rect(Screen.width * 0.125f, Screen.height * 0.05f, Screen.width * 0.75f, Screen.height * 0.25f);
			if(Controller)
			{
				GUI.DrawTexture(Bomb2Tutorial, BombTutorial_2);
			}
			else if(!Controller)
			{
				GUI.DrawTexture(Bomb2Tutorial, BombTutorial_2_alt);
				
			}
		}
	
		if(triggers.Trigger9)
		{
				// The local Rect hides the field of the same name, so the texture is reached
				// through this.Interact.
				Rect Interact = new Rect(Screen.width * 0.55f, Screen.height * 0.5f - this.Interact.height * 0.25f, Screen.width * 0.09f, Screen.height * 0.125f);
			if(Controller)
			{
				GUI.DrawTexture(Interact, this.Interact);
			}
			else if(!Controller)
			{
				GUI.DrawTexture(Interact, Interact_alt);
				
			}
		}
	}//Draws all the other stuff needed
}//ESTUPID GUI !

#endregion
}
