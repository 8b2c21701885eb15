/*
 * Crossfades between walk and idle clips each frame by the NavMeshAgent's speed, and disables
 * itself in Start when a required component is absent.
 */
using UnityEngine;

public class UnitAnimation : MonoBehaviour {
	private NavMeshAgent agent;
	private Unit unit;

	public Transform weaponBlendBone;

	public string idleAnim = "idle1";
	public string walkAnim = "walk";
	public string runAnim = "run";
	public string weaponAnim = "TopBlendWeapon";

	void Start() {
		if (!animation) {
			Debug.LogError ("UnitAnimation.Start() " + name + " has no Animation Component!");
			enabled = false;
			return;
		}

		if (!string.IsNullOrEmpty(idleAnim)) {
			animation.Play(idleAnim);
		}

		agent = GetComponent<NavMeshAgent>();
		if (!agent) {
			Debug.LogError ("UnitAnimation.Start() " + name + " has no NavMeshAgent!");
			enabled = false;
			return;
		}

		unit = GetComponent<Unit>();
		if (!unit) {
			Debug.LogError ("UnitAnimation.Start() " + name + " has no Unit!");
			enabled = false;
			return;
		}

		if (!string.IsNullOrEmpty(weaponAnim) && weaponBlendBone) {
			// Layer 1 plays over the base clips, and the mixing transform confines the weapon clip
			// to weaponBlendBone and its children.
			animation[weaponAnim].layer = 1;
			animation[weaponAnim].AddMixingTransform(weaponBlendBone);
		}
	}

	void Update() {
		// Speeds above 0.1 count as walking; below that, an empty idleAnim leaves the current clip
		// running.
		if (agent.velocity.magnitude > 0.1f) {
			animation.CrossFade(walkAnim);
		} else if (!string.IsNullOrEmpty(idleAnim)) {
			animation.CrossFade(idleAnim);
		}
	}
}
