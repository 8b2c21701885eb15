using UnityEngine;

public class ShootLeft : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	    // Pressing x has no effect.
	    if(Input.GetKeyDown("x"))
		{
		}
	}
}
