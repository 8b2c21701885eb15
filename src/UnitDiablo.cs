/*
 * Sends the unit to whatever surface a left click hits, by raycasting from the main camera through
 * the cursor.
 */
using UnityEngine;

public class UnitDiablo : Unit {
	
	public override void Start () {
		base.Start();
	}
	
	public override void Update () {
		// for debug purposes or whatev
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) {
				agent.SetDestination(hit.point);
			}
		}
		
		base.Update();
	}
}
