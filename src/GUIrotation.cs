using UnityEngine;

public class GUIrotation : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns 2 degrees per second around the local Y axis, whatever the frame rate.
		transform.Rotate(Vector3.up*Time.deltaTime*2);
	}
}
