/*
 * Runs a two-item pause menu in which menuLocation 0 is Return and 1 is Exit. Each frame it
 * chooses cursor or controller mode from Ref2UnitMain.Controller and moves the highlight from
 * mouse hover, the gamepad stick, the d-pad or the arrow keys. It then shows the matching hover
 * sprite and acts on confirm, cancel or click. Return and the cancel buttons call UnPause, which
 * restores time and swaps cameras. Exit resets the time scale and loads level 1.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
	public GameObject ReturnButton;
	public GameObject ExitButton;
	
	public GameObject ReturnButtonHover;
	public GameObject ExitButtonHover;
	
	public GameObject MainCamera;
	public GameObject PauseCamera;
	public GameObject Player;
	public GameObject EndCamera;
	
	public Camera MenuCam;
	
	/// <summary>
	/// Only 0 and 1 are meaningful. Any other value hides both hover sprites, and confirming then
	/// does nothing.
	/// </summary>
	public int menuLocation = 0;
	/// <summary>
	/// One latch for each direction on each axis: a move fires only after the axis has dropped back
	/// inside its re-arm threshold.
	/// </summary>
	public bool CanToggle = true;
	public bool CanToggle2 = true;
	public bool CanToggle3 = true;
	public bool CanToggle4 = true;
	
	/// <summary>
	/// Makes the hover sound play only on the first frame the cursor reaches a button. It is
	/// re-armed when the ray hits some other collider, but not when the ray hits nothing.
	/// </summary>
	public bool Hovered_Pause = true;
	
	public bool Paused;
	public bool GAMEOVER;
	
	
	private UnitMain Ref2UnitMain;
	// Use this for initialization
	void Start ()
	{
		
		EndCamera 		 = GameObject.Find("EndCamera");
		Player 			 = GameObject.Find("Player_v5");
		
		Ref2UnitMain = Player.GetComponent<UnitMain>();
		
		ReturnButtonHover.renderer.enabled = false;
		ExitButtonHover.renderer.enabled = false;
		menuLocation = 0;
	}
	
	void Update ()
	{
		
		// With a controller the cursor is locked and hidden; otherwise the cursor is shown and
		// hovering moves the highlight.
		Screen.lockCursor = (Ref2UnitMain.Controller) ? true : false;
		Screen.showCursor = (Ref2UnitMain.Controller) ? false : true;
		
		
		if (!Ref2UnitMain.Controller)
		{
			Ray PauseRay = MenuCam.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit Hit;
			
			if ( Physics.Raycast( PauseRay, out Hit ) )
			{
				if (Hit.collider == ReturnButton.collider)
				{
					if (Hovered_Pause) {AudioController.Play ("Select"); Hovered_Pause = false;}
					menuLocation = 0;
				}
				else if (Hit.collider == ExitButton.collider)
				{
					if (Hovered_Pause) {AudioController.Play ("Select"); Hovered_Pause = false;}
					menuLocation = 1;
				}
					
				else
				{
					Hovered_Pause = true;
				}
				
			}
		}
		// Fires past 0.52 and re-arms only below 0.22, so holding the stick moves the highlight
		// once. With two items, stepping up or down with wraparound both flip the index (0 becomes
		// 1, 1 becomes 0), so the direction makes no difference here.
		if (Input.GetAxis("Vertical_xbox") > 0.52f && CanToggle)
		{
			AudioController.Play ("Select");
			CanToggle = false;
			if (menuLocation > 0)
			{

				menuLocation--;
			}
			else
			{
				menuLocation = 1;
			}
		}
		else if (Input.GetAxis("Vertical_xbox") < 0.22f)
		{
			CanToggle = true;
		}
		
		if (Input.GetAxis("Vertical_xbox") < -0.52f && CanToggle2)
		{
			AudioController.Play ("Select");
			CanToggle2 = false;
			if (menuLocation < 1)
			{

				menuLocation++;
			}
			else
			{
				menuLocation = 0;
			}
		}
		else if (Input.GetAxis("Vertical_xbox") > -0.22f)
		{
			CanToggle2 = true;
		}
		
		if (Input.GetAxis("Vertical_xboxdpad") > 0.52f && CanToggle3)
		{
			AudioController.Play ("Select");
			CanToggle3 = false;
			if (menuLocation < 1)
			{

				menuLocation++;
			}
			else
			{
				menuLocation = 0;
			}
		}
		else if (Input.GetAxis("Vertical_xboxdpad") < 0.22f)
		{
			CanToggle3 = true;
		}
		
		if (Input.GetAxis("Vertical_xboxdpad") < -0.52f && CanToggle4)
		{
			AudioController.Play ("Select");
			CanToggle4 = false;
			if (menuLocation > 0)
			{

				menuLocation--;
			}
			else
			{
				menuLocation = 1;
			}
		}
		else if (Input.GetAxis("Vertical_xboxdpad") > -0.22f)
		{
			CanToggle4 = true;
		}
		
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			AudioController.Play ("Select");
			if (menuLocation < 1)
			{

				menuLocation++;
			}
			else
			{
				menuLocation = 0;
			}
		}
		
		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			AudioController.Play ("Select");
			CanToggle4 = false;
			if (menuLocation > 0)
			{

				menuLocation--;
			}
			else
			{
				menuLocation = 1;
			}
		}
		
		if (menuLocation == 0)
		{
			ReturnButtonHover.renderer.enabled = true;
			ExitButtonHover.renderer.enabled = false;
		}
		else if (menuLocation == 1)
		{
			ReturnButtonHover.renderer.enabled = false;
			ExitButtonHover.renderer.enabled = true;
		}
		else
		{
			ReturnButtonHover.renderer.enabled = false;
			ExitButtonHover.renderer.enabled = false;
		}
		
		// Confirm acts on release. The 0 branch leaves menuLocation at 0, so only one of the two
		// branches runs per press.
		if (Input.GetButtonUp("Jump") || Input.GetKeyUp(KeyCode.Return))
		{
			if (menuLocation == 0)
			{
				UnPause();
				menuLocation = 0;
			}
			if (menuLocation == 1)
			{
				// Time.timeScale is global and stays set across LoadLevel, so it is reset before
				// going to level 1.
				Time.timeScale = 1.0f;
				AudioController.Play ("Select_Back");
				Application.LoadLevel(1);
				menuLocation = 0;
			}
		}
		
		if (Input.GetButtonUp("Defragment") || 
		    Input.GetButtonUp("Pause") || 
		    Input.GetKeyUp(KeyCode.Escape))
		{
			menuLocation = 0;
			UnPause();
		}
		
		// A click acts directly on whichever button the ray hits, whatever menuLocation is.
		if (Input.GetMouseButtonUp(0))
		{
			Debug.Log("press Button");
			Ray PauseRay = MenuCam.ScreenPointToRay(Input.mousePosition);
			
			RaycastHit Hit;
			
			if ( Physics.Raycast( PauseRay, out Hit ) )
			{
				Debug.Log("connected");
				if (Hit.collider == ReturnButton.collider)
				{
					UnPause();
				}
				else if (Hit.collider == ExitButton.collider)
				{
					Time.timeScale = 1.0f;
					AudioController.Play ("Select_Back");
					Application.LoadLevel(1);
				}
				
				else
				{
					Debug.Log("No button selected.");
				}
				
			}
		}
	}
	
	/// <summary>
	/// Called from confirm, cancel and click. It reactivates the end camera when GAMEOVER is set
	/// and the main camera otherwise, and always deactivates PauseCamera.
	/// </summary>
	public void UnPause()
	{
		AudioController.Play ("Resume");
		Debug.Log("unPausing");
		
		Time.timeScale = 1.0f;
		
		if (!GAMEOVER)
		{
			MainCamera.SetActive(true);
		}
		else if (GAMEOVER)
		{
			EndCamera.SetActive(true);
		}
		
		PauseCamera.SetActive(false);
	    
		
	}
}
