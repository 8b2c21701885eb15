/*
 * Opens and closes the boss arena door for colliders whose names are listed in Admittance, but
 * only while the door is unlocked. Update sets LOCKED from whether the object found as the spider
 * still exists and switches the lock and unlock signs to match, so the door opens only after that
 * object is gone. Each open or close sets DoorWorking, and Update clears it after 0.5 seconds,
 * which spaces door moves apart.
 */
using UnityEngine;
using System.Collections.Generic;
//===============================================//
//===== BOSS DOOR/ARENA - OPENS AND LOCKS =======//
//===============================================//
public class BossDoor : MonoBehaviour {
	
	
	
	public GameObject Player;
	
	//=== Names of Objects that are allowed to Enter ===
	public string[] Admittance = new string[] { "Scientist_v3", "Player_v5", "player_Subject12","player_Subject12(Clone)" };
	//=============================================
	public GameObject[] Scientists;
	public GameObject Door;
	
	
	public GameObject UnlockSign;
	public GameObject LockSign;
	
	public GameObject Spider;
	
	public GameObject Spiderlocked;
	public GameObject Spiderunlocked;
	
	//============================
	//====== SFX =================
	 public AudioClip Door_OpenSFX;
	 public AudioClip Door_CloseSFX;
	 //============================
	 
	 
	public bool Open, DoorWorking;
	public float DoorTimer;
	public bool LOCKED = true;
	/// <summary>
	/// Holds the objects tagged Scientist at Start, with no duplicates; Update drops entries whose
	/// objects have been destroyed.
	/// </summary>
	public List<GameObject> ALLTHEBOBS = new List<GameObject>();
	
	// Use this for initialization
	void  Start (){
		
		Player = GameObject.Find("Player_v5");
		Spiderlocked = GameObject.Find("env_bossSign");
		Spiderunlocked = GameObject.Find("env_bossSign_unlocked");
		Door = GameObject.Find("Door_01_BOSS");
		Spider = GameObject.Find("Shield_Spider_Boss");
		LockSign.SetActive(true);
		UnlockSign.SetActive(false);
		if(Door)
			Door.animation.Play("Door_Idle");
		
		Scientists = GameObject.FindGameObjectsWithTag("Scientist");
		
		foreach(GameObject S in Scientists){
			if(!ALLTHEBOBS.Contains(S.gameObject))
				ALLTHEBOBS.Add(S.gameObject);
		}
		
	}
	
	//=============================================
	//==============================================
	
	
	void OnTriggerEnter(Collider Entered){
		for( int X = 0; X < Admittance.Length; X++){
			// A move is allowed only while DoorWorking is false; each open or close sets it to
			// true, and Update clears it 0.5 s later.
			if(Admittance[X] == Entered.name && !DoorWorking && !Open && !LOCKED){
				Door.animation.Play("Door_Open");
				Open = true;
				audio.PlayOneShot(Door_OpenSFX);
				DoorWorking = true;
			}
		}
		
		// A locked door answers the player with a negative beep instead of opening.
		if(Entered.name == Player.name && LOCKED)
			AudioController.Play("Negative_Beep");
	}
	
	/// <summary>
	/// Opens for an admitted collider that was already inside when the door unlocked or when the
	/// 0.5 s window ended, because OnTriggerEnter fires only once per entry.
	/// </summary>
	void OnTriggerStay(Collider Stay){
		if(!Open && !LOCKED){
			for( int X = 0; X < Admittance.Length; X++){
				if(Admittance[X] == Stay.name  && !DoorWorking){
					Door.animation.Play("Door_Open");
					Open = true;
					audio.PlayOneShot(Door_OpenSFX);
					DoorWorking = true;
				}
			}
		}
	}
	
	/// <summary>
	/// An exit within 0.5 s of the last move is ignored, and the door stays open.
	/// </summary>
	void OnTriggerExit(Collider Exit){
		if(Open && !LOCKED){
			for( int X = 0; X < Admittance.Length; X++){
				if(Admittance[X] == Exit.name && !DoorWorking){
					Door.animation.Play("Door_Close");
					Open = false;
					audio.PlayOneShot(Door_CloseSFX);
					DoorWorking = true;
				}
			}
		}
	}
	
	void Update () {
		if (DoorWorking)
		{
			DoorTimer = DoorTimer + Time.deltaTime;
			if (DoorTimer >= 0.5f)
			{
				DoorTimer = 0;
				DoorWorking = false;
			}
		}
		// Destroyed Unity objects compare equal to null, so this removes scientists that no longer
		// exist.
		ALLTHEBOBS.RemoveAll( item => item == null );
		
		//=============================================
		//==============================================
		if(Spider){
			// This runs every frame, so LOCKED follows the spider's existence; Unity's bool test
			// on a destroyed object returns false.
			LockSign.SetActive(true);
			UnlockSign.SetActive(false);
			
			if(Spiderlocked)
				Spiderlocked.SetActive(true);
			if(Spiderunlocked)
				Spiderunlocked.SetActive(false);
			
			LOCKED = true;
		}
		else if(!Spider){
			LockSign.SetActive(false);
			UnlockSign.SetActive(true);
			
			if(Spiderlocked)
				Spiderlocked.SetActive(false);
			if(Spiderunlocked)
				Spiderunlocked.SetActive(true);
			
			LOCKED = false;
		}
	}
	
	
	
}
