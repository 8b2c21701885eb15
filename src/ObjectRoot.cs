using UnityEngine;

/// <summary>
/// Drops the "(Clone)" suffix from the spawned object's name and files it under a root object named
/// rootName, creating that root on first use.
/// </summary>
public class ObjectRoot : MonoBehaviour {
	public string rootName;
	
	// Use this for initialization
	void Start () {
		name = name.Replace("(Clone)", string.Empty);
		// An empty rootName leaves the object where it was spawned.
		if(!string.IsNullOrEmpty(rootName)) {
			GameObject root = GameObject.Find(rootName);
			if(!root) {
				root = new GameObject(rootName);
			}
			transform.parent = root.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
