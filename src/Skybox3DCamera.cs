using UnityEngine;






// Skybox3DCamera
//  This script will make the attached gameobject match the rotation of the main camera
public class Skybox3DCamera : MonoBehaviour 
{
    public Camera	useSpecificCamera;	// instead of using Camera.main
	
	
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The explicit camera takes priority. Camera.main needs a camera tagged MainCamera.
        Camera myCam = useSpecificCamera ? useSpecificCamera : Camera.main;
        if(!myCam)
        {
            Debug.LogWarning("Skybox3DCamera.Update() " + name + " no valid camera!");
            return;
        }
        
        // Only rotation is copied, never position, so the skybox turns with the view but never
        // moves.
        transform.rotation = myCam.transform.rotation;
		
	}
}
