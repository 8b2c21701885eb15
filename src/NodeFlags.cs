using UnityEngine;

/// <summary>
/// Renames the object to its own tag when it starts.
/// </summary>
public class NodeFlags : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
		name = gameObject.tag;
	}
	// Update is called once per frame
	void Update () 
	{
	}

	void OnGUI()
	{
	}
	
	void OnDrawGizmos()
	{
	}

	
}
