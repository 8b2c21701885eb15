/*
 * Trigger volume that gives an idle instruction to any UnitAI walking into it and blocks its
 * special behaviour while it stays inside.
 */
using UnityEngine;
//Used to force the scientists to stand in place.
public class IdleNodeScript : MonoBehaviour {

	public UnitAI UAIRef;	
	
	public float RangeofSPNode = .75f;
	public Collider[] Scientists;
	public LayerMask ScientistMask;
	public GameObject[] MarkedForRemoval;
	public bool Active = true;
	
	public float SendIdleTime = 3f;
	public int NodeType = 1;
	public System.Collections.Generic.List<GameObject> ScientistList = new System.Collections.Generic.List<GameObject>();
	
	void Start () {
	}
	
	void Update () {
	}
	
	void OnTriggerEnter (Collider HitNode){
		
		
		UAIRef = HitNode.GetComponent<UnitAI>();
		
		if(!UAIRef){
			return;
		}
		
		// NodeType picks the instruction: 1 idles for SendIdleTime, 2 crosses arms, 3 fidgets and
		// 4 talks. Any other value only blocks specials.
		switch(NodeType){
		case 1 :
			UAIRef.IdleTime = SendIdleTime;
			UAIRef.IdleCommand = true;
			break;
		case 2 :
			UAIRef.CrossArms = true;
			break;
		case 3:
			UAIRef.Fidget = true;
			break;
		case 4:
			UAIRef.Talk = true;
			break;
		}
		
		UAIRef.CanSpecial = false;
	}
	
	void OnTriggerExit (Collider UnHitNode){
		UAIRef = UnHitNode.GetComponent<UnitAI>();
			if(!UAIRef){
				return;
			}
			// Leaving the volume lets the unit use specials again.
			UAIRef.CanSpecial = true;
	}
}
