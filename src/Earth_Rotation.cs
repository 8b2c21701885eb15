using UnityEngine;

/// <summary>
/// Turns slowly about its own right axis and about world up, each at deltaTime/3 degrees, which
/// comes to one third of a degree per second.
/// </summary>
public class Earth_Rotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
		// rotate earth around its horizontal axis
		transform.Rotate(Vector3.right * Time.deltaTime / 3);
		
		// rotate earth around world vertical axis
		transform.Rotate(Vector3.up * Time.deltaTime / 3, Space.World);
	}
}
