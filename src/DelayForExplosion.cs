/*
 * Explodes this object's MeshExploder once, about 0.21 seconds of physics time after start (0.0035
 * times 60), then destroys the object.
 */
using UnityEngine;

public class DelayForExplosion : MonoBehaviour 
{
	MeshExploder Ref2ME;
	private float timer;
	private bool once = true;
	
// Use this for initialization
	void Start () 
	{
		Ref2ME = GetComponent<MeshExploder>();
	}
	
	void FixedUpdate () 
	{
		timer += (Time.deltaTime/60);
		if(timer > 0.0035f && once)
		{
			once = false;
			Ref2ME.Explode();
			Destroy(gameObject);
			
		}
	}
}
