using UnityEngine;

/// <summary>
/// Base for units: caches the NavMeshAgent and Health for subclasses, which must call base.Start
/// before using agent.
/// </summary>
public class Unit : MonoBehaviour {
	public float turnSpeed = 30F;
	public float weaponRange = 10F;  // slightly more than the true range for chasing.
	
	protected NavMeshAgent agent;
	protected Health health = null;
	
	//returns true if unit cannot defend itself
	public bool IsIncapacitated() { 
		//stunned, dead, knockedback, etc...
		return false;
	}

	public virtual void Start () {
		agent = GetComponent<NavMeshAgent>();
		health = GetComponent<Health>();
	}
	
	public virtual void Update () {		
	}
}
