using UnityEngine;
using System.Collections;
using System.Collections.Generic; // needed for List<>
using System;

/// <summary>
/// Guard brain built on Unit. Think picks one behaviour coroutine at a time in priority order,
/// while LookForTargets, Observe, LaserSights and ReaffirmTarget run beside it and only set or
/// clear target, which every behaviour loop checks to hand control back.
/// </summary>
public class UnitAI : Unit {

	/// <summary>
	/// MEGACODE
	/// </summary>

	public float awareRange = 10f;
	public float AwareRangeTier2 = 2f;
	private float Distance = 0;
	private float tCheck = 45f;
	
	
	public float EnemyLOS = 80f; // leave this at 80 for maurvellous stealth fun times
	public float EnemyLOSTier2 = 120f; //Controls peripheral Vision
	

	public float LosingTarget = 0f;
	public float AttentionSpan = 1f;
	private float Knockback = 1f;
	public float DeadFriendDetectionRange = 5f;

	public float IdleTime = 0f;
	public float PodNumber = 0f;
	public int RanSoundClipNumber;
	public float TalkDelayMax = 10f;
	public float TalkDelay = 0f;
	public int NumberOfSounds = 4;

	public float AttentionCounter = 3f;
	public float OptimumRange = 8f;
	public float GALVILIN_TWEAK_THIS_ONE = 2f;
	public float ScientistHearing = 20f;
	public float SRX = 0; // These values get assigned in GenerateSpiderNumbers
	public float SRZ = 0;
	private int cloneNumber = 0;

	public int targetnode = 0; // Used for next node destination;
	private Vector3 startPosition = Vector3.zero;
	public int[] NodeNumberArray; // This creates the array for the tags we assign from the components pannel
	private float PreviousMultiplier = 0;

	public bool isScientist = false;
	public bool isShieldEnemy = false;
	private bool UppedThreat = false;
	public bool EnemyInAwareness = false;
	public bool Reaffirming = false;
	public bool IdleCommand = false;
	public bool CrossArms = false;
	public bool Fidget = false;
	public bool Talk = false;
	public bool TaggedByClone = false;
	public bool TestSci;
	private bool SortAgain = true;
	public bool CanSpecial = true;
	
	public GameObject target = null;
	public GameObject Player;
	public GameObject Node1Test;
	public GameObject DeathComponent;
	public GameObject SPNodeTarget;
	public GameObject ScannerOrigin;
	public GameObject ScannerEnd1;
	public GameObject ScannerObject1;
	public GameObject IdleNode; // Where are we idling?
	public GameObject SightedRag;
	public GameObject ClosestSPNode;
	public GameObject IdledAt;
	public Transform FirePoint;
	public GameObject PlayerHead;
	public GameObject TargetNodeGO; //this is the debug guy that should stop in front of cyborg between nodes

	public GameObject SpiderBoss;

	public AudioClip SciDialogue1;
	public AudioClip SciDialogue2;
	public AudioClip SciDialogue3;
	public AudioClip SciDialogue4;
	public AudioSource ScientAudSource;

	
	private Health EnemyHealthScript;

	public LayerMask enemyMask; // target layers
	public LayerMask NodeMask; // for raycasting hits with nodes; use this to grab them and shit;
	public LayerMask SPNodeMask; // use this for all the spider cyborgs
	public LayerMask RagMask; // use this for ragdolls in use soon
	public List<GameObject> targets = new List<GameObject>();
	public List<GameObject> NodesList = new List<GameObject>(); // This gets populated by the nodes we check on the components pannel
	public List<GameObject> VisitedNodes = new List<GameObject>(); // List for multiple nodes
	public List<GameObject> SPNodesList = new List<GameObject>(); // List for the cyborgs spider points
	private List<GameObject> InBlastRadius = new List<GameObject>();
	public List<GameObject> RagsList = new List<GameObject>(); // For use in the new ragdoll mechanic (overriding distracted stuff);
	public List<GameObject> EnemiesPostRagList = new List<GameObject>();

	private EnemyWeapon eweapon;
	public SpiderAI Ref2SPAI; // Reference to its SpiderBossAI;

	public Health MyHealth;

	//DEBUGGER
	public bool DebugDestination = false; // Toggle this to see if destinations are correct
	public bool ResetPath = false; // Copy desti pos, ResetPath True then the Reset Section below.

	public bool Jumpstart = true;

	/// <summary>
	/// START OF THE SCRIPT
	/// </summary>

	public override void Start() {
        base.Start();

		SpiderBoss = GameObject.Find("Shield_Spider_Boss");
		if (SpiderBoss) {
		Ref2SPAI = SpiderBoss.GetComponent<SpiderAI>();
		// With a spider boss present the inspector node list is emptied, so NodesList stays empty
		// and Wander falls through to the run-to-boss branch.
		System.Array.Resize(ref NodeNumberArray, 0);
		GenerateSpiderNumbers();
		}


		LosingTarget = 0f;
		MyHealth = GetComponent<Health>();
		ScientAudSource = GetComponent<AudioSource>();
		eweapon = GetComponentInChildren<EnemyWeapon>();
		FirePoint = transform.FindChild("Firepoint");
		PlayerHead = GameObject.Find("Head");




		// Each entry N is looked up by the tag "Node" + N; a tag with no object adds a null, which
		// Wander then dereferences.
		if (NodeNumberArray.Length > 0)
		{
			for (int i = 0; i < NodeNumberArray.Length; i++)
			{
				NodesList.Add(GameObject.FindGameObjectWithTag("Node" + NodeNumberArray[i]));
			}

			StartCoroutine(DistanceCalculator());

		}
		
		IdleTime = 0f;
		Player = GameObject.FindGameObjectWithTag("Player");
		startPosition = transform.position;

		StartCoroutine(LaserSights());
		StartCoroutine(Observe());

		if (SPNodesList.Count > 0)
		{
			StartCoroutine(SearchSPNodes());

		}

		StartCoroutine(LookForTargets());
		StartCoroutine(Think());
	}

	public override void Update() {
		// Rolled every frame so TalkCo always finds a value from 1 to NumberOfSounds; with the
		// default 4 that matches the four dialogue cases, and any value above 4 plays nothing.
		RanSoundClipNumber = UnityEngine.Random.Range(1, NumberOfSounds + 1);
		TalkDelay += Time.deltaTime;

		if (DebugDestination) {
			Debug.LogError(agent.destination);
		}

		if (DebugDestination)
		{
			Debug.Log("Do i even update?");
		}

		if (ResetPath) // DEBUGGER FOR AGENT VELOCITY OR WHATEVER
        {
			agent.SetDestination(transform.position + new Vector3(10f, 0f, 10f));
			ResetPath = false;
		}

		// Think clears Jumpstart on entry, so setting it starts exactly one more Think loop, which
		// runs beside any Think already going.
		if (Jumpstart) { // Whenever the AI is asleep at night, set this bool to true and he jumpstarts.
			StartCoroutine(Think());

		}

		base.Update();


	}
	/// <summary>
	/// Picks one of four corners 4 units off the boss on X and Z, e.g. a roll of 2 gives (4, 0,
	/// -4). Range(1, 5) on ints never returns 5, so the default case never runs.
	/// </summary>
	public void GenerateSpiderNumbers() // Give the scientists some spots to run to instead of just being stupid in the middle of the floor.
	{
		int GeneratedRemoteNumber = 0;
		GeneratedRemoteNumber = UnityEngine.Random.Range(1, 5);
		switch (GeneratedRemoteNumber)
		{
			case 1:
				{
					SRX = 4;
					SRZ = 4;
					break;
				}
			case 2:
				{
					SRX = 4;
					SRZ = -4;
					break;
				}
			case 3:
				{
					SRX = -4;
					SRZ = 4;
					break;
				}
			case 4:
				{
					SRX = -4;
					SRZ = -4;
					break;
				}
			default:
				{
					SRX = 5;
					SRZ = 5;
					break;
				}
		}
	}
	/// <summary>
	/// Priority runs combat, then idle, crossed arms, fidget, talk, wander. Each branch yields
	/// until its coroutine returns, so a flag set meanwhile is only seen on the next pass.
	/// </summary>
	IEnumerator Think() {
		Jumpstart = false;
		while (true) {
			if (DebugDestination)
			{
				Debug.Log("Do I even think?");
			}
			if (target) {
				yield return StartCoroutine(Combat());
			} else if (IdleTime > 0) { // Set Idle Time higher than zero to idle;
				yield return StartCoroutine(Idle());
			} else if (CrossArms) {
				yield return StartCoroutine(ArmsCrossed());
			} else if (Fidget) {
				yield return StartCoroutine(FidgetCo());
			} else if (Talk) {
				yield return StartCoroutine(TalkCo());
			} else if (!target) {
				yield return StartCoroutine(Wander());
			}

			yield return null;
		}
	}

	/// <summary>
	/// Every object tagged Scientist needs a UnitAI, since GetComponent's result is used without a
	/// check. FriendDead is also called on this unit itself.
	/// </summary>
	public void DeathScream() // Sends a distracting reaction to all other scientists nearby
	{
		GameObject[] Scientists = GameObject.FindGameObjectsWithTag("Scientist");
		foreach (GameObject go in Scientists) {
			UnitAI tempguy = go.GetComponent<UnitAI>();
			tempguy.FriendDead(PodNumber, transform.position, gameObject);
				
		}
					
	}

	/// <summary>
	/// Reacts only if the sender shares this pod and lies within DeadFriendDetectionRange. The ray
	/// starts 0.8 above the collider centre and must first hit the dead body's collider. A hit sets
	/// the player as target and stretches the reaffirm interval to 6 seconds.
	/// </summary>
	public void FriendDead(float SenderPodNumber, Vector3 DeadFriendLocation, GameObject DeadGuy ) // Check is on the Unit that dies, that scans for nearby living guys that see it, if so, call this function;
	{
		
		if (SenderPodNumber == PodNumber) {
			if (Vector3.Distance(DeadFriendLocation, transform.position) < DeadFriendDetectionRange) { //Raycast from sciguy towards the dead body
				RaycastHit DeadHit;
				Physics.Raycast(collider.bounds.center + new Vector3(0f,0.8f,0f), DeadGuy.transform.position - transform.position, out DeadHit, DeadFriendDetectionRange + 1f);
				if (DeadHit.collider == DeadGuy.collider) {
					target = Player; // So at this point we've established that the friendly is dead, and we have visual on him, now initiate sciguy response
					AttentionSpan = 6;
				}
			}
		}
	}

	/// <summary>
	/// Hands this unit's current target to every scientist in the same pod, this one included.
	/// </summary>
	public void CallForBackup() {
		GameObject[] Scientists = GameObject.FindGameObjectsWithTag("Scientist");
		foreach (GameObject go in Scientists) {
			UnitAI tempguy = go.GetComponent<UnitAI>();
			if (tempguy.PodNumber == PodNumber) {
				tempguy.target = target;
			}
		}
	}

	IEnumerator Wander()
	{

		while (true) {
			if (DebugDestination) {
				Debug.Log("in wander coroutine");
			}
			// CanSpecial false stops wandering entirely, and with no target Think re-enters Wander
			// every frame.
			if (target || !CanSpecial) {
				yield break;
			}
			agent.speed = 2f;
			if (NodesList.Count > 1) {
				if (isScientist) {
					animation.Play("Scientist_Walk");
				}
				// The next node index equals how many nodes have been visited, so nodes are walked
				// in list order. Clearing VisitedNodes once it holds them all wraps back to node
				// 0.
				targetnode = VisitedNodes.Count;
				
				if (MyHealth.health > 0) {
					agent.SetDestination(NodesList[targetnode].transform.position); // this gives him a fail errta safe while reading the scripts
				}

				TargetNodeGO = NodesList[targetnode]; // This object exists mainly for behavior debugging in the inspector

				// Arrival means within 1 unit of the node. The target and CanSpecial checks each
				// frame let combat take over mid-walk.
				while (Vector3.Distance(transform.position, NodesList[targetnode].transform.position) > 1f) { // find a way to increase the trigger area radious so sciguy count juust walk past, but maybe slower
					if (target || !CanSpecial) { // baaaaaad breaker!!!!!
						yield break;
					}
					yield return null;
				}
				if (!VisitedNodes.Contains(NodesList[targetnode])) { //this will make him visit the list without repeating, uness you specify the same one more than once in the inspector
					VisitedNodes.Add(NodesList[targetnode]); // Removing {}s here made it so if they fail a repeat they dont fail to continue in the script
				}
				if (VisitedNodes.Count >= NodesList.Count) { // only purpose in wander---- (for adding nodes to the list if u have more than 1)

					VisitedNodes.Clear();
					}

			}  else if (NodesList.Count == 1) { // CURRENT screwed up spot;
				if (target || !CanSpecial) { // baaaaaad breaker!!!!!
					yield break;
				}
				animation.Play("Scientist_Walk");

				if (MyHealth.health > 0) {
					agent.SetDestination(NodesList[0].transform.position); // this gives him a fail errta safe while reading the scripts
				}

					// Each wait checks for a target, so combat can take over mid-walk.
					while (Vector3.Distance(transform.position, NodesList[0].transform.position) > 1f) {
						if (target || !CanSpecial) { // baaaaaad breaker!!!!!
							yield break;
						}
						yield return new WaitForSeconds(1);
					}
					animation.Play("Scientist_Idle");
				yield return null;
			} else if (SpiderBoss && Ref2SPAI.CrippleCheck == false ) { // Spider boss: run to a spot around the boss
				if (DebugDestination)
				{
					Debug.Log("SpiderBoss Wander loop");
				}
				agent.speed = 4f;
				if (!animation.IsPlaying("Scientist_Run")) {
				animation.Play("Scientist_Run");
				}
				Vector3 Desti = new Vector3(0,0,0);
				Desti = SpiderBoss.transform.position + new Vector3(SRX, 0f, SRZ);

				if ( MyHealth.health > 1) {
					agent.SetDestination(Desti);
				}

				while (Vector3.Distance(transform.position, Desti) > 6.5f) {

					if (DebugDestination)
					{
						Debug.Log("Cycle loops : " + Vector3.Distance(transform.position, Desti));
					}
					if (target || !CanSpecial) { // baaaaaad breaker!!!!!
						yield break;

					}
					yield return null;
				}
			} else if (NodesList.Count == 0) {
					if (DebugDestination)
					{
						Debug.Log("do i get stuck in here?");
					}
					animation.Play("Scientist_Idle");
				if (MyHealth.health > 0) {
					agent.Stop();
				}
				
			}
			
			yield return null;
	}
}

	/// <summary>
	/// Counts IdleTime down by frame time after each yield; once it reaches zero the unit resumes
	/// walking. Unlike the other animation coroutines, finding a target does not end it early.
	/// </summary>
	IEnumerator Idle() // The stupid idle; set the variable Idletime higher than zero to get tha boy to stop being so damn animated;
	{
		while (IdleTime > 0f) {
			if (agent.enabled) {
				agent.Stop();
			}
			if (!animation.IsPlaying("Scientist_Idle")) {
				animation.Play("Scientist_Idle");
			}
			yield return null;

			IdleTime -= Time.deltaTime; // this is the counter
		}
		IdleCommand = false;
		animation.Play("Scientist_Walk");
		if (agent.enabled) {
			agent.Resume();
		}
		IdleTime = 0;
		yield return null;
	}

	IEnumerator ArmsCrossed() {
		animation.Play("Scientist_ArmsCrossed");
		// Holds the agent stopped for as long as the clip plays. Breaking on target leaves
		// CrossArms set, so this replays after combat. FidgetCo and TalkCo follow the same
		// pattern.
		while (animation.IsPlaying("Scientist_ArmsCrossed")) {
			if (agent.enabled) {
                agent.Stop();
			}
			if (target) { // Breaker - Stop
				yield break;
				}
			yield return null;
		}
		CrossArms = false;
		animation.Play("Scientist_Walk");
		if (agent.enabled) {
			agent.Resume();
		}
		yield return null;
	}

	IEnumerator FidgetCo() {
		animation.Play("Scientist_Fidget");
		while (animation.IsPlaying("Scientist_Fidget")) {
			if (agent.enabled) {
				agent.Stop();
			}
			if (target) { // Breaker - Stop
				yield break;
			}
			yield return null;
		}
		Fidget = false;
		animation.Play("Scientist_Walk");
		if (agent.enabled) {
			agent.Resume();
		}
		yield return null;
	}

	IEnumerator TalkCo()
	{

		animation.Play("Scientist_Talk");
		// Dialogue plays only when nothing else is playing on the source and more than
		// TalkDelayMax seconds have passed since the last line. The animation plays either way.
		if ( !ScientAudSource.isPlaying && TalkDelay > TalkDelayMax) {
			TalkDelay = 0;
			switch (RanSoundClipNumber) {
				case 1:
				{
						ScientAudSource.PlayOneShot(SciDialogue1, 1f);
						break;
				}
				case 2:
				{
						ScientAudSource.PlayOneShot(SciDialogue2, 1f);
						break;
				}
				case 3:
				{
						ScientAudSource.PlayOneShot(SciDialogue3, 1f);
						break;
				}
				case 4:
				{
						ScientAudSource.PlayOneShot(SciDialogue4, 1f);
						break;
				}
			}
		}


		while (animation.IsPlaying("Scientist_Talk")) {
			if (agent.enabled) {
				agent.Stop();
			}
			if (target) { // Breaker - Stop
				yield break;
				}
			yield return null;
		}

		Talk = false;
		animation.Play("Scientist_Walk");
		if (agent.enabled) {
			agent.Resume();
		}
		yield return null;
	}

	IEnumerator Combat() {
		// Reaffirming keeps a single ReaffirmTarget loop alive per unit, and ReaffirmTarget alone
		// clears target when sight is lost.
		if (!Reaffirming) { //this keeps them from calling the stupid coroutine 238472 times
			StartCoroutine(ReaffirmTarget());
		}

		CallForBackup();

		while (target) {


			if (eweapon) {
				Vector3 AngleAway = transform.position - target.transform.position;
				AngleAway.y = 0f;
				AngleAway = AngleAway.normalized;

				bool clearShot = false;
				// Computed 9 units away from the target but never used to move.
				Vector3 OptimalDestination = collider.bounds.center + (AngleAway * 9f); //spit out 9 units away
				OptimalDestination += new Vector3(0f, -1f, 0f);

				//Shroom Section
				Debug.DrawRay(FirePoint.transform.position,target.collider.bounds.center - FirePoint.transform.position, Color.green, 2f); // This is the real guy
                RaycastHit DunShootDesks;

				// clearShot records whether the first thing the fire ray hits has the target's name,
				// meaning a clear shot. A miss leaves collider null, which is no clear shot.
				Physics.Raycast(FirePoint.transform.position, target.collider.bounds.center - FirePoint.transform.position, out DunShootDesks, 100f); // This is the real guy
				if (!DunShootDesks.collider || DunShootDesks.collider.name != target.collider.name) {
					clearShot = false;
				} else {
					clearShot = true;
				}

				if (!target) { yield break; } // Breaker - Stop
				//Shroom Section

				float distance = Vector3.Distance(target.transform.position, transform.position);
				float centerDistance = Vector3.Distance(target.collider.bounds.center, collider.bounds.center);
				// && binds tighter than ||. So the chase goes on while out of weapon range, or
				// while the shot is blocked and the centres are more than 1.8 apart.
				while (distance > eweapon.range || clearShot == false && centerDistance > 1.8f) { // remove clearShot from this check if he has an issue;
					if (!target) { // Breaker - Stop
						yield break;
					}
					distance = Vector3.Distance(target.transform.position, transform.position);
					centerDistance = Vector3.Distance(target.collider.bounds.center, collider.bounds.center);
					//Shroom Section
					if (DunShootDesks.collider) {
						if (DunShootDesks.collider.name != target.collider.name) {
							clearShot = false;
						} else {
							clearShot = true;
						}
					}
					if (!target) { // Breaker - Stop
						yield break;
					}
					// This ray aims from the fire point, as the first check does.
					Physics.Raycast(FirePoint.transform.position, target.collider.bounds.center - FirePoint.transform.position, out DunShootDesks, 100f);
					//Shroom Section

					LosingTarget = 0;
					agent.speed = 4f;
					animation.Play("Scientist_Run");
					agent.updateRotation = true;

					if (MyHealth.health > 0) {
						agent.SetDestination(target.transform.position);
					}
					yield return null;
				}
				if (!target) { // Breaker - Stop
					yield break;
				}

				if (agent.enabled) {
					agent.Stop();
				}
				Vector3 targetDir = target.transform.position - transform.position;
				targetDir.y = 0;
				targetDir.Normalize();
				// Turns by hand with agent rotation off until within 15 degrees. turnSpeed is
				// degrees per second, converted to radians for RotateTowards.
				while (target && Vector3.Angle(transform.forward, targetDir) > 15f) {
					agent.updateRotation = false;
					transform.forward = Vector3.RotateTowards(transform.forward, targetDir, turnSpeed * Time.deltaTime * Mathf.Deg2Rad, 1.0f);
					if (!target) { // Breaker - Stop
						yield break;
					}
					yield return null;
				}

				if (!agent.updateRotation) {
					agent.updateRotation = true;
				}

				if (!target) { // Breaker - Stop
					yield break;
				}


				if (agent.enabled) {
					agent.Stop();
				}
				animation.Play("Scientist_Shoot");
				AudioController.Play("Enemy_Shoot");
				eweapon.Attack(Knockback); // Here is where Knockback power is plugged in
				// Polls every 0.2 s, so the next shot comes up to 0.2 s after the clip ends.
				while (animation.IsPlaying("Scientist_Shoot")) {
					yield return new WaitForSeconds(0.2f);
				}
			}

			yield return null;
		} //target
		yield return null;


	}

	/// <summary>
	/// Only runs while something is inside awareRange. A ragdoll within EnemyLOS degrees of facing
	/// makes the nearest enemy around it a candidate, taken as target if a ray toward it hits the
	/// enemy layer.
	/// </summary>
	IEnumerator Observe() { // this is for when the ai detects a floating layer around a ragdoll;

		while (true) {
			if (EnemyInAwareness) {
				Collider[] Rags = Physics.OverlapSphere(collider.bounds.center, awareRange, RagMask);
				foreach (Collider Rag in Rags) {

					Vector3 PosToNormalize = transform.forward;
					Vector3 AngleToNormalize = Rag.transform.position - transform.position;

					Vector3 Normalized1 = PosToNormalize.normalized;
					Vector3 Normalized2 = AngleToNormalize.normalized;

					float DotToRag = Vector3.Dot(Normalized1, Normalized2);
					float AngleToRag = Mathf.Acos(DotToRag);
					float AngleToRagDegrees = AngleToRag * Mathf.Rad2Deg;

					if (AngleToRagDegrees < EnemyLOS) {
						Collider[] EnemiesPostRag = Physics.OverlapSphere(Rag.collider.bounds.center, awareRange, enemyMask); // this gets all the enemies close to the ragdoll
             
						foreach (Collider epr in EnemiesPostRag)
						{
							if (!EnemiesPostRagList.Contains(epr.gameObject))
							{
								EnemiesPostRagList.Add(epr.gameObject);
							}
							
							EnemiesPostRagList.Sort(SortByDistance);

							targets.RemoveAll(item => item == null);
							GameObject PlausableTarget;
							PlausableTarget = EnemiesPostRagList[0];
							// The list is cleared after each pick, so every candidate is judged
							// alone and the last one to pass the ray check wins.
							EnemiesPostRagList.Clear(); // Was getting issue where sometiems there were extra items added then the distance check would fail
                        
							if (Physics.Raycast(collider.bounds.center, PlausableTarget.collider.bounds.center - collider.bounds.center, awareRange * 1.5f, enemyMask))
							{
								target = PlausableTarget;
							}
						}
					}
				}
			}
			yield return null;
		}	
	}

	void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint hit in collision.contacts)
		{
			Debug.DrawRay(hit.point, hit.normal, Color.white);
		}
	}

	/// <summary>
	/// Rechecks sight every AttentionSpan seconds. A sphere-cast that hits something other than the
	/// target, or nothing within awareRange, adds one miss, and AttentionCounter misses in a row (3
	/// by default) drop the target.
	/// </summary>
	IEnumerator ReaffirmTarget() {
		Reaffirming = true;
		while (target) {
			RaycastHit ReaffirmHit;
			if (Physics.SphereCast(ScannerOrigin.transform.position, .7f, target.collider.bounds.center - ScannerOrigin.transform.position, out ReaffirmHit, awareRange, enemyMask))
            {
				// Alarm sounds start only if not already playing, so repeated checks don't stack
				// them.
				if (target && target == Player) {
					if (!AudioController.IsPlaying("Scientist_Alert_v1"))
                    {
						AudioController.Play("Scientist_Alert_v1");
					}
					if (!AudioController.IsPlaying("Station_Alerted"))
					{
						AudioController.Play("Station_Alerted");
					}
					if (!AudioController.IsPlaying("Station_Alarm"))
					{
						AudioController.Play("Station_Alarm");
					}
				}
			}

                if (ReaffirmHit.collider == target.collider) {
					
					Vector3 PosReaf = transform.forward;
					Vector3 AngleToTarget = target.transform.position - transform.position;

					Vector3 Normalized1r = PosReaf.normalized;
					Vector3 Normalized2r = AngleToTarget.normalized;

						float DotToReaf = Vector3.Dot(Normalized1r, Normalized2r);
						float AngleToReafRad = Mathf.Acos(DotToReaf);
						float ReafDegrees = AngleToReafRad * Mathf.Rad2Deg;
					
					// A hit that is out of the cone or too far off in height neither resets nor
					// adds a miss.
					if (ReafDegrees < EnemyLOS) {
					if (Mathf.Abs(transform.position.y - target.transform.position.y) < GALVILIN_TWEAK_THIS_ONE) {
						LosingTarget = 0;
							}
                    }
                }
                else {
					
					LosingTarget+= 1;
					if (LosingTarget >= AttentionCounter) {
						target = null;
						LosingTarget = 0;
						Reaffirming = false; // Reset this, so that when a new target is acquired, it will be redone/reaffirmed
						yield break;
					}
				}
			yield return new WaitForSeconds(AttentionSpan);
		}
		Reaffirming = false; // Reset this, so that when a new target is acquired, it will be redone/reaffirmed
			yield return null;

		}

	IEnumerator LaserSights() {
		while (true) {
			Vector3 ScannerAngle = ScannerOrigin.transform.position - ScannerEnd1.transform.position;
			ScannerAngle = ScannerAngle.normalized;

			RaycastHit Scanner1;
			Physics.Raycast(ScannerOrigin.transform.position, transform.forward, out Scanner1, 20);
			float ScannerDistance = Scanner1.collider ? Vector3.Distance(Scanner1.point, ScannerOrigin.transform.position) : 20;
			float ScannerObject1LengthMultiplier = 0;
			// Beam length as a fraction of the 20-unit ray, e.g. a hit at 10 gives 0.5. A miss
			// counts as the full 20 units.
			ScannerObject1LengthMultiplier = ScannerDistance / 20;

			ScannerObject1.transform.localScale = new Vector3(((ScannerObject1LengthMultiplier - PreviousMultiplier) * 0.75f), 1f, 1f);

			if (ScannerObject1.transform.localScale.x > awareRange) {
				ScannerObject1.transform.localScale = new Vector3(20f, 0f, 0f);
			}

			yield return null;


		}
	}

	IEnumerator SearchSPNodes()
	{
		yield return null;
	}

	private void PlayerKilled(){
		target = null; //remove player target reference when player is dead
	}

	/// <summary>
	/// Polls every 0.1 s. A target must be within GALVILIN_TWEAK_THIS_ONE of height and inside
	/// EnemyLOS degrees, or inside EnemyLOSTier2 degrees when closer than AwareRangeTier2.
	/// </summary>
	IEnumerator LookForTargets() {
		while (true) {
			Collider[] enemies = Physics.OverlapSphere(transform.position, awareRange, enemyMask);

			if (enemies.Length > 0) {
				EnemyInAwareness = true;
			} else if (enemies.Length < 1) {
				EnemyInAwareness = false;
			}
			foreach (Collider enemy in enemies) {
				if (Mathf.Abs(transform.position.y - enemy.transform.position.y) < GALVILIN_TWEAK_THIS_ONE) {
					//NEW FOR THE FIELD OF VISION SENSEHORR
					Vector3 PosToNormalize = transform.forward;
					Vector3 AngleToNormalize = enemy.transform.position - transform.position; // THE TARGET

					Vector3 Normalized1 = PosToNormalize.normalized;
					Vector3 Normalized2 = AngleToNormalize.normalized;

					float DotToEnemy = Vector3.Dot(Normalized1, Normalized2);
					float AngleToEnemy = Mathf.Acos(DotToEnemy);
					float AngleToEnemyDegrees = AngleToEnemy * Mathf.Rad2Deg;

					if (AngleToEnemyDegrees < EnemyLOS || AngleToEnemyDegrees < EnemyLOSTier2 && Vector3.Distance(enemy.transform.position, transform.position) < AwareRangeTier2)
					{
						RaycastHit CheckHit;
						// Aims 0.8 above the enemy centre. The mask sits in the distance slot of
						// this overload, so it is read as a float distance and no layer mask is
						// applied.
						if (Physics.SphereCast(ScannerOrigin.transform.position, 0.1f, ((enemy.collider.bounds.center + new Vector3(0f, .8f, 0f)) - ScannerOrigin.transform.position).normalized, out CheckHit, enemyMask) && (enemy.collider == CheckHit.collider  && !targets.Contains(enemy.gameObject)))
						{
							targets.Add(enemy.gameObject);
							targets.Sort(SortByDistance);
							targets.RemoveAll(item => item == null);
							if (targets.Count > 0) {
								target = targets[0];
							}
							targets.Clear();
							UnitMain PlayerScriptRef;
							PlayerScriptRef = target.GetComponent<UnitMain>();
							// Raises the player's threat once per unit for its whole life.
							if (UppedThreat == false && target == Player) {
								UppedThreat = true;
								PlayerScriptRef.UpThreat();
							}
						}
					}
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Never returns 0 for distinct objects at equal distance, so the order is not consistent; list
	/// sort only needs the nearest first here.
	/// </summary>
	private int SortByDistance(GameObject a, GameObject b) { // Sorts the closest first
		if ( a == null || b == null) {
			return 0;
		}
		float distanceA = Vector3.Distance(gameObject.transform.position, a.transform.position);
		float distanceB = Vector3.Distance(gameObject.transform.position, b.transform.position);
		if (distanceA > distanceB) {
			return 1;
		}
		return -1;
	}

	/// <summary>
	/// Runs once and yields; Distance is set here and never read.
	/// </summary>
	IEnumerator DistanceCalculator () {
		if (NodesList.Count > 0) {
			Distance = Vector3.Distance(transform.position, NodesList[targetnode].transform.position);
		}
		yield return null;
	}

	}
