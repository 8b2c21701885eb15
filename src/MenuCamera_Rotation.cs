/*
 * Sways a menu camera by turning it a small step about its local right axis and the world up axis
 * on each physics tick. The direction reverses as a counter runs between −100 and 100.
 */
using UnityEngine;

public class MenuCamera_Rotation : MonoBehaviour {
	
	public float ReverseCounter;
	
	public bool RotateForwards = true;
	
	public float Multiplier = 0.0075f;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	void FixedUpdate () {
		
		if(RotateForwards == true)
		{
			ReverseCounter += 1f;
			Multiplier = 0.0075f;
		}
		if(RotateForwards == false)
		{
			ReverseCounter -= 1f;
			Multiplier = -0.0075f;
		}
		
		// From 0 the camera turns forward for 100 ticks, then sweeps 200 ticks each way.
		if(ReverseCounter <= -100)
		{
			RotateForwards = true;
		}
		if(ReverseCounter >= 100)
		{
			RotateForwards = false;
		}
		
		transform.Rotate(Vector3.right * Multiplier);
		transform.Rotate(Vector3.up * Multiplier, Space.World);
	}
}
