/*
 * Blinks the object's material: Start sets the half-period to 1 second, so NoIlum shows for the
 * first second, Ilum for the next, and the timer wraps at 2 seconds.
 */
using UnityEngine;

public class DoorLockSign_Ilum : MonoBehaviour {

	private float Timer;
		
	public float TimeBetweenBlinks = 0.5f;
		
	public Material Ilum;
	
	public Material NoIlum; 

	// Use this for initialization
	void Start () 
	{
	    TimeBetweenBlinks = 1f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Timer += Time.deltaTime;
		
		if(Timer < (TimeBetweenBlinks))
		{
		    gameObject.renderer.material = NoIlum;
		}
		
		if(Timer >= (TimeBetweenBlinks))
		{
		   gameObject.renderer.material = Ilum;
		}
		
		 if(Timer >= (TimeBetweenBlinks * 2.0f))
		{
			Timer = 0;
		}
	}
}
