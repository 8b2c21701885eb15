using UnityEngine;

/// <summary>
/// Blinks the light: off for TimeBetweenBlinks, on for the same time, then repeats.
/// </summary>
public class DoorLockSign : MonoBehaviour {

	private float Timer;
	
	public float TimeBetweenBlinks = 0.5f;
	
	// Use this for initialization
	void Start () 
	{
	    // The value is overwritten at start, so the inspector value is ignored and the period is
	    // always 1 s off and 1 s on.
	    TimeBetweenBlinks = 1f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Timer += Time.deltaTime;
		

		if(Timer < (TimeBetweenBlinks))
		{
		    light.enabled = false;
		}
		
		if(Timer >= (TimeBetweenBlinks))
		{
		   light.enabled = true;
		}
		
		 if(Timer >= (TimeBetweenBlinks * 2.0f))
		{
			Timer = 0;
		}
	}
}
