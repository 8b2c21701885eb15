using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Four-legged enemy. It patrols nodes and targets the player or the clone by sight or sound, then
/// chases and fires. With the shield down, a hit on any intact leg cripples all four legs, and head
/// hits then drain CoreHealth until it explodes or recovers.
/// </summary>
public class SpiderAI : Unit
{
	//revised AI try
	
	//Controls all the animations, sounds and attachments between the spider enemies
	[System.Serializable]
	public class Attachables{
		//Audio Sources
		public AudioSource Spidey;

		public AudioSource FRLegAS;
		public AudioSource FLLegAS;
		public AudioSource BRLegAS;
		public AudioSource BLLegAS;
		//Audio Clips
		public AudioClip Step;
		public AudioClip Pivot;
		public AudioClip Firing;
		public AudioClip ChargeBeam;
		public AudioClip FireBeam;
		public AudioClip BeamHit;
		public AudioClip LegDamage;
		public AudioClip ShieldDown;
		public AudioClip TorsoDamage;
		public AudioClip Crippled_Cry;
		public AudioClip Bot_Explode;
		
		
		//Steamhold for each leg
		//make sure these are assigned in the gameObject and not the prefab OR
		//assign them on run time.
		public  GameObject FRLegSteamhold;
		public GameObject FLLegSteamhold;
		public GameObject BRLegSteamhold;
		public GameObject BLLegSteamhold;

		//Hardware
		public GameObject Core;
		public GameObject Head;
		public GameObject FRLeg;
		public GameObject FLLeg;
		public GameObject BRLeg;
		public GameObject BLLeg;
		public GameObject Guns;
		public GameObject Shield;
		public GameObject Neck;
        public GameObject RSpiderFirePoint;
        public GameObject LSpiderFirePoint;
        public GameObject BSpiderFirePoint;
		//Particles
		public GameObject SteamParticle;
		public GameObject FireEffect;
		public GameObject WorldHitEffect;
		public GameObject BeamCharge;
		public GameObject BeamFire;
		public GameObject BeamExplosion;
		public GameObject DeathExplosion;
		//Dead Limbs
		public GameObject DFRLeg;
		public GameObject DFLLeg;
		public GameObject DBRLeg;
		public GameObject DBLLeg;
		public GameObject DCoreLeg;
		public GameObject DHeadLeg;
		public GameObject DLGun;
		public GameObject DRGun;
		// Holders of Death Pieces
		public GameObject HDeathExplosion;
		public GameObject HDFRLeg;
		public GameObject HDFLLeg;
		public GameObject HDBRLeg;
		public GameObject HDBLLeg;
		public GameObject HDCoreLeg;
		public GameObject HDHeadLeg;
		public GameObject HDLGun;
		public GameObject HDRGun;
		//Animation/Scientist
		public GameObject Scientist;
		public GameObject[] ScientistSpawners;
		public Animation SpiderAnim;
	}
	public Attachables HookUps = new Attachables();
	/// <summary>
	/// Counts the one-second checks in ReaffirmTarget that pass its forget test. It is only reset
	/// to zero when the target is dropped.
	/// </summary>
	public float CheckingCounter;
	#region holdlist variables to hold lists by argument
	#region Lists - Declaration
	public List<GameObject> SpiderBlastRadiusList = new List<GameObject>(); // checks for enemies within splash radius return
	public List<GameObject> TargetList = new List<GameObject>(); //holds a list of targets that are within vision axis
	public List<GameObject> VisTargetList = new List<GameObject>(); //holds a list of targets that are within vision axis
	public List<GameObject> SpiderNodeList = new List<GameObject>(); //not sure if we need this list?
	public List<GameObject> SummonedScientist = new List<GameObject>(); //holds the instantiated scientists
	#endregion
	#region Declared Variables (built-in)
	//Declared Variables
	#region Value
	public float PivotSpeed = 60f; //pivot speed 
	public float RateOfFire = 0.5f; //firing speed
	public float AttackArc = 15f; //how close of an arc before the AI is allowed to fire
	//RESIZED TO MATCH THE CURRENT MODEL
	public float WeaponRange = 45f; //range of weapons before it despawns (changes per model)
	public float BeamRange = 100f; //range of the beam cannon before it despawns (defined in scaled unity units)
	public float BeamRadius = 0.25f; //Becan cannon radius to check for collision (per bot)
	public float BeamBlastRadius = 2f; //Beam cannon splash area on impact
    //RESIZED TO MATCH THE CURRENT MODEL
    public float Damage = 1f;
    public float SightRange = 45f; //maximum range in which the AI is actually able to see (might be redundent)
	/// <summary>
	/// Half-angle, so 75 gives a 150 degree cone in front of the head.
	/// </summary>
	public float ArcOfSight = 75f; //Half of the AI's field of vision
	/// <summary>
	/// Starts at 3. Below 3 the beam attack becomes possible, and the third head hit (below 1)
	/// kills it.
	/// </summary>
	public float CoreHealth = 3f; //HP of the secondary core; Main core health is within HealthEnemy.cs script
	//RESIZED TO MATCH THE CURRENT MODEL
	public float StageModifier = 1f; // Mulitplier to the stage to determine force application; 
						// this is probably replaceble if we add a early/mid/late game variable.
	public float AttentionSpan = 6f; //How long the bot focuses on a target (needs to see the target within ~6s) prevents free-focus
	public float OptimalDistanceToNode = 2f;
	public float OptimalCombatRange = 18f;
	public float TimeBetweenSearches = 0.1f; //How long to wait between searches for an enemy
	public float ListeningRange = 6f; //Hearing distance, mostly based off of going into radar mode in TSR
	public float AcceptableHeadRotation = 5f; //How accurate its head tracking is 
	public float RepairTimer = 30f;
    public float YieldBetweenScientist = 25f;//How long it takes the Destroid to summon scientist once one has been defeated
	public float MaxNumberScien = 4f; //Scientists that the Destroid will try to keep on the battlefield 
	public float DeathBlastForce = 500f;
	/// <summary>
	/// Maximum vertical gap for Targetting to consider a collider at all. ReaffirmTarget also
	/// counts toward forgetting while the gap is at or above it.
	/// </summary>
	public float TargetHeightCap = 2f;
	public float Inaccuracy = 4f;
	#endregion 
	#region Layers
	public LayerMask FindPLCL; //collecting layers for ray-traces and such.
	public LayerMask  IgnoreForReaf;
	#endregion
	#region Game Objects - Declaration
	public GameObject Target;
	public GameObject Player;
	public GameObject Clone;

	public GameObject TargetNode; //general node that the enemy will track
	public GameObject LastNode; // second node that the enemy will reference to determine next node

	public GameObject[] NodesArray; //array that holds nodes for (pseudo-)random patrol spots

	public GameObject[] TargetsArray; //the array that every GameObject that's a target will fill
	#endregion
	#region Booleans
	public bool NoDamage = true;
	public bool FRLegB = true;
	public bool FLLegB = true;
	public bool BRLegB = true;
	public bool BLLegB = true;
	public bool ShieldActive = true;
	#endregion
	#region Booleans/Ints - private
	private bool Reaffirming; //is the enemy already preparing to forget?
	private bool FireRight;
	public int NextNode;
	/// <summary>
	/// Set once all legs are down and cleared by RecoverAll. Every loop checks it so it can bail
	/// out of chase, fire and patrol.
	/// </summary>
	public bool CrippleCheck;
	private UnitMain Ref2PlyrUM;
	private Health Ref2PlyrHlth;
	
	#endregion
	#endregion
	#endregion
	#region Constructors/Destructors/Optimization building space
	public override void Start ()
	{
		//Constructor, handles the initial script setup
		base.Start ();
		// Overrides the inspector value so the first scientist appears after 1 second.
		// SummonScientists then sets it to 12.
		YieldBetweenScientist = 1f;
		// Needs an object with exactly this name in the scene, because Ref2PlyrUM and Listening
		// dereference Player.
		Player = GameObject.Find ("Player_v5"); //looks for the player object so we can make atleast 1 of these guys actually work...
		Ref2PlyrUM = Player.GetComponent<UnitMain>();

		StartCoroutine (Thinking ()); //states of thinking
		StartCoroutine (Targetting ()); //it thinks, now let's see stuff
		StartCoroutine (Listening ()); //It can hear you in tsr. 
		StartCoroutine (ReaffirmTarget()); //forgetting something
		StartCoroutine (RotateHead ()); //panning is bad, rotating head is better
		// Scientists are only summoned and directed when at least one spawner exists, since
		// SummonScientists indexes the spawner array.
		if (HookUps.ScientistSpawners.Length > 0) {
			StartCoroutine (SummonScientists ()); // all your scientist rulin belong to us
			StartCoroutine (DelegateTarget()); //sending underlings to kill, while it just looks pretty for said kill
		}
		if (NodesArray.Length > 0) { 
			// NextNode is public, so the inspector value picks the starting node and must be below
			// NodesArray.Length.
			TargetNode = NodesArray[NextNode]; //Standard patroling station, it will follow a queue of nodes if it's not engaging the player, then returns to patrolling.
		}
		HookUps.Spidey.Play(); //play the cryin async spider said.
	}


	void Update(){
		//general function for doing stuff.
		#region  Hook-ups for Leg Animation
		if (HookUps.BRLegSteamhold) {
			HookUps.BRLegSteamhold.transform.position = HookUps.BRLeg.collider.bounds.center; //make sure that it regardless of the steam that got sent 
				// to the destroid, the steam is able to reach it's general location.it also helps with interpolation.
		}
		if (HookUps.BLLegSteamhold) {
			HookUps.BLLegSteamhold.transform.position = HookUps.BLLeg.collider.bounds.center;
		}
		if (HookUps.FRLegSteamhold) {
			HookUps.FRLegSteamhold.transform.position = HookUps.FRLeg.collider.bounds.center;
		}
		if (HookUps.FLLegSteamhold) {
			HookUps.FLLegSteamhold.transform.position = HookUps.FLLeg.collider.bounds.center;
		}
		#endregion
		if (!FRLegB && !FLLegB && !BRLegB && !BLLegB) {
			CrippleCheck = true;
		}
		// NoDamage is true only while all four legs are intact.
		if (!FRLegB || !FLLegB || !BRLegB || !BLLegB) {
			NoDamage = false;
		} else {
			NoDamage = true;
		}

		// Destroyed scientists compare equal to null in Unity, so pruning them here frees slots
		// for SummonScientists.
		SummonedScientist.RemoveAll (item => item == null);
		base.Update ();
	}
	#endregion
	#region Coroutines - Individual
	/// <summary>
	/// Top-level state loop. Each state runs to completion before the next decision. Crippled holds
	/// the loop until RecoverAll stands the spider back up.
	/// </summary>
	IEnumerator Thinking()
	{
		while (true) { // BOTS ALWAYS THINK! It's all they do.
			agent.updatePosition = true;
			agent.updateRotation = true;
			// All legs down goes to Crippled before any other state, even with a target.
			if (!FRLegB && !FLLegB && !BRLegB && !BLLegB) {//well not always, they're in crippled "eat a bag of dicks" mode.
				yield return StartCoroutine(Crippled());
			} else if (Target) {//Gotcha! now shoot! 
				yield return StartCoroutine(Combat());
			} else if (CrippleCheck) { //Am i dead yet? Nope we're just legless.
				yield return StartCoroutine(Crippled());
			} else { // IM BORED DOES SOMEONE WANT TO COMMIT MASS GENOCIDE? *No they don't, that's it...just patrol instead...?
				
				yield return StartCoroutine(Wander());
			}
			yield return new WaitForSeconds(0.1f); //Minor optimization, no need to update this every single frame
		}
	}

	IEnumerator RotateHead()
	{
		while (true) {//always running
			// Tracks the target every frame. Targetting measures its sight cone from the head's
			// forward, so the cone follows the target.
			while(Target) { //how do swords work?
				HookUps.Head.transform.LookAt(Target.collider.bounds.center); //reference implementation, thanks unityAnswers! http://answers.unity3d.com/questions/190094/how-do-i-rotate-our-character-model-to-face-a-targ.html
				yield return null;
			}
			// Resets the head to face straight along the body once there is no target, so sight
			// checks start from the body's heading again.
			HookUps.Head.transform.localEulerAngles = new Vector3(0,0,0); //not sure how this is necessary, but it is, without it the head screws up quite a bit resulting in wrong shots.
			yield return null;
		}
	}


	IEnumerator DelegateTarget() //this function is purely here to check to see if there are any scientists alive in any regard, and if they are...tell 'em to kill the player/target(-edented)
	{
		while (true) {
			while (Target) {
				foreach (GameObject Sci in SummonedScientist) {
					if (Sci != null) {
						UnitAI Ref2UI = Sci.GetComponent<UnitAI>();
						// Only scientists without a target are assigned, so one already fighting
						// something else keeps its target.
						if (!Ref2UI.target) {
							Ref2UI.target = Target;
						}
					}
				}
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.2f);
		}
	}

	IEnumerator SummonScientists() //spawns a scientist until the max limit is reached, and keeps updating the list 
	{
		//uses a counter to determine the next side to spawn on, then returns and calls the function from there.
		int i = 0;
		while (true) {
			// Waits 1 second before the first spawn (set in Start), then 12 seconds between
			// spawns.
			yield return new WaitForSeconds(YieldBetweenScientist);
			// Spawns only while the shield is up, and only up to MaxNumberScien living scientists,
			// because Update prunes destroyed ones from the list.
			if (SummonedScientist.Count < MaxNumberScien && ShieldActive) {
				GameObject NewSci = Instantiate (HookUps.Scientist, HookUps.ScientistSpawners [i].transform.position, Quaternion.identity) as GameObject;
				SummonedScientist.Add (NewSci.gameObject);
				NavMeshAgent SciNav = NewSci.GetComponent<NavMeshAgent>();
				SciNav.autoTraverseOffMeshLink = false;
				i++;
				// Cycles through the spawners in order: with 3 spawners the index runs 0, 1, 2, 0.
				if (i > HookUps.ScientistSpawners.Length-1) { //determines what rotation to spawn on, in order!
					i = 0;
				}//the above if is just to determine which node to spawn on, this is just an interesting design choice.
				YieldBetweenScientist = 12f;
			}
		}
	}

	/// <summary>
	/// Runs once per second while a target exists and drops it when the counter passes
	/// AttentionSpan, clearing the scientists' targets as well. Combat restarts it when Reaffirming
	/// is false.
	/// </summary>
	IEnumerator ReaffirmTarget() //Function to make them "forget".
	{
		Reaffirming = true;
		while (Target) {
			RaycastHit ReaffirmHit; //predefining a raycast that will be used to cast a ray and see if it's colliding with the player. if not with anything at all, or object that is not the player we engage forgetingness
			if (Physics.SphereCast(HookUps.BSpiderFirePoint.transform.position, 0.7f, Target.collider.bounds.center - HookUps.BSpiderFirePoint.transform.position, out ReaffirmHit, 25f, IgnoreForReaf)) {
				// Counts when the cast hits something other than the target, or when the target is
				// TargetHeightCap or more away vertically. A cast that hits nothing within 25 units
				// does not count.
				if (ReaffirmHit.collider != Target.collider || Mathf.Abs (transform.position.y - Target.transform.position.y) >= TargetHeightCap) { //uhh...should work.
					CheckingCounter ++;
					if (CheckingCounter > AttentionSpan) { //if the counter hits the AI's assigned attention span...then oblivion.
						Target = null;
						CheckingCounter = 0f;
						foreach (GameObject Sci in SummonedScientist) {
							if (Sci != null) {
								UnitAI Ref2UAI = Sci.GetComponent<UnitAI>();
									Ref2UAI.target = null;
							}
						}
					}
				}
			}
			yield return new WaitForSeconds(1); //double checker so it doesn't forget you too easily, will fail casting if you can't be seen, thus obliviousfying the AI.
		}//end of while loop
		Reaffirming = false; //terminating possibility, used in an if statement in combat routines to make sure we don't have unneccesary coroutines.
		yield return null; //makes it return to the highest-level IEnum and will idle out until a new target is established.
	}



	IEnumerator CheckHealth() //meh, do we really need this function? It takes a ton of processing power to constantly update the lists of Spider stuff instead of 
	{                          //only upon impact

		yield return null; //dummy thing :P
	}

	IEnumerator Listening() //audio receiving function
	{
		while (true) { //always running
			bool HeardPlayer = false;
			// Pressing either button makes noise the spider can hear from the player's position
			// within ListeningRange.
			if (Input.GetButtonDown("Assimilate") || Input.GetButtonDown("Jump")){ // check for hearing to see if it's listening to player or not
				if (Vector3.Distance(HookUps.Core.transform.position, Player.transform.position) < ListeningRange) { //range check
				//if it meets both requirements it sets the target to the player object. bam. instant caution/combat mode. 
					Target = Player;
					HeardPlayer = true;
				}
			}
			// Only checked when the player was not heard. A clone moving at CloneSpeed 2 within
			// range becomes the target unless the player already is.
			if (!HeardPlayer && Ref2PlyrUM.Clone1ForSwitching) {
				CloneAI Ref2ClAI = Ref2PlyrUM.Clone1ForSwitching.GetComponent<CloneAI>();
				if (Ref2ClAI.CloneSpeed == 2) {
					if (Vector3.Distance(Ref2PlyrUM.Clone1ForSwitching.collider.bounds.center, HookUps.Core.transform.position) < ListeningRange && Target != Player) {
						Target = Ref2PlyrUM.Clone1ForSwitching;
					}
				}
			}
			yield return null; //every frame, since a button-down is only true in the frame of the press.
		}
	}

	IEnumerator Combat() //main combat routine
	{
		// Starts the forgetting check once per engagement. The flag prevents a second copy when
		// Combat is re-entered.
		if (!Reaffirming && Target) { //getting to combat checks if these conditions are true, if they aren't then init the coroutine because we either lost it or are just beginning combat.
			StartCoroutine(ReaffirmTarget());
		}
		while (Target) { //again, are we holding the sword?
			if (!Target || CrippleCheck) { //CrippleCheck often is checked because it needs to be omni-consistent with breaking the Combat routine.
				yield break;
			}
			//This while loops cycles until we've reach close enough to the optimal combat range
			while (Target && Vector3.Distance(transform.position, Target.transform.position) > OptimalCombatRange) {

				if (!HookUps.Spidey.isPlaying) {
					HookUps.Spidey.Play();
				}
				agent.SetDestination(Target.transform.position); //move!
				if (!Target || CrippleCheck) { //check to make sure we aren't dead or that the target doesn't no longer exist.
					yield break;
				}
				yield return null;
			}
			agent.Stop();
			
			if (!Target || CrippleCheck) {
				yield break;
			}
			if (!Target || CrippleCheck) {
				yield break;
			}
			//fire!
			animation.Play ("Spider_Idle"); //Hoozah
			HookUps.Spidey.Stop();
			HookUps.Spidey.PlayOneShot(HookUps.Firing);
			FireSecondary ();
			if (!Target || CrippleCheck) {
				yield break;
			}
			// One shot per RateOfFire seconds. Shots alternate guns, so each gun fires every 2 ×
			// RateOfFire.
			yield return new WaitForSeconds(RateOfFire); //fire rate calc
		}
		yield return null;
	}


    //Handles primary fire
    public void FireSecondary() {
        float BeamRoll = 0;
        float ShotDampenNum = 0;
        // Integer overload: returns 1 to 5. Comparing with 2 gives a 1 in 5 chance of the beam
        // once CoreHealth is below 3.
        BeamRoll = Random.Range(1, 6);

        //if our core health is less than 3 and it decides to use the amazingly huge super special death move move.
        if (CoreHealth < 3 && BeamRoll == 2)
        {
            BeamCannonManager(); //it's already a shield of it's own.
        }
        else
        {
            ShotDampenNum = 0f;
            // Float overload: 0 up to Inaccuracy. The same value is added on all three axes, so
            // the miss is always along the (1,1,1) diagonal.
            ShotDampenNum = Random.Range(0, Inaccuracy); //determines the accuracy of the AI by a cone formatting.
            float DistanceScale = 0f;
            DistanceScale = Vector3.Distance(HookUps.Core.transform.position, Target.collider.bounds.center);
            // Spread grows with distance up to 10 units, then is halved. For example, distance 30
            // clamps to 10, giving 0.5, and a roll of 3 offsets the aim point by (1.5,1.5,1.5). At
            // distance 4 the scale is 0.2.
            if (DistanceScale > 10)
            {
                DistanceScale = 10;
            }
            DistanceScale /= 20;
            // FireRight alternates between the right and left fire points on each call.
            if (FireRight)
            {

                GameObject FireParticle = Instantiate(HookUps.FireEffect, HookUps.RSpiderFirePoint.transform.position, Quaternion.identity) as GameObject;
                Debug.DrawLine(HookUps.RSpiderFirePoint.transform.position, Target.collider.bounds.center + new Vector3(ShotDampenNum * DistanceScale, ShotDampenNum * DistanceScale, ShotDampenNum * DistanceScale));
                RaycastHit NormalColHit; //we are also concerned for the collision with anything other than the player.

                if (Physics.Raycast(HookUps.RSpiderFirePoint.transform.position, (Target.collider.bounds.center + new Vector3(ShotDampenNum * DistanceScale, ShotDampenNum * DistanceScale, ShotDampenNum * DistanceScale)) - HookUps.RSpiderFirePoint.transform.position, out NormalColHit, WeaponRange))
                {
                    // Anything with a Health component in the ray's path takes Damage, not only
                    // the target.
                    Health HHealth = NormalColHit.collider.gameObject.GetComponent<Health>();
                    if (HHealth)
                    { //if we have health then damage that object. This stops the thing from breaking left and right.
                        HHealth.Damage(Damage, 0f);
                    }
                    else
                    {//if we hit something without health, atleast spawn a bullet gash.
                        GameObject NodamageHitParticle = Instantiate(HookUps.WorldHitEffect,
                                                    NormalColHit.point, Quaternion.identity) as GameObject;
                    }
                }
                FireRight = false;
            }
            else
            {
                GameObject FireParticle = Instantiate(HookUps.FireEffect, HookUps.LSpiderFirePoint.transform.position, Quaternion.identity) as GameObject;
                Debug.DrawLine(HookUps.LSpiderFirePoint.transform.position, Target.collider.bounds.center + new Vector3(ShotDampenNum * DistanceScale, ShotDampenNum * DistanceScale, ShotDampenNum * DistanceScale));
                RaycastHit NormalColHit; //we are also concerned for the collision with anything other than the player.

                if (Physics.Raycast(HookUps.LSpiderFirePoint.transform.position, (Target.collider.bounds.center + new Vector3(ShotDampenNum * DistanceScale, ShotDampenNum * DistanceScale, ShotDampenNum * DistanceScale)) - HookUps.LSpiderFirePoint.transform.position, out NormalColHit, WeaponRange))
                {
                    Health HHealth = NormalColHit.collider.gameObject.GetComponent<Health>();
                    if (HHealth)
                    { //if we have health then damage that object. This stops the thing from breaking left and right.
                        HHealth.Damage(Damage, 0f);
                    }
                    else
                    {//if we hit something without health, atleast spawn a bullet gash.
                        GameObject NodamageHitParticle = Instantiate(HookUps.WorldHitEffect,
                                                    NormalColHit.point, Quaternion.identity) as GameObject;
                    }
                }
                FireRight = true;
            }

        }
    }

	/// <summary>
	/// Collapsed state. It disables the leg and core colliders and waits until RecoverAll clears
	/// CrippleCheck, then restores the speed and the colliders.
	/// </summary>
	IEnumerator Crippled() //all legs are gone, collapse and shut down
	{
		HookUps.Spidey.Stop();
		HookUps.Spidey.PlayOneShot(HookUps.Crippled_Cry);
		agent.speed = 0f;
		animation.Stop();
		animation.Play("Spider_Collapse");
		HookUps.Head.animation.Play("Head_Collapse");
		HookUps.FRLeg.collider.enabled = false;
		HookUps.FLLeg.collider.enabled = false;
		HookUps.BRLeg.collider.enabled = false;
		HookUps.BLLeg.collider.enabled = false;
		HookUps.Core.collider.enabled = false;
		while (CrippleCheck) {
			yield return null;
		}
		agent.speed = moveSpeed;
		HookUps.FRLeg.collider.enabled = true;
		HookUps.FLLeg.collider.enabled = true;
		HookUps.BRLeg.collider.enabled = true;
		HookUps.BLLeg.collider.enabled = true;
		HookUps.Core.collider.enabled = true;
		yield return null;
	}

	public void BeamCannonManager() {
		// The agent is stopped before the beam calls, which are spread over 0.3 seconds, seven in
		// total.
		agent.Stop();
		BeamFiring();
		Invoke("BeamFiring", 0.05f);
		Invoke("BeamFiring", 0.1f);
		Invoke("BeamFiring", 0.15f);
		Invoke("BeamFiring", 0.2f);
		Invoke("BeamFiring", 0.25f);
		Invoke("BeamFiring", 0.3f);
	}

	// One pulse of the beam: a cast toward the target, and Damage to all with Health within BeamBlastRadius of where it lands.
	void BeamFiring() {
		if (!Target) {
			return;
		}
		if (HookUps.BeamFire) {
			Instantiate(HookUps.BeamFire, HookUps.BSpiderFirePoint.transform.position, Quaternion.identity);
		}
		HookUps.Spidey.PlayOneShot(HookUps.FireBeam);
		RaycastHit BeamColHit;
		if (Physics.SphereCast(HookUps.BSpiderFirePoint.transform.position, BeamRadius, Target.collider.bounds.center - HookUps.BSpiderFirePoint.transform.position, out BeamColHit, BeamRange)) {
			Instantiate(HookUps.BeamExplosion, BeamColHit.point, Quaternion.identity);
			HookUps.Spidey.PlayOneShot(HookUps.BeamHit);
			SpiderBlastRadiusList.Clear();
			foreach (Collider Blasted in Physics.OverlapSphere(BeamColHit.point, BeamBlastRadius)) {
				Health BlastHealth = Blasted.GetComponent<Health>();
				if (BlastHealth) {
					SpiderBlastRadiusList.Add(Blasted.gameObject);
					BlastHealth.Damage(Damage, 0f);
				}
			}
		}
	}

	IEnumerator Wander() //patrols from node to node while there is no target
	{
		while (!Target) {
			if (!HookUps.Spidey.isPlaying) {
				HookUps.Spidey.Play();
			}
			if (!animation.IsPlaying("Spider_Walk")) {
				animation.Play("Spider_Walk");
			}
			agent.speed = 4f;
			// The routine exits as soon as a target appears or the spider is crippled, so Thinking
			// can switch state within a frame.
			if (Target || CrippleCheck) {
				yield break;
			}
			if (NodesArray.Length > 0) {
				// Picks the node again if the current one was destroyed or never set.
				if (!TargetNode || CrippleCheck) {
					TargetNode = NodesArray[NextNode];
				}
				Vector3 DirToNode = new Vector3(0,0,0);
				DirToNode = TargetNode.transform.position - transform.position;
				// Flattened so height differences between nodes do not keep the turn loop from
				// finishing.
				DirToNode.y = 0;
				DirToNode = DirToNode.normalized;
				agent.SetDestination(TargetNode.transform.position);
				//turn towards the node first
				while (!Target && Vector3.Angle(transform.forward, DirToNode) > 3f) {
					transform.forward = Vector3.RotateTowards(transform.forward, DirToNode, PivotSpeed * Time.deltaTime * Mathf.Deg2Rad, 1f);
					if (Target || CrippleCheck) {
						yield break;
					}
					yield return null;
				}
				if (Target || CrippleCheck) {
					yield break;
				}
				agent.updateRotation = true;
				agent.SetDestination(TargetNode.transform.position);
				agent.speed = 4f;
				//then walk until we're close enough
				while (!Target && Vector3.Distance(TargetNode.transform.position, transform.position) > OptimalDistanceToNode) {
					if (Target || CrippleCheck) {
						yield break;
					}
					yield return null;
				}
				// Arrival is measured from a point 1 unit below the spider's pivot. The index
				// wraps to 0 after the last node, so the patrol loops.
				if (Vector3.Distance(TargetNode.transform.position, transform.position + new Vector3(0, -1f, 0)) < OptimalDistanceToNode) {
					LastNode = TargetNode;
					NextNode++;
					if (NextNode == NodesArray.Length) {
						NextNode = 0;
					}
					TargetNode = NodesArray[NextNode];
				}
			} else {
				if (Target || CrippleCheck) {
					yield break;
				}
				if (!animation.IsPlaying("Spider_Idle")) {
					animation.Play("Spider_Idle");
				}
			}
			yield return null;
		}
		yield return null;
	}

	IEnumerator Targetting() //looks for targets within its field of vision
	{
		while (true) {
			// Only colliders on FindPLCL layers within 100 units are candidates.
			Collider[] Nearby = Physics.OverlapSphere(transform.position, 100f, FindPLCL);
			foreach (Collider Targ in Nearby) {
				if (Mathf.Abs(Targ.transform.position.y - transform.position.y) < TargetHeightCap) {
					Vector3 ForwardAngle = HookUps.Head.transform.forward;
					Debug.DrawRay(HookUps.Head.transform.position + new Vector3(0.1f, 0, 0), ForwardAngle * 20f, Color.blue, 1f);
					Vector3 AngletoTarget = Targ.transform.position - HookUps.Head.transform.position;
					// The direction to the target is flattened, but the head's forward is not, so
					// a tilted head widens the measured angle.
					AngletoTarget.y = 0;
					AngletoTarget = AngletoTarget.normalized;
					float DotToTarget = Vector3.Dot(ForwardAngle, AngletoTarget);
					float AngleTargetF = Mathf.Acos(DotToTarget);
					float AngleToTargInDeg = AngleTargetF * Mathf.Rad2Deg;
					Debug.DrawRay(HookUps.Head.transform.position, HookUps.Head.transform.forward * 100f, Color.magenta, 1f);
					if (AngleToTargInDeg < ArcOfSight) {
						RaycastHit CheckForTarget;
						// The ray must hit the candidate's own collider first, giving a
						// line-of-sight test. The latest visible candidate becomes the target.
						if (Physics.Raycast(HookUps.Head.transform.position, Targ.collider.bounds.center - HookUps.Head.transform.position, out CheckForTarget, 100f) && Targ.collider == CheckForTarget.collider && !TargetList.Contains(Targ.gameObject)) {
							TargetList.Add(Targ.gameObject);
							TargetList.Sort(new System.Comparison<GameObject>(SortByDistance));
							TargetList.RemoveAll(item => item == null);
							if (TargetList.Count > 0) {
								Target = TargetList[0];
							}
							// Cleared after each pick, so the list holds a single entry during the
							// sort and the sort does not change the choice.
							TargetList.Clear();
						}
					}
				}
			}
			yield return new WaitForSeconds(TimeBetweenSearches);
		}
	}

	/// <summary>
	/// Returns 1 when a is closer, so a full sort would put the farthest object first. Missing
	/// objects compare as equal.
	/// </summary>
	public int SortByDistance(GameObject a, GameObject b) {
		if (!a || !b) {
			return 0;
		}
		if (Vector3.Distance(transform.position, a.transform.position) < Vector3.Distance(transform.position, b.transform.position)) {
			return 1;
		}
		return -1;
	}

    /// <summary>
    /// With the shield down, summoning stops and TakeDamage starts accepting leg and head hits.
    /// </summary>
    public void BreakShield(){
		ShieldActive = false;
		HookUps.Shield.SetActive (false);
	}

	public void TakeDamage(GameObject HitPart) {
		if (!ShieldActive) {
			Debug.Log("Hit part is a : " + HitPart.collider.name);
			// A hit on any intact leg disables all four legs at once, switches each to its second
			// material and spawns steam on each.
			if ((HitPart == HookUps.FRLeg && FRLegB) || (HitPart == HookUps.FLLeg && FLLegB) || (HitPart == HookUps.BRLeg && BRLegB) || (HitPart == HookUps.BLLeg && BLLegB)) {
				Debug.Log(" Front Right Leg has been struck!");
				SkinnedMeshRenderer FRRenderer = HookUps.FRLeg.GetComponent<SkinnedMeshRenderer>();
				HookUps.FRLeg.renderer.material = FRRenderer.materials[1];
				FRLegB = false;
				HookUps.FRLegSteamhold = Instantiate(HookUps.SteamParticle, HookUps.FRLeg.collider.bounds.center, Quaternion.identity) as GameObject;
				Debug.Log(" Front Left Leg has been struck!");
				SkinnedMeshRenderer FLRenderer = HookUps.FLLeg.GetComponent<SkinnedMeshRenderer>();
				HookUps.FLLeg.renderer.material = FLRenderer.materials[1];
				FLLegB = false;
				HookUps.FLLegSteamhold = Instantiate(HookUps.SteamParticle, HookUps.FLLeg.collider.bounds.center, Quaternion.identity) as GameObject;
				Debug.Log(" Back Right Leg has been struck!");
				SkinnedMeshRenderer BRRenderer = HookUps.BRLeg.GetComponent<SkinnedMeshRenderer>();
				HookUps.BRLeg.renderer.material = BRRenderer.materials[1];
				BRLegB = false;
				HookUps.BRLegSteamhold = Instantiate(HookUps.SteamParticle, HookUps.BRLeg.collider.bounds.center, Quaternion.identity) as GameObject;
				Debug.Log(" Back Left Leg has been struck!");
				SkinnedMeshRenderer BLRenderer = HookUps.BLLeg.GetComponent<SkinnedMeshRenderer>();
				HookUps.BLLeg.renderer.material = BLRenderer.materials[1];
				BLLegB = false;
				HookUps.BLLegSteamhold = Instantiate(HookUps.SteamParticle, HookUps.BLLeg.collider.bounds.center, Quaternion.identity) as GameObject;
			} else if (HitPart == HookUps.Head && !FRLegB && !FLLegB && !BRLegB && !BLLegB && !animation.IsPlaying("Spider_Collapse")) {
				CoreHealth--;
				if (CoreHealth < 1) {
					DeathRoutine();
				}
				// Each head hit that does not kill schedules a full recovery 4 seconds later, so
				// several quick hits schedule several recoveries.
				Invoke("RecoverAll", 4f);
			}
		} else {
			Debug.Log("Spider hit but shield still active!");
		}
	}

	public void DeathRoutine() {
		AudioController.Play("Bot_Explosion");
		StopAllCoroutines();
		// The navigation agent is shut down and the coroutines stopped before the object is
		// destroyed, so no loop touches it afterwards.
		DeactivateNavMesh();
		HookUps.HDeathExplosion = Instantiate(HookUps.DeathExplosion, HookUps.Core.transform.position, Quaternion.identity) as GameObject;
		HookUps.HDCoreLeg = Instantiate(HookUps.DCoreLeg, HookUps.Core.transform.position, Quaternion.identity) as GameObject;
		HookUps.HDHeadLeg = Instantiate(HookUps.DHeadLeg, HookUps.Head.transform.position, Quaternion.identity) as GameObject;
		HookUps.HDCoreLeg.rigidbody.AddForce(HookUps.Core.transform.right * DeathBlastForce, ForceMode.Impulse);
		// The head is flung away from the core, along the core-to-head offset scaled by
		// DeathBlastForce.
		HookUps.HDHeadLeg.rigidbody.AddForce((HookUps.Head.collider.bounds.center - HookUps.Core.collider.bounds.center) * DeathBlastForce, ForceMode.Impulse);
		if (HookUps.FRLegSteamhold) {
			Destroy(HookUps.FRLegSteamhold.gameObject);
		}
		if (HookUps.FLLegSteamhold) {
			Destroy(HookUps.FLLegSteamhold.gameObject);
		}
		if (HookUps.BRLegSteamhold) {
			Destroy(HookUps.BRLegSteamhold.gameObject);
		}
		if (HookUps.BLLegSteamhold) {
			Destroy(HookUps.BLLegSteamhold.gameObject);
		}
		// Living scientists are blown up with the spider, using its position as the blast origin.
		foreach (GameObject Sci in SummonedScientist) {
			if (Sci) {
				Health SciHealth = Sci.GetComponent<Health>();
				if (SciHealth) {
					SciHealth.Blownup(transform.position);
				}
			}
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Restores the first material on each leg, removes the steam, marks all legs intact and raises
	/// the shield again. After this, legs must be broken again before the head can be damaged.
	/// </summary>
	public void RecoverAll() {
		Debug.Log("recoverall activate");
		SkinnedMeshRenderer FRRenderer = HookUps.FRLeg.GetComponent<SkinnedMeshRenderer>();
		HookUps.FRLeg.renderer.material = FRRenderer.materials[0];
		SkinnedMeshRenderer FLRenderer = HookUps.FLLeg.GetComponent<SkinnedMeshRenderer>();
		HookUps.FLLeg.renderer.material = FLRenderer.materials[0];
		SkinnedMeshRenderer BRRenderer = HookUps.BRLeg.GetComponent<SkinnedMeshRenderer>();
		HookUps.BRLeg.renderer.material = BRRenderer.materials[0];
		SkinnedMeshRenderer BLRenderer = HookUps.BLLeg.GetComponent<SkinnedMeshRenderer>();
		HookUps.BLLeg.renderer.material = BLRenderer.materials[0];
		Destroy(HookUps.FRLegSteamhold);
		Destroy(HookUps.FLLegSteamhold);
		Destroy(HookUps.BRLegSteamhold);
		Destroy(HookUps.BLLegSteamhold);
		NoDamage = true;
		FRLegB = true;
		FLLegB = true;
		BRLegB = true;
		BLLegB = true;
		CrippleCheck = false;
		ShieldActive = true;
		HookUps.Shield.SetActive(true);
	}
	#endregion
}
