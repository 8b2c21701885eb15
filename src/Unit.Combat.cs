using UnityEngine;

/// <summary>
/// Base for units: caches the NavMeshAgent and Health for subclasses, which must call base.Start
/// before using agent.
/// </summary>
public partial class Unit : MonoBehaviour {
	public float weaponRange = 10F;  // slightly more than the true range for chasing.
	
	protected Health health = null;
	
	//returns true if unit cannot defend itself
	public bool IsIncapacitated() { 
		//stunned, dead, knockedback, etc...
		return false;
	}
}
