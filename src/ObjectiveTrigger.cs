/*
 * Drives a fixed chain of objective markers. Every instance looks up the fourteen scene objects
 * named ObjectiveIndicator1 to ObjectiveIndicator14, shows the first and hides the rest. When the
 * object named by Player enters this trigger and the indicator matching ObjectiveNumber is
 * visible, that marker is hidden and the next one in the chain is shown, so only the currently
 * visible marker's trigger can advance the sequence. Steps 7 and 9 instead arm RB or RB2, and
 * Update finishes those steps on a RightShoulder press. Triggered keeps each instance from
 * advancing the chain more than once.
 */
using UnityEngine;

public class ObjectiveTrigger : MonoBehaviour
{
	public GameObject ObjectiveIndicator1;
	public GameObject ObjectiveIndicator2;  
	public GameObject ObjectiveIndicator3;  
	public GameObject ObjectiveIndicator4;  
	public GameObject ObjectiveIndicator5;  
	public GameObject ObjectiveIndicator6;
	public GameObject ObjectiveIndicator7;
	public GameObject ObjectiveIndicator8;
	public GameObject ObjectiveIndicator9;
	public GameObject ObjectiveIndicator10;
	public GameObject ObjectiveIndicator11;
	public GameObject ObjectiveIndicator12;
	public GameObject ObjectiveIndicator13;
	public GameObject ObjectiveIndicator14;
	/// <summary>
	/// Set once this instance has advanced the chain; nothing here clears it, so each trigger does
	/// its step a single time.
	/// </summary>
	public bool Triggered;
	public int ObjCompleted; 
	/// <summary>
	/// Selects which indicator this trigger watches and which step it performs. Values 4, 5, 6, 13,
	/// 14 or any other value match no branch, so entering such a trigger does nothing.
	/// </summary>
	public int ObjectiveNumber; 
	/// <summary>
	/// Armed on entering step 7 while indicator 7 is visible, and consumed by the next
	/// RightShoulder press in Update. Leaving the trigger does not disarm it.
	/// </summary>
	public bool RB;
	public bool RB2;
	/// <summary>
	/// Compared exactly, case included, with the GameObject name of the entering collider. Clone
	/// holds the name Unity gives an instantiated copy of player_Subject12.
	/// </summary>
	public string Player = "Player_v5";
	public string Clone = "player_Subject12(Clone)";
	public bool once = true;
	public bool once2 = true;
	public bool once3 = true;
	// Use this for initialization
	void Start () {
		
		// GameObject.Find returns only active objects, and null when none matches. A missing
		// indicator is skipped here but stays null in its field.
		ObjectiveIndicator1 = GameObject.Find("ObjectiveIndicator1");

		if (ObjectiveIndicator1)
		{
			
			// Indicator 1 starts visible with its collider on, and every other indicator is hidden
			// with its collider off, so the chain begins at step 1. Each instance's Start applies
			// this same starting state again.
			ObjectiveIndicator1.renderer.enabled = true;
			ObjectiveIndicator1.collider.enabled = true;
		}
		
		ObjectiveIndicator2 = GameObject.Find("ObjectiveIndicator2");
		
		if (ObjectiveIndicator2 )
		{
			
			ObjectiveIndicator2.renderer.enabled= false;
			ObjectiveIndicator2.collider.enabled = false;
		}
		
		ObjectiveIndicator3 = GameObject.Find("ObjectiveIndicator3");
		
		if (ObjectiveIndicator3 )
		{
			
			ObjectiveIndicator3.renderer.enabled = false;
			ObjectiveIndicator3.collider.enabled = false;
		}
		
		ObjectiveIndicator4 = GameObject.Find("ObjectiveIndicator4");
		
		if (ObjectiveIndicator4 )
		{
			
			ObjectiveIndicator4.renderer.enabled = false;
			ObjectiveIndicator4.collider.enabled = false;
		}
		
		ObjectiveIndicator5 = GameObject.Find("ObjectiveIndicator5");
		
		if (ObjectiveIndicator5 )
		{
			
			ObjectiveIndicator5.renderer.enabled = false;
			ObjectiveIndicator5.collider.enabled = false;
		}
		
		ObjectiveIndicator6 = GameObject.Find("ObjectiveIndicator6");
		
		if (ObjectiveIndicator6 )
		{
			
			ObjectiveIndicator6.renderer.enabled = false;
			ObjectiveIndicator6.collider.enabled = false;
		}  
		
		ObjectiveIndicator7 = GameObject.Find("ObjectiveIndicator7");
		
		if (ObjectiveIndicator7 )
		{
			
			ObjectiveIndicator7.renderer.enabled = false;
			ObjectiveIndicator7.collider.enabled = false;
		}  
		
		ObjectiveIndicator8 = GameObject.Find("ObjectiveIndicator8");
		
		if (ObjectiveIndicator8 )
		{
			
			ObjectiveIndicator8.renderer.enabled = false;
			ObjectiveIndicator8.collider.enabled = false;
		}
		
		
		ObjectiveIndicator9 = GameObject.Find("ObjectiveIndicator9");
		
		if (ObjectiveIndicator9)
		{
			
			ObjectiveIndicator9.renderer.enabled = false;
			ObjectiveIndicator9.collider.enabled = false;
		}
		
		ObjectiveIndicator10 = GameObject.Find("ObjectiveIndicator10");
		
		if (ObjectiveIndicator10 )
		{
			
			ObjectiveIndicator10.renderer.enabled = false;
			ObjectiveIndicator10.collider.enabled = false;
		}
		
		ObjectiveIndicator11= GameObject.Find("ObjectiveIndicator11");
		
		if (ObjectiveIndicator11 )
		{
			
			ObjectiveIndicator11.renderer.enabled = false;
			ObjectiveIndicator11.collider.enabled = false;
		}
		
		ObjectiveIndicator12 = GameObject.Find("ObjectiveIndicator12");
		
		if (ObjectiveIndicator12 )
		{
			
			ObjectiveIndicator12.renderer.enabled = false;
			ObjectiveIndicator12.collider.enabled = false;
		}
		
		ObjectiveIndicator13 = GameObject.Find("ObjectiveIndicator13");
		
		if (ObjectiveIndicator13 )
		{
			
			ObjectiveIndicator13.renderer.enabled = false;
			ObjectiveIndicator13.collider.enabled = false;
		}
		
		ObjectiveIndicator14 = GameObject.Find("ObjectiveIndicator14");
		
		if (ObjectiveIndicator14 )
		{
			
			ObjectiveIndicator14.renderer.enabled = false;
			ObjectiveIndicator14.collider.enabled = false;
		}
	}
	
	/// <summary>
	/// Runs for each collider that enters. Each branch checks ObjectiveNumber, Triggered and
	/// whether the watched indicator is rendered. It then uses the indicators it touches directly,
	/// so those objects must exist in the scene.
	/// </summary>
	void OnTriggerEnter(Collider Entered)
	{		
				if (Player == Entered.name)
				{
				Debug.Log("ObjTrigger Entered");
						// Traced in full, the chain runs 1 to 7, 2 to 3, 3 to 7, 7 to 12 on the
						// button, 12 to 8, 8 to 9, 9 to 10 on the button, 10 to 11, and 11 only
						// hides itself. The routes from 1 and from 3 both meet at indicator 7.
						if (ObjectiveNumber == 1  &&  Triggered == false && ObjectiveIndicator1.renderer.enabled == true ) 
						{
										ObjectiveIndicator1.renderer.enabled = false;
										ObjectiveIndicator1.collider.enabled = false;
					
										ObjectiveIndicator7.renderer.enabled = true;
										ObjectiveIndicator7.collider.enabled = true;
					Triggered = true;
						}
						
						else if (ObjectiveNumber == 2  && Triggered == false && ObjectiveIndicator2.renderer.enabled == true ) 
						{
										ObjectiveIndicator2.renderer.enabled = false;
										ObjectiveIndicator2.collider.enabled = false;
					
										ObjectiveIndicator3.renderer.enabled = true;
										ObjectiveIndicator3.collider.enabled = true;
					Triggered = true;
						}
						
						else if (ObjectiveNumber == 3  &&  Triggered == false && ObjectiveIndicator3.renderer.enabled == true) 
						{
										ObjectiveIndicator3.renderer.enabled = false;
										ObjectiveIndicator3.collider.enabled = false;
					
										ObjectiveIndicator7.renderer.enabled = true;
										ObjectiveIndicator7.collider.enabled = true;
					Triggered = true;
						} 
						
						else if (ObjectiveNumber == 7  &&  Triggered == false && ObjectiveIndicator7.renderer.enabled == true) 
						{ RB = true; }
						
						else if (ObjectiveNumber == 8  &&  Triggered == false && ObjectiveIndicator8.renderer.enabled == true) 
						{
										ObjectiveIndicator8.renderer.enabled = false;
										ObjectiveIndicator8.collider.enabled = false;
					
										ObjectiveIndicator9.renderer.enabled = true;
										ObjectiveIndicator9.collider.enabled = true;
					Triggered = true;
						} 
						
						else if (ObjectiveNumber == 9  &&  Triggered == false && ObjectiveIndicator9.renderer.enabled == true) 
						{ RB2 = true; }
						
						else if (ObjectiveNumber == 10  && Triggered == false && ObjectiveIndicator10.renderer.enabled == true ) 
						{
										ObjectiveIndicator10.renderer.enabled = false;
										ObjectiveIndicator10.collider.enabled = false;
										
										ObjectiveIndicator11.renderer.enabled = true;
										ObjectiveIndicator11.collider.enabled = true;
					Triggered = true;
						}
						
						else if (ObjectiveNumber == 11  &&  Triggered == false && ObjectiveIndicator11.renderer.enabled == true ) 
						{ 
										ObjectiveIndicator11.renderer.enabled = false;
										ObjectiveIndicator11.collider.enabled = false;
										Triggered = true;
						}
			
						// Stands outside the else-if chain, but it requires ObjectiveNumber 12, so
						// it can never run in the same entry as an earlier branch.
						if (ObjectiveNumber == 12  && Triggered == false && ObjectiveIndicator12.renderer.enabled == true ) 
						{
										ObjectiveIndicator12.renderer.enabled = false;
										ObjectiveIndicator12.collider.enabled = false;
										
										ObjectiveIndicator8.renderer.enabled = true;
										ObjectiveIndicator8.collider.enabled = true;
					Triggered = true;
						}
						
				}
			       
				// The player clone can complete only step 2; entering the trigger for any other
				// step has no effect for it.
				if(Clone == Entered.name)
				{
						if (ObjectiveNumber == 2  && Triggered == false && ObjectiveIndicator2.renderer.enabled == true ) 
						{
										ObjectiveIndicator2.renderer.enabled = false;
										ObjectiveIndicator2.collider.enabled = false;
					
										ObjectiveIndicator3.renderer.enabled = true;
										ObjectiveIndicator3.collider.enabled = true;
										
										Triggered = true;
						}
			    
				}
	}
	
	void Update()
	{
		// RightShoulder is checked every frame while RB is set, even after the player has left the
		// trigger. The press hides indicator 7, shows 12, marks this instance done and disarms RB.
		if (RB == true && Input.GetButtonDown("RightShoulder"))
		{
								ObjectiveIndicator7.renderer.enabled = false;
								ObjectiveIndicator7.collider.enabled = false;
					
								ObjectiveIndicator12.renderer.enabled = true;
								ObjectiveIndicator12.collider.enabled = true;
								Triggered = true;
								RB = false;
		}
		
		// The same button-press step for step 9: it hides indicator 9, shows indicator 10 and
		// disarms RB2.
		if (RB2 == true && Input.GetButtonDown("RightShoulder"))
		{
								ObjectiveIndicator9.renderer.enabled = false;
								ObjectiveIndicator9.collider.enabled = false;
					
								ObjectiveIndicator10.renderer.enabled = true;
								ObjectiveIndicator10.collider.enabled = true;
								Triggered = true;
								RB2 = false;
		}
	}
}
