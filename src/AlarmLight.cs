using UnityEngine;

/// <summary>
/// AlarmOn is rewritten every frame from the "Station_Alarm" sound, so the inspector value and
/// Start's false last only until the first Update.
/// </summary>
public class AlarmLight : MonoBehaviour {
	
	// ALARM LIGHT = Station Alarm Light Blinking
	
	
	//=== Only use this for one instance of this particular light ===
	//==============================================================
		
	//=== Make sure the Alarm light is a child of a light and is
	//=== fairly close to it to prevent lighting inconsistancies
	//==============================================================
	
	float Timer = 0f;
	public bool AlarmOn = true; // On/Off
	public float TimeBetweenBlinks = 0.5f; // How fast the light blinks( more = slower blinks )
	
	//================================
	
	
	void Start(){
		AlarmOn = false;
		TimeBetweenBlinks= 0.75f;
	}
	
	void Update () {
		
		if( AudioController.IsPlaying( "Station_Alarm" ) )
			AlarmOn = true;
			
		else if(!AudioController.IsPlaying( "Station_Alarm" ))
			AlarmOn = false;
		
		//=== Alarm is on enabling blinks ===
		if(AlarmOn){
			// With TimeBetweenBlinks 0.75 the light is on for 0.75 s and off for 0.75 s, which is
			// a 1.5 s cycle.
			Timer  += Time.deltaTime;
			
			// Renable the light
			if(Timer < TimeBetweenBlinks){
				light.enabled = true;
			}
			
			// Disable the light
			if(Timer >= TimeBetweenBlinks){
				light.enabled = false;
			}
			
			// Reset the timer and begin again
			if(Timer >= TimeBetweenBlinks * 2){
				Timer = 0;
			}
		}
		
		//=== Alarm is off disabling blinks ===
		else if( !AlarmOn ){
			light.enabled = false;
			// Resetting here makes the next alarm start with the light on.
			Timer = 0;
		}
	}
}
