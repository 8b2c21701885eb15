/*
 * Switches the attached light on and off in a fixed pattern of short blinks timed by flicker, and
 * applies showLight to light.enabled every frame.
 */
using UnityEngine;

public class FlickerLight : MonoBehaviour {
	
	
	public float delay;
	public float timer;
	public float flicker;
	
	public bool canFlicker;
	
	public bool showLight = true;
	// Use this for initialization
	void Start () 
	{
		canFlicker = false;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		
		timer += Time.deltaTime;
	
		if(timer >= delay)
		
		{
			
		
			// canFlicker is never cleared, so once the first delay has passed the pattern runs for
			// good and timer only keeps resetting.
			canFlicker = true;
			timer = 0;
		}
		
		if(canFlicker) 
		{
			flicker += Time.deltaTime;
			
			// The light goes off for 0.1 s at 2, 7, 8.5, 9, 12 and 12.2 s and is on in between;
			// below 2 s no branch matches, so the last value holds.
			if(flicker >= 2 && flicker < 2.1f) 
			{
				
				showLight = false;
			}
			else if(flicker >= 2.1f && flicker < 7) 
			{
				showLight = true;
			}
			else if(flicker >= 7 && flicker < 7.1f) 
			{
				showLight = false;
			}
			else if(flicker >= 7.1f && flicker < 8.5f) 
			{
				showLight = true;
			
			}
			else if(flicker >= 8.5f && flicker < 8.6f) 
			{
				showLight = false;
			}
			
			else if(flicker >= 8.6f && flicker < 9f) 
			{
				showLight = true;
			
			}
			
			else if(flicker >= 9f && flicker < 9.1f) 
			{
				showLight = false;
			}
			
			else if(flicker >= 9.1f && flicker < 12f) 
			{
				showLight = true;
			
			}
			else if(flicker >= 12f && flicker < 12.1f) 
			{
				showLight = false;
			}
			
			else if(flicker >= 12.1f && flicker < 12.2f) 
			{
				showLight = true;
			
			}
			else if(flicker >= 12.2f && flicker < 12.3f) 
			{
				showLight = false;
			}
			
			else if(flicker >= 12.3f && flicker < 16) 
			{
				showLight = true;
			
			}
			else if(flicker >= 14) 
			{
				flicker = 0;
			
			}
		}
		
		if(showLight)
		{
			light.enabled = true;
		}
		else if(!showLight)
		{
			light.enabled = false;
		}
	
	}
}
