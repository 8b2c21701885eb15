/*
 * Drives a two-screen main menu, a front list of four entries and an options list of three, from
 * mouse, keyboard and gamepad input inside one Update. A coroutine polls joystick names every half
 * second and turns the ControllerConnected object on or off. That object's active state then
 * decides cursor locking and whether mouse hover raycasts run. LateUpdate spawns OptionsMaker
 * whenever Update's name lookup found no "OptionsManager(Clone)", and all menu logic waits until
 * that object is found; its OptionsManager receives the invert and sensitivity choices. AtFront
 * and AtOptions pick the screen, menuLocation holds the highlighted index on it, and
 * SetmenuLoaction resets that index to 0 on the first frame after a switch.
 */
using UnityEngine;
using System.Collections;

public class MenuSelection : MonoBehaviour {
	
	/// <summary>
	/// Scene objects wired in the inspector. The four front buttons and three options buttons carry
	/// the colliders that raycasts compare against, and each *Hover object's renderer is the
	/// highlight for its entry. Checked/Unchecked and Low/Medium/High are indicator graphics, and
	/// ControllerConnected doubles as the gamepad-present flag.
	/// </summary>
	public GameObject StartButton,
	OptionsButton,
	CreditsButton,
	ExitButton,
	InvertButton,
	SensitivityButton,
	ReturnButton,
	Checked,
	Unchecked,
	Low,
	Medium,
	High,
	InvertButtonHover,
	SensitivityButtonHover,
	ReturnButtonHover,
	StartButtonHover,
	OptionsButtonHover,
	CreditsButtonHover,
	ExitButtonHover,
	Options,
	OptionsMaker,
	ControllerConnected;
	
	/// <summary>
	/// MenuCam renders and raycasts the front screen and OptionsCam the options screen; each
	/// screen's block enables its own camera and disables the other every frame.
	/// </summary>
	public Camera 
	MenuCam,
	OptionsCam;
	
	/// <summary>
	/// These values are pushed into OptionsManager.SensitivityAmt for Sensitivity 0, 1 and 2; Start
	/// overwrites whatever the inspector holds with 0.35, 0.65 and 1.0.
	/// </summary>
	public float 
	LowSens = 0.35f,
	MedSens = 0.5f,
	HighSens = 1.0f;

	private float counter;

	/// <summary>
	/// Highlighted entry on the current screen: 0 to 3 on the front (Start, Options, Credits, Exit)
	/// and 0 to 2 on options (Invert, Sensitivity, Return); keyboard and pad navigation wraps at
	/// both ends.
	/// </summary>
	public int menuLocation;
	
	/// <summary>
	/// Sensitivity step index: 0 low, 1 medium, 2 high. It is a float compared with ==, but it is
	/// only ever set to whole numbers, so the comparisons hold.
	/// </summary>
	public float Sensitivity;

	/// <summary>
	/// CanToggle and CanToggle2 arm stick up and down, and CanToggle4 and CanToggle3 arm d-pad up
	/// and down; each is cleared when its direction fires and set again once the axis falls back,
	/// so a held direction moves the selection once. Once gates the one-time OptionsManager setup,
	/// and Hovered/Hovered_Options limit the hover sound to one play per button entered.
	/// </summary>
	public bool 
	CanToggle = true,
	CanToggle2 = true,
	CanToggle3 = true,
	CanToggle4 = true,
	AtOptions,
	AtFront = true,
	SetmenuLoaction = true,
	Once = true,
	Hovered = true,
	Hovered_Options = true;

	/// <summary>
	/// Refreshed by the polling coroutine; only its length is read.
	/// </summary>
	public string[] Joysticks;
	
	/// <summary>
	/// OptionsManager on the found Options object, assigned only in the Once block, so every later
	/// use depends on that block having run.
	/// </summary>
	OptionsManager Ref2Options;
	
	/// <summary>
	/// Puts both cameras and every highlight into the front-screen state with no entry lit, shows
	/// the unchecked invert box, hides the High and Medium markers, and starts gamepad polling.
	/// </summary>
	void Start(){
		LowSens = 0.35f;
		MedSens = 0.65f;
		HighSens = 1.0f;
		
		MenuCam.enabled = true;
		OptionsCam.enabled = false;
		
		StartButtonHover.renderer.enabled = false;
		OptionsButtonHover.renderer.enabled = false;
		CreditsButtonHover.renderer.enabled = false;
		ExitButtonHover.renderer.enabled = false;
		InvertButtonHover.renderer.enabled = false;
		SensitivityButtonHover.renderer.enabled = false;
		ReturnButtonHover.renderer.enabled = false;
		
		Checked.renderer.enabled = false;
		Unchecked.renderer.enabled = true;
		High.renderer.enabled = false;
		Medium.renderer.enabled = false;
		
		ControllerConnected.SetActive(false);
		
		StartCoroutine(HuntingGamepads());
		
		Joysticks = Input.GetJoystickNames();
	}
	
	
	/// <summary>
	/// Runs for the object's lifetime, every 0.5 s setting ControllerConnected active when at least
	/// one joystick name is reported and inactive otherwise, so a pad plugged in or removed is
	/// picked up within half a second.
	/// </summary>
	IEnumerator HuntingGamepads()
	{
		while (true)
		{
			Joysticks = Input.GetJoystickNames();
			if(Joysticks.Length > 0)
			{
				ControllerConnected.SetActive( true );
			} else {
				ControllerConnected.SetActive( false );
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	/// <summary>
	/// Update runs before LateUpdate each frame, so Options here is this frame's lookup result.
	/// When that found nothing, a new OptionsMaker copy is spawned, which Update's lookup finds
	/// next frame if the copy is named "OptionsManager(Clone)".
	/// </summary>
	void LateUpdate(){
		if (!Options) 
		{
			Instantiate(OptionsMaker);
		}
	}

	/// <summary>
    /// ONLY FOR MENUS! SHOULD LOCK CURSOR TO CENTER IF CONTROLLER IS CONNECTED, AND UNLOCK IT AFTER CONTROLLER DISCONNECTS FOR MOUSE ONLY PLAY.
    /// </summary>
	void Update() {
			
			// Looked up by name every frame; while it is missing, everything below except the
			// cursor setting is skipped.
			Options = GameObject.Find("OptionsManager(Clone)");
			
 		// On the first frame the object is found, this caches its OptionsManager and starts it at
 		// medium sensitivity with invert off, matching the Unchecked graphic Start shows.
 		if (Options && Once)
 		{
			Ref2Options = Options.GetComponent<OptionsManager>();
			Ref2Options.SensitivityAmt = MedSens;
			Sensitivity = 1;
			Ref2Options.InvertAxis = false;
			Once = false;
		}

		// A connected pad locks and hides the cursor; the same flag skips the mouse hover raycasts
		// below, though clicks are still read.
		Screen.lockCursor = ControllerConnected.activeInHierarchy ? true : false;
	    Screen.showCursor = ControllerConnected.activeInHierarchy ? false : true;

		if (Options)
 		{
		               if (AtFront)
						{
							Ref2Options.Once = true;
							Ref2Options.Once2 = true;
							
							// The first front frame after a screen switch puts the highlight on
							// Start.
							if (SetmenuLoaction)
							{
								menuLocation = 0;
								SetmenuLoaction = false;
							}
							
							MenuCam.enabled = true;
							OptionsCam.enabled = false;
							// KEYBOARD v MOUSE //
							if (!ControllerConnected.activeInHierarchy)
							{
								// Hovering a button moves the highlight to it. The Select sound
								// plays on the first frame over a button, and Hovered is set again
								// only when the ray hits a collider that is none of the four
								// buttons, so sliding straight from one button to another plays no
								// sound.
								Ray r = MenuCam.ScreenPointToRay(Input.mousePosition);
								RaycastHit hit;
								
								if (Physics.Raycast(r, out hit)){
										if(hit.collider == StartButton.collider){
											if (Hovered)
											{
												AudioController.Play("Select");
												Hovered = false;
											}
											menuLocation = 0;
										} else if (hit.collider == OptionsButton.collider){
											if (Hovered)
											{
												AudioController.Play("Select");
												Hovered = false;
											}
											menuLocation = 1;
										}  else if (hit.collider == CreditsButton.collider){
											if (Hovered)
											{
												AudioController.Play("Select");
												Hovered = false;
											}
											menuLocation = 2;
										}  else if (hit.collider == ExitButton.collider){
											if (Hovered)
											{
												AudioController.Play("Select");
												Hovered = false;
											}
											menuLocation = 3;
										} else {
											Hovered = true;
										}
									}
							} 
							// Stick up uses hysteresis: it fires above 0.52 and rearms below 0.22.
							// For example, a push to 0.6 moves the highlight one step, and holding
							// it does nothing more until the stick drops under 0.22; from Start
							// (0) it wraps to Exit (3).
							if (Input.GetAxis("Vertical_xbox") > 0.52f && CanToggle == true)
								{
									CanToggle = false;
									AudioController.Play("Select");
									if (menuLocation > 0)
										menuLocation = menuLocation - 1;
									else
										menuLocation = 3;
								}
							else if (Input.GetAxis("Vertical_xbox") < 0.22f) 
								{
									CanToggle = true;		
								}	
							// Stick down mirrors this with -0.52 and -0.22, wrapping Exit (3) back
							// to Start (0).
							if (Input.GetAxis("Vertical_xbox") < -0.52f && CanToggle2 == true)
								{
									CanToggle2 = false;
								AudioController.Play("Select");
									if (menuLocation < 3)
										menuLocation = menuLocation + 1;
									else menuLocation = 0;
								}
							else if (Input.GetAxis("Vertical_xbox") > -0.22f) 
								{
									CanToggle2 = true;		
								}
							// The d-pad axis uses the same thresholds with its own flags, so stick
							// and d-pad can each move the highlight in the same frame.
							if (Input.GetAxis("Vertical_xboxdpad") > 0.52f && CanToggle4 == true)
								{
									CanToggle4 = false;
									AudioController.Play("Select");
									if (menuLocation > 0)
										menuLocation = menuLocation - 1;
									else
										menuLocation = 3;
								}
							else if (Input.GetAxis("Vertical_xboxdpad") < 0.22f) 
								{
									CanToggle4 = true;		
								}	
							// D-pad down is rearmed in the else branch of the DownArrow check
							// further down, so that rearm is skipped on any frame where DownArrow
							// is released.
							if (Input.GetAxis("Vertical_xboxdpad") < -0.52f && CanToggle3 == true)
								{
									CanToggle3 = false;
									AudioController.Play("Select");
									if (menuLocation < 3)
										menuLocation = menuLocation + 1;
									else menuLocation = 0;
								}
							
							// Arrow keys act once on release, with no repeat while held.
							if (Input.GetKeyUp(KeyCode.UpArrow))
							{
								AudioController.Play("Select");
								
								if (menuLocation > 0)
									menuLocation = menuLocation - 1;
								else
									menuLocation = 3;
							}
							
							
							if (Input.GetKeyUp(KeyCode.DownArrow))
							{
								AudioController.Play("Select");
								
								if (menuLocation < 3)
									menuLocation = menuLocation + 1;
								else menuLocation = 0;
							}
							else if (Input.GetAxis("Vertical_xboxdpad") > -0.22f) 
							{
								CanToggle3 = true;		
							}
							//REMEBER START BUTTON IS 0 //
							// ITS THE 2 FOR THE MENU (Credits) //
							if(menuLocation == 0)
							{
								StartButtonHover.renderer.enabled = true;
								OptionsButtonHover.renderer.enabled = false;
								CreditsButtonHover.renderer.enabled = false;
								ExitButtonHover.renderer.enabled = false;
							}
							else if(menuLocation == 1)
							{
								OptionsButtonHover.renderer.enabled = true;
								CreditsButtonHover.renderer.enabled = false;
								ExitButtonHover.renderer.enabled = false;
								StartButtonHover.renderer.enabled = false;
							}
							else if(menuLocation == 2)
							{
								CreditsButtonHover.renderer.enabled = true;
								StartButtonHover.renderer.enabled = false;
								OptionsButtonHover.renderer.enabled = false;
								ExitButtonHover.renderer.enabled = false;
							}
							else if(menuLocation == 3)
							{
								ExitButtonHover.renderer.enabled = true;
								StartButtonHover.renderer.enabled = false;
								OptionsButtonHover.renderer.enabled = false;
								CreditsButtonHover.renderer.enabled = false;
							}
							else
							{
								StartButtonHover.renderer.enabled = false;
								OptionsButtonHover.renderer.enabled = false;
								CreditsButtonHover.renderer.enabled = false;
								ExitButtonHover.renderer.enabled = false;
							}
							
							
							// Jump release opens options, loads scene 4 or quits for entries 1 to
							// 3, while Start (0) acts on Jump press below. Opening options sets
							// the flags read by the AtOptions block later in this same Update.
							if (Input.GetButtonUp("Jump"))
							{
								if (menuLocation == 1)
								{
									AudioController.Play("Click");
									AtFront = false;
									AtOptions = true;
									SetmenuLoaction = true;
								}
								
								if (menuLocation == 2)
								{
									AudioController.Play("Click");
								  Application.LoadLevel(4);
								} 
								if (menuLocation == 3)
								{
									AudioController.Play("Exit");
				                    Application.Quit();
				                }
				            }
							
							if (Input.GetButtonDown("Jump") && menuLocation == 0)
							{
								AudioController.Play("Start");
								Application.LoadLevel(2);
							}
							
							
							// Return mirrors Jump: release acts for entries 1 to 3 and press acts
							// for Start.
							if (Input.GetKeyUp(KeyCode.Return))
							{
								if (menuLocation == 2)
								{
									AudioController.Play("Click");
								  Application.LoadLevel(4);
								} 
								if (menuLocation == 3)
								{
									AudioController.Play("Exit");
				                    Application.Quit();
				                }
				            }
							
							if (Input.GetKeyUp(KeyCode.Return) && menuLocation == 1)
								{
									AudioController.Play("Click");
									AtFront = false;
									AtOptions = true;
									SetmenuLoaction = true;
								}
							
							if (Input.GetKeyDown(KeyCode.Return) && menuLocation == 0)
							{
								AudioController.Play("Start");
								Application.LoadLevel(2);
							}
						// A click acts on whichever button is under the cursor, whatever the
						// highlight. It is read even with a pad connected, when the locked cursor
						// sits at the screen centre.
						if (Input.GetMouseButtonUp(0))
						       {
							Debug.Log("press Button");
		
					            Ray ray = MenuCam.ScreenPointToRay(Input.mousePosition);
						        RaycastHit hit;
		
						        if (Physics.Raycast(ray, out hit))
						        {
							Debug.Log("connected");
							
							if (hit.collider == StartButton.collider){
								AudioController.Play("Start");
								Debug.Log("Start Button Pressed.");
								Application.LoadLevel(2);
							}
							
							
							if (hit.collider == OptionsButton.collider){
								AudioController.Play("Click");
								Debug.Log("Options Button Pressed.");
								AtFront = false;
								AtOptions = true;
								SetmenuLoaction = true;
							
							}  else if (hit.collider == CreditsButton.collider){
								AudioController.Play("Click");
								Debug.Log("Credis Button Pressed.");
								Application.LoadLevel(4);
				
							
							}  else if (hit.collider == ExitButton.collider){
								AudioController.Play("Exit");
								Debug.Log("Exiervvvml;lmsdv Button Pressed.");
								Application.Quit();
				
							} else {
								Debug.Log("No button selected.");
								
							}		            
				            }
				        }
                    }
		// This is a separate if, so the frame AtFront hands over to options also runs the options
		// logic; it selects Invert first, which toggles only on a press, and skips the mouse in
		// that frame, so the release that just switched screens does nothing here.
		if(AtOptions){
							
			// Captured before the reset below clears SetmenuLoaction, so it still marks this frame
			// as the first options frame.
			bool JustOpened = SetmenuLoaction;
			if (SetmenuLoaction)
			{
				menuLocation = 0;
				SetmenuLoaction = false;
			}
			
							MenuCam.enabled = false;
						OptionsCam.enabled = true;
					
					// Every frame, the marker matching Sensitivity is shown and its value written
					// to SensitivityAmt, so a step taken by any input below shows up on the next
					// frame.
					if (Sensitivity == 0)
					{
						Low.renderer.enabled = true;
						Medium.renderer.enabled = false;
						High.renderer.enabled = false;
						Ref2Options.SensitivityAmt = LowSens;
					}
					
					
					if (Sensitivity == 1)
					{
						Low.renderer.enabled = false;
						Medium.renderer.enabled = true;
						High.renderer.enabled = false;
						Ref2Options.SensitivityAmt = MedSens;
					}
					
					
					if (Sensitivity == 2)
					{
						Low.renderer.enabled = false;
						Medium.renderer.enabled = false;
						High.renderer.enabled = true;
						Ref2Options.SensitivityAmt = HighSens;
					}
					
					
					
					// Hover on the options screen uses its own Hovered_Options flag and the
					// indices 0 Invert, 1 Sensitivity, 2 Return.
					if (!ControllerConnected.activeInHierarchy)
					{
						Ray r = OptionsCam.ScreenPointToRay(Input.mousePosition);
						RaycastHit hit;
						
						if (Physics.Raycast(r, out hit)){
								if(hit.collider == InvertButton.collider){
									if (Hovered_Options)
									{
										AudioController.Play("Select");
										Hovered_Options = false;
									}
									menuLocation = 0;
								} else if (hit.collider == SensitivityButton.collider){
									if (Hovered_Options)
									{
										AudioController.Play("Select");
										Hovered_Options = false;
									}
									menuLocation = 1;
								}  else if (hit.collider == ReturnButton.collider){
									if (Hovered_Options)
									{
										AudioController.Play("Select");
										Hovered_Options = false;
									}
									menuLocation = 2;
								}  else {
									Hovered_Options = true;
								}
							}
					} 
							// Same hysteresis navigation as the front screen, wrapping over three
							// entries: up from Invert (0) goes to Return (2), and down from Return
							// goes back to Invert.
							if (Input.GetAxis("Vertical_xbox") > 0.52f && CanToggle == true)
								{
									CanToggle = false;
									AudioController.Play("Select");
									if (menuLocation > 0)
										menuLocation = menuLocation - 1;
									else
										menuLocation = 2;
								}
							else if (Input.GetAxis("Vertical_xbox") < 0.22f) 
								{
									CanToggle = true;		
								}	
							if (Input.GetAxis("Vertical_xbox") < -0.52f && CanToggle2 == true)
								{
									CanToggle2 = false;
									AudioController.Play("Select");
									if (menuLocation < 2)
										menuLocation = menuLocation + 1;
									else menuLocation = 0;
								}
							else if (Input.GetAxis("Vertical_xbox") > -0.22f) 
								{
									CanToggle2 = true;		
								}
							if (Input.GetAxis("Vertical_xboxdpad") > 0.52f && CanToggle4 == true)
								{
									CanToggle4 = false;
									AudioController.Play("Select");
									if (menuLocation > 0)
										menuLocation = menuLocation - 1;
									else
										menuLocation = 2;
								}
							else if (Input.GetAxis("Vertical_xboxdpad") < 0.22f) 
								{
									CanToggle4 = true;		
								}	
							if (Input.GetAxis("Vertical_xboxdpad") < -0.52f && CanToggle3 == true)
								{
									CanToggle3 = false;
									AudioController.Play("Select");
									if (menuLocation < 2)
										menuLocation = menuLocation + 1;
									else 
									menuLocation = 0;
								}
							
							if (Input.GetKeyUp(KeyCode.UpArrow))
						{
							AudioController.Play("Select");
							
							if (menuLocation > 0)
								menuLocation = menuLocation - 1;
							else
								menuLocation = 2;
						}
						
						
						if (Input.GetKeyUp(KeyCode.DownArrow))
						{
							AudioController.Play("Select");
							
							if (menuLocation < 2)
								menuLocation = menuLocation + 1;
							else menuLocation = 0;
						}
								
							else if (Input.GetAxis("Vertical_xboxdpad") > -0.22f) 
							{
								CanToggle3 = true;		
							}
							
							if(menuLocation == 0)
							{
								InvertButtonHover.renderer.enabled = true;
								SensitivityButtonHover.renderer.enabled = false;
								ReturnButtonHover.renderer.enabled = false;
							}
							else if(menuLocation == 1)
							{
								InvertButtonHover.renderer.enabled = false;
								SensitivityButtonHover.renderer.enabled = true;
								ReturnButtonHover.renderer.enabled = false;
							}
							else if(menuLocation == 2)
							{
								InvertButtonHover.renderer.enabled = false;
								SensitivityButtonHover.renderer.enabled = false;
								ReturnButtonHover.renderer.enabled = true;
							}
							else
							{
								InvertButtonHover.renderer.enabled = false;
								SensitivityButtonHover.renderer.enabled = false;
								ReturnButtonHover.renderer.enabled = false;
							}
							
							
						
							
							
						// Invert toggles on Jump press. The Checked renderer's state stands as the
						// stored setting, so the graphic and InvertAxis are flipped together.
						if (Input.GetButtonDown("Jump") && menuLocation == 0)
						{
							AudioController.Play("Button_Boop");
							if (!Checked.renderer.enabled){
							Checked.renderer.enabled = true;
							Unchecked.renderer.enabled = false;
							Ref2Options.InvertAxis = true; 
							}
							else if (Checked.renderer.enabled){
							Checked.renderer.enabled = false;
							Unchecked.renderer.enabled = true;
							Ref2Options.InvertAxis = false; 
							}
						}

						// Jump release steps Sensitivity and wraps it, e.g. 2 + 1 = 3 becomes 0
						// (High back to Low). On Return it sends the screen back to the front,
						// whose block first runs in the following frame because it comes earlier
						// in Update.
						if (Input.GetButtonUp("Jump"))
						{
							if (menuLocation == 1)
							{
								AudioController.Play("Button_Boop");
								Sensitivity = Sensitivity + 1;
								if (Sensitivity == 3)
									Sensitivity = 0;
							} 
							
							if (menuLocation == 2)
							{
								AudioController.Play("Select_Back");
							 AtFront = true;
							 AtOptions = false;
							 SetmenuLoaction = true;
							} 
							
						}
						
						// The Defragment button goes back to the front from any entry.
						if (Input.GetButtonUp("Defragment"))
						{
								AudioController.Play("Select_Back");
							AtFront = true;
							AtOptions = false;
							SetmenuLoaction = true;
						}
						
						// KEYBOARD //
						if (Input.GetKeyDown(KeyCode.Return) && menuLocation == 0)
						{
							AudioController.Play("Button_Boop");
							if (!Checked.renderer.enabled){
							Checked.renderer.enabled = true;
							Unchecked.renderer.enabled = false;
							Ref2Options.InvertAxis = true; 
							}
							else if (Checked.renderer.enabled){
							Checked.renderer.enabled = false;
							Unchecked.renderer.enabled = true;
							Ref2Options.InvertAxis = false; 
							}
						}
						
						// Return steps sensitivity and goes back on key press, as invert
						// toggles on key press above.
						if (Input.GetKeyDown(KeyCode.Return))
						{
							if (menuLocation == 1)
							{
								AudioController.Play("Button_Boop");
								Sensitivity = Sensitivity + 1;
								
								if (Sensitivity == 3)
									Sensitivity = 0;

							} 
							
							if (menuLocation == 2)
							{
								AudioController.Play("Select_Back");
							 AtFront = true;
							 AtOptions = false;
							 SetmenuLoaction = true;
							} 
							
						}
						
						// Clicking Sensitivity steps through the same 0, 1, 2 cycle, and clicking
						// Return lands on the front screen next frame with Start highlighted.
						if (Input.GetMouseButtonUp(0) && !JustOpened)
						       {
							Debug.Log("press Button");
		
					            Ray ray = OptionsCam.ScreenPointToRay(Input.mousePosition);
						        RaycastHit hit;
		
						        if (Physics.Raycast(ray, out hit))
						        {
							Debug.Log("connected");
							
							if (hit.collider == InvertButton.collider){
										AudioController.Play("Button_Boop");
										if (!Checked.renderer.enabled){
										Checked.renderer.enabled = true;
										Unchecked.renderer.enabled = false;
										Ref2Options.InvertAxis = true; 
									} 
										else if (Checked.renderer.enabled){
										Checked.renderer.enabled = false;
										Unchecked.renderer.enabled = true;
										Ref2Options.InvertAxis = false; 
									}
	
							}
							
							
							else if (hit.collider == SensitivityButton.collider){
										AudioController.Play("Button_Boop");
										Sensitivity = Sensitivity + 1;
							       			
							       			if (Sensitivity == 3)
							       			Sensitivity = 0;
	
							
							}  else if (hit.collider == ReturnButton.collider){
										AudioController.Play("Select_Back");
									 AtFront = true;
									 AtOptions = false;
									 SetmenuLoaction = true;
		
							} else {
								Debug.Log("No button selected.");
								
							}		            
				            }
				        }
                      }
                 }
		}
	}
