/*
 * Runs either a sliding door (TriggerNumber 0) or its switch (TriggerNumber 9) from a trigger
 * volume. A collider whose name is in Admittance opens an unlocked door on entry or while inside,
 * and closes it on exit. DoorWorking blocks any new animation for half a second after each one. A
 * switch with isTrigger set finds its door by name. Pressing RightShoulder or 6 while engaged
 * unlocks that door and the switch itself, and swaps the switch's own signs and panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickUp : MonoBehaviour
{
	public GameObject Player;	
	public GameObject Clone;	
	public GameObject[] Scientists;	
	public GameObject Door;
	public GameObject UnlockSign;
	public GameObject LockSign;
	public GameObject DoorTarget;
	public GameObject UnlockedComp;
	public GameObject LockedComp;
	public bool Open;
	/// <summary>
	/// A door starts locked. Only a switch's Update clears this, and nothing here locks it again.
	/// </summary>
	public bool LOCKED= true;
	public bool isTrigger;
	public bool Triggered;
	public int TriggerNumber;
	public float DoorTimer;
	public bool DoorColliding;
	public bool Engage9;
	/// <summary>
	/// Concatenated into the door name, so a DoorNumber of 3 looks up Door_GO_PICKUP3.
	/// </summary>
	public float DoorNumber;
	public bool DoorWorking;
	/// <summary>
	/// Assigned only when isTrigger is on, yet used by the switch press in Update, so a switch
	/// needs isTrigger set.
	/// </summary>
	public PickUp ReftoPickup;
	
	public string[] Admittance = {"Scientist_v3","Player_v5","player_Subject12", "player_Subject12(Clone)"};
	/// <summary>
	/// Start fills it with Scientist-tagged objects, skipping duplicates. Update drops entries
	/// whose objects were destroyed, since Unity's == null is true for those.
	/// </summary>
	public List <GameObject> ALLTHEBOBS = new List<GameObject>();
	public AudioClip Door_OpenSFX;
	public AudioClip Door_CloseSFX;
	private UnitMain Ref2UnitMain;

	// Use this for initialization
	void Start ()
	{
		if (isTrigger)
		{
			DoorTarget = GameObject.Find("Door_GO_PICKUP"+DoorNumber);
			ReftoPickup = DoorTarget.GetComponent<PickUp>();
		}
		
		
		LockedComp.SetActive(true);
		
		UnlockedComp.SetActive(false);
		UnlockSign.SetActive(false);
		LockSign.SetActive(true);
		Door.animation.Play("Door_Idle");
		Scientists = GameObject.FindGameObjectsWithTag("Scientist");
		
		foreach (GameObject Sci in Scientists)
		{
			if(!ALLTHEBOBS.Contains(Sci.gameObject))
			{
				ALLTHEBOBS.Add(Sci.gameObject);
			}
		}
		
		Player = GameObject.FindGameObjectWithTag("Player");
		Ref2UnitMain = Player.GetComponent<UnitMain>();
		// Trigger9 on the player's UnitMain is a shared flag. Switches clear it here, on exit and
		// on a press, and set it on entry.
		Ref2UnitMain.triggers.Trigger9 = false;
		
		
	}
	
	void OnTriggerEnter(Collider Enter)
	{
		// A loop over names. The locked-door beep comes after the loop, so it sounds once per
		// entry.
		for(int i = 0; i < Admittance.Length; i++)
		{
			
			if (Admittance[i] == Enter.name && DoorWorking == false)
			{
				
				if (TriggerNumber == 0 && 
				    Open == false && 
				    LOCKED == false)
				{
					Door.animation.Play("Door_Open");
					audio.PlayOneShot(Door_OpenSFX);
					DoorWorking = true;
					Open = true;
					
				}
				
				if (TriggerNumber == 9 && Triggered == false)
				{
					Ref2UnitMain.triggers.Trigger9 = true;
					Engage9 = true;
				}
			}
			
		}
		
		if (Enter.name == Player.name && TriggerNumber == 0 && LOCKED == true)
		{
			AudioController.Play("Negative_Beep");
		}
			
	}
	
	/// <summary>
	/// Repeats the open check on every stay callback. A door that was still cooling down when
	/// someone entered therefore opens once DoorWorking clears, if they are still inside.
	/// </summary>
	void OnTriggerStay(Collider Stay)
	{
		for(int i = 0; i < Admittance.Length; i++)
		{
			
			if (Admittance[i] == Stay.name && DoorWorking == false)
			{
				
				if (TriggerNumber == 0 && 
				    Open == false &&
				    LOCKED == false)
				{
					Door.animation.Play("Door_Open");
					audio.PlayOneShot(Door_OpenSFX);
					DoorWorking = true;
					Open = true;
					
				}
				
			}
		}
		
	}
	
	void OnTriggerExit(Collider Exit)
	{
		for(int i = 0; i < Admittance.Length; i++)
		{
			
			if (Admittance[i] == Exit.name && DoorWorking == false)
			{
				
				if (TriggerNumber == 0 && 
				    Open == true &&
				    LOCKED == false)
				{
					Door.animation.Play("Door_Close");
					audio.PlayOneShot(Door_CloseSFX);
					DoorWorking = true;
					Open = false;	
				}
				
				// This tests only that the Player object exists, so any admitted name leaving a
				// switch clears its engaged state.
				if (Player && TriggerNumber == 9)
				{
					Ref2UnitMain.triggers.Trigger9 = false;
					Engage9 = false;
				}
			}
		}
		
	}
	// Update is called once per frame
	void Update ()
	{
		if (DoorWorking)
		{
			DoorTimer += Time.deltaTime;
			// Once 0.5 seconds have passed after an open or close, the door accepts the next one.
			if (DoorTimer >= 0.5)
			{
				DoorTimer = 0;
				DoorWorking = false;
			}
		}
		
		ALLTHEBOBS.RemoveAll(item => item == null);
		
		Clone = GameObject.FindGameObjectWithTag("Clone1");
		
		if (Engage9 == true)
		{
			if (Input.GetButtonDown("RightShoulder") || Input.GetKeyDown(KeyCode.Alpha6))
			{
				Ref2UnitMain.triggers.Trigger9 = false;
				Triggered = true;
				Engage9 = false;
				ReftoPickup.LOCKED = false;
				AudioController.Play("Button_Boop");
				LOCKED = false;
				UnlockSign.SetActive(true);
				LockSign.SetActive(false);
				
				LockedComp.SetActive(false);
				
				UnlockedComp.SetActive(true);
			}
		}
		
	}
}
