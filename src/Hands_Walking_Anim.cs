/*
 * Plays hand walk or idle animations from two endless coroutines, started in Start, that share the
 * moving flag.
 */
using UnityEngine;
using System.Collections;

public class Hands_Walking_Anim : MonoBehaviour {
	
	
	public bool isLeft;
	public bool isRight;
	public bool moving;
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine(AnimHands());
		
		StartCoroutine(Idling());
	}
	
	void Update()
	{
		
		
	}
	
	
	IEnumerator Idling()
	{
		
		while(true) {
			
			// Checked once a second, so the idle clip can start up to a second after movement
			// stops.
			if(moving == false) {
				
				animation.CrossFadeQueued("Idle");
				
				
			
			}yield return new WaitForSeconds(1.0f);
		
		}
	
	}
	
	IEnumerator AnimHands()
	{
		while(true){
		

			// Input counts as movement from the keyboard axis buttons or from either Xbox axis
			// past ±0.21; while it lasts, the walk clip for each enabled hand is queued every 0.1
			// s.
			while (Input.GetButton("Vertical") || Input.GetButton("Horizontal") 

				|| Input.GetAxis("Vertical_xbox") > 0.21f || Input.GetAxis("Horizontal_xbox") < -0.21f || 

				Input.GetAxis("Vertical_xbox") < -0.21f || Input.GetAxis("Horizontal_xbox") > 0.21f
				
				) 
			{
					moving = true;
					if(isLeft) 
					{
						animation.CrossFadeQueued("WalkLHand");
					}
					if(isRight) 
					{
					
						animation.CrossFadeQueued("WalkRHand");
					}
					
				yield return new WaitForSeconds(0.1f);
			}
			
			
			moving = false;
			yield return null;
		}
	}
}
