/*
 * Keeps an objective marker turned toward the player and scaled by the player's distance to its
 * numbered ObjectiveIndicator object. It swaps the material to the Half texture while a ray from
 * the marker reaches the player first.
 */
using UnityEngine;
using System.Collections;

public class ObjectiveIndicator : MonoBehaviour {
	public GameObject OI;
	public GameObject Player;
	public int ObjectiveNumber = 1;
	private float distance;
	public LayerMask playerMask = 0;
	public Material Objective;
	public Texture Full;
	public Texture Half;
	
	void Start () {
		Objective.mainTexture = Full;
		Player = GameObject.FindGameObjectWithTag ("Player");
		OI = GameObject.Find("ObjectiveIndicator"+ObjectiveNumber);
		StartCoroutine(ObjectiveFade());
	}
	
	void LateUpdate(){
		// A player spawned after Start is looked up here, and nothing faces a missing one.
		if (!Player)
			Player = GameObject.FindGameObjectWithTag ("Player");
		if (Player)
			transform.LookAt(Player.transform.position);
		if (OI && Player){
		distance=(Vector3.Distance(OI.transform.position,Player.transform.position));
		}
		// Scale is 0.1 × distance clamped to 0.5–2, e.g. 12 units gives 1.2, 3 gives 0.5 and 30
		// gives 2.
		transform.localScale = new Vector3(Mathf.Clamp(0.1f*distance,0.5f,2),Mathf.Clamp(0.1f*distance,0.5f,2),Mathf.Clamp(0.1f*distance,0.5f,2));
		
		// REQUIRED FIX FOR MISPLACED CENTER
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.RecalculateBounds();
	}
	
	IEnumerator ObjectiveFade ()
	{
		while (true)
		{
		 	if (renderer.enabled && Player){
			RaycastHit CheckforScaff;
			// Cast every 0.1 s from 1 unit above the marker toward the player, up to 75 units; a
			// miss leaves the texture unchanged.
			if (Physics.Raycast(transform.position + new Vector3(0,1,0), Player.collider.bounds.center + new Vector3(0,0.8f,0) - (transform.position + new Vector3(0,1,0)), 
			out CheckforScaff, 75f, playerMask.value)){
				
				if	(CheckforScaff.collider == Player.collider)
					Objective.mainTexture = Half;
					else Objective.mainTexture = Full;
				}
		 	}
		 	yield return new WaitForSeconds(0.1f);
		}
	} 
}
