using UnityEngine;

public class AlarmRotation : MonoBehaviour {
	
	
	// ALARM RETATE = Station Alarm Rotating Lights
	
	
	//=== Bring in Two of the Beams you want to lock
	//=== Automaticlly enable and disable them upon warning
	//============================================
	public GameObject Beam1; // Containing Lights 0,1,6
	public GameObject Beam2; // Containing Lights 2,3,4,5
	//============================================
	//============================================
	
	//Dont touch this since its a bool not yet used outside this script
	public bool AlarmOn = true;
	
	
	void Start(){
		// Either beam may be left unassigned. Missing beams are skipped here and in Update.
		if(Beam1)
			Beam1.renderer.enabled = false;
		
		if(Beam2)
			Beam2.renderer.enabled = false;
	}
	
	void  Update () {
		// AlarmOn follows the "Station_Alarm" sound each frame, so setting it from outside lasts
		// only until the next Update.
		if( AudioController.IsPlaying( "Station_Alarm" ) )
			AlarmOn = true;
			
		else if(!AudioController.IsPlaying( "Station_Alarm" ))
			AlarmOn = false;
		
		if(AlarmOn == true){
			if(Beam1)
				Beam1.renderer.enabled = true;
			if(Beam2)
				Beam2.renderer.enabled = true;
			// 360 degrees per second about local Z makes one full turn each second, whatever the
			// frame rate.
			transform.Rotate(Vector3.forward * (Time.deltaTime * 360.0f));
		}
		else if(AlarmOn == false)	
		{
			if(Beam1)
				Beam1.renderer.enabled = false;
			
			if(Beam2)
				Beam2.renderer.enabled = false;
		}
	}
}
