/*
 * Runs one trigger volume that checks entering objects by name against Admittance. With
 * TriggerNumber 0 it opens and closes a door; otherwise it starts a timed sequence that raises and
 * lowers the Trigger1–7 flags on the player's UnitMain. OnTriggerEnter picks the sequence and sets
 * an Engage flag, Update advances the stages by TriggerTimer and hands off between them, and
 * StopEverything ends each stage. The flags live on the shared UnitMain, so volumes affect one
 * another, and every instance's Start resets all seven.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trigger : MonoBehaviour {
	/// <summary>
	/// Names are compared exactly, and Unity appends "(Clone)" to instantiated objects, so copies
	/// need that spelling listed.
	/// </summary>
	public string[] Admittance = {"Scientist_v3", "Player_v5", "player_Subject12", "player_Subject12(Clone)"};
	public bool LOCKED = true;
	public GameObject[] Scientists;
	public List<GameObject> ALLTHEBOBS = new List<GameObject>();

	public GameObject Door;
	public GameObject Player;
	public AudioClip Door_OpenSFX;
	public AudioClip Door_CloseSFX;
	public bool Triggered;
	public int TriggerNumber;
	public bool StartTimer;
	public float DoorTimer;
	public float DisplayDuration = 5f;
	public bool Open;
	public bool DoorWorking;
	public float TriggerTimer;
	public float TriggerTimer2;
	
	public bool Engage1;
	public bool Engage2;
	public bool Engage3;
	public bool Engage4;
	public bool Engage5;
	public bool Engage6;
	public bool Engage7;

	private UnitMain Ref2UnitMain;
	
	// Use this for initialization
	void Start () {
		// This replaces any inspector value, so the Engage1 and Engage2 stages each last 3 s.
		DisplayDuration = 3f;
		if (Door)
		{
			Door.animation.Play("Door_Idle");
		}
		Player = GameObject.FindGameObjectWithTag("Player");
		Scientists = GameObject.FindGameObjectsWithTag("Scientist");
		foreach (GameObject current in Scientists)
		{
			if (!ALLTHEBOBS.Contains(current.gameObject))
			{
				ALLTHEBOBS.Add(current.gameObject);
			}
		}
		Ref2UnitMain = Player.GetComponent<UnitMain>();
		Ref2UnitMain.triggers.Trigger1 = false;
		Ref2UnitMain.triggers.Trigger2 = false;
		Ref2UnitMain.triggers.Trigger3 = false;
		Ref2UnitMain.triggers.Trigger4 = false;
		Ref2UnitMain.triggers.Trigger5 = false;
		Ref2UnitMain.triggers.Trigger6 = false;
		Ref2UnitMain.triggers.Trigger7 = false;
	}
	
	void OnTriggerEnter(Collider Entered) {
		for(int i = 0; i < Admittance.Length; i++)
		{
			// DoorWorking is a 0.5 s lockout after each door move, counted in Update, so entries
			// during the animation are ignored.
			if (Admittance[i] == Entered.name && !DoorWorking)
			{
				//All Door Stuff
				if (!Open && TriggerNumber == 0)
				{
					Door.animation.Play("Door_Open");
					Open = true;
					audio.PlayOneShot(Door_OpenSFX);
					DoorWorking = true;
				}

				//All Trigger Stuff
				if (!Triggered && TriggerNumber != 0)
				{
					// Triggered lets each numbered volume fire once, and nothing in this class
					// clears it. Numbers 5, 7 and any other nonzero value outside 1–4 and 6 match
					// no branch and do nothing.
					if (TriggerNumber == 1)
					{
						TriggerTimer = 0;
						StartTimer = true;
						Ref2UnitMain.triggers.Trigger1 = true;
						Ref2UnitMain.triggers.Trigger2 = false;
						Ref2UnitMain.triggers.Trigger3 = false;
						Ref2UnitMain.triggers.Trigger4 = false;
						Engage1 = true;
						Triggered = true;
					}
					else if (TriggerNumber == 2)
					{
						TriggerTimer = 0;
						StartTimer = true;
						Ref2UnitMain.triggers.Trigger1 = false;
						Ref2UnitMain.triggers.Trigger2 = true;
						Ref2UnitMain.triggers.Trigger3 = false;
						Ref2UnitMain.triggers.Trigger4 = false;
						Engage2 = true;
						Triggered = true;
					}
					else if (TriggerNumber == 3)
					{
						TriggerTimer = 0;
						StartTimer = true;
						Ref2UnitMain.triggers.Trigger1 = false;
						Ref2UnitMain.triggers.Trigger2 = false;
						Ref2UnitMain.triggers.Trigger3 = true;
						Ref2UnitMain.triggers.Trigger4 = false;
						Engage3 = true;
						Triggered = true;
					}
					else if (TriggerNumber == 4)
					{
						TriggerTimer = 0;
						StartTimer = true;
						Ref2UnitMain.triggers.Trigger1 = false;
						Ref2UnitMain.triggers.Trigger2 = false;
						Ref2UnitMain.triggers.Trigger3 = false;
						// Number 4 leaves Trigger4 alone here; Update's Engage4 stage sets it
						// every frame instead.
						Engage4 = true;
						Triggered = true;
					}
					else if (TriggerNumber == 6)
					{
						TriggerTimer = 0;
						StartTimer = true;
						Ref2UnitMain.triggers.Trigger1 = false;
						Ref2UnitMain.triggers.Trigger2 = false;
						Ref2UnitMain.triggers.Trigger3 = false;
						Ref2UnitMain.triggers.Trigger4 = false;
						Ref2UnitMain.triggers.Trigger6 = true;
						Engage6 = true;
						Triggered = true;
					}
				}
				
			}
		}
	}

	/// <summary>
	/// Reopens the door for an admitted object still inside once the lockout ends, for example
	/// after another admitted object left and closed it.
	/// </summary>
	void OnTriggerStay(Collider Stay) {
		if (TriggerNumber == 0)
		{
			if (!Open)
			{
				for(int i = 0; i < Admittance.Length; i++)
				{
					if (Admittance[i] == Stay.name && !DoorWorking)
					{
						Door.animation.Play("Door_Open");
						Open = true;
						audio.PlayOneShot(Door_OpenSFX);
						DoorWorking = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Closes the door when any admitted object leaves, even if another one is still inside;
	/// OnTriggerStay reopens it 0.5 s later.
	/// </summary>
	void OnTriggerExit(Collider Exit) {
		if (TriggerNumber == 0)
		{
			if (Open)
			{
				for(int i = 0; i < Admittance.Length; i++)
				{
					if (Admittance[i] == Exit.name && !DoorWorking)
					{
						Door.animation.Play("Door_Close");
						Open = false;
						audio.PlayOneShot(Door_CloseSFX);
						DoorWorking = true;
					}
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
		// Destroyed scientists compare equal to null in Unity and are pruned here every frame.
		ALLTHEBOBS.RemoveAll(item => item == null);
		if (StartTimer)
		{
			TriggerTimer = TriggerTimer + Time.deltaTime;
		}
		
		if (Engage1)
		{
			if (TriggerTimer > DisplayDuration)
			{
				Engage1 = false;
				StopEverything();
			}
		}
		
		if (Engage2)
		{
			// The countdown is held while a number-3 volume has Trigger3 set. TriggerTimer keeps
			// running meanwhile, so once Trigger3 clears, the stage ends at once if 3 s have
			// already passed.
			if (!Ref2UnitMain.triggers.Trigger3)
			{
				Engage1 = false;
				if (TriggerTimer > DisplayDuration)
				{
					Engage2 = false;
					StopEverything();
				}
			}
		}
		
		if (Engage3)
		{
			if (!Ref2UnitMain.triggers.Trigger4)
			{
				Engage2 = false;
				if (TriggerTimer > 8)
				{
					Engage3 = false;
					StopEverything();
				}
			}
		}

		// Stage 4 keeps Trigger4 on for 5 s, then resets and hands over to Engage5. Because that
		// branch is an else-if, stage 5 first runs on the following frame.
		if (Engage4)
		{
			Engage3 = false;
			Ref2UnitMain.triggers.Trigger4 = true;
			if (TriggerTimer > 5)
			{
				Engage4 = false;
				Engage5 = true;
				StopEverything();
			}
		}

		else if (Engage5)
		{
			// StopEverything cleared StartTimer, so stage 5 restarts it and counts its own 8 s on
			// TriggerTimer2 while holding Trigger5 on.
			TriggerTimer2 = TriggerTimer2 + Time.deltaTime;
			StartTimer = true;
			Ref2UnitMain.triggers.Trigger4 = false;
			Ref2UnitMain.triggers.Trigger5 = true;
			if (TriggerTimer2 > 8)
			{
				Engage5 = false;
				StopEverything();
			}
		}

		// Stage 6 lasts 3.5 s with Trigger6 on from entry. Stage 7 then holds Trigger7 for 6 more
		// seconds, which makes 9.5 s in total.
		if (Engage6)
		{
			if (TriggerTimer > 3.5f)
			{
				Engage6 = false;
				Engage7 = true;
				StopEverything();
			}
		}

		if (Engage7)
		{
			StartTimer = true;
			Ref2UnitMain.triggers.Trigger7 = true;
			if (TriggerTimer > 6)
			{
				Engage7 = false;
				StopEverything();
			}
		}
	}

	/// <summary>
	/// Clears every shared flag, not only this volume's, and resets both timers and stops the
	/// clock. Engage flags set before the call survive it.
	/// </summary>
	void StopEverything ()
	{
		Ref2UnitMain.triggers.Trigger1 = false;
		Ref2UnitMain.triggers.Trigger2 = false;
		Ref2UnitMain.triggers.Trigger3 = false;
		Ref2UnitMain.triggers.Trigger4 = false;
		Ref2UnitMain.triggers.Trigger5 = false;
		Ref2UnitMain.triggers.Trigger6 = false;
		Ref2UnitMain.triggers.Trigger7 = false;
		TriggerTimer = 0;
		TriggerTimer2 = 0;
		Triggered = true;
		StartTimer = false;
	}
}
