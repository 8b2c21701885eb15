/*
 * Base class for units such as TurretAI, which call base.Start and base.Update from their
 * overrides. Start caches Health. For non-turrets it also configures the NavMeshAgent from
 * moveSpeed, turnSpeed and AccelerationSpeed and finds a PlayerWeapon in the children.
 */
using UnityEngine;

[RequireComponent(typeof(NavMeshAgent))] public partial class Unit : MonoBehaviour
{
	public bool isTargetted;

	public bool isTurret;
	
	public NavMeshAgent agent;
	
	public PlayerWeapon pweapon;
	
	public float moveSpeed = 4f;
	public float AccelerationSpeed = 50f;
	public float turnSpeed = 180f;
	
	public virtual void Start ()
	{
		health = GetComponent<Health>();
		if (!isTurret)
		{
			agent = GetComponent<NavMeshAgent>();
			if (!agent)
			{
				Debug.LogError("UnitAI.Start() " + name + " has no NavMeshAgent!");
				// Disabling the component stops its Update, but a subclass Start override still
				// runs its own code after base.Start() returns.
				enabled = false;
				return;
			}
			
			agent.speed = moveSpeed;
			agent.angularSpeed = turnSpeed;
			agent.acceleration = AccelerationSpeed;
			
			pweapon = GetComponentInChildren<PlayerWeapon>();
		}
	}
	
	public virtual void Update ()
	{

	}
	
	public void DeactivateNavMesh()
	{
		agent.enabled = false;
	}
	
	public void ActivateNavMesh()
	{
		agent.enabled = true;
	}
}
