using UnityEngine;

/// <summary>
/// Once the chosen object enters the trigger, the door moves up by one unit every frame.
/// </summary>
public class DoorTrigger : MonoBehaviour {


	public GameObject objectThatEntersTrigger; // the gameobject that is going to open the door
	public GameObject door;

	public bool doorOpening; // check to see if the door needs to be opened
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(doorOpening) // if the door is able to be opened
		{
			Debug.Log("door opening is true");
			// There is no stop condition, so the door keeps rising for as long as this object
			// exists.
			door.transform.Translate(Vector3.up); // open the door
		}
	}
	

	void OnTriggerEnter(Collider other)
	{
		Debug.Log("i am working");
		
		if(other.gameObject == objectThatEntersTrigger.gameObject) // if the other object, the wall, is the object that is going to open the door
		{
			doorOpening = true; // open the door
			
		}
	}
}
