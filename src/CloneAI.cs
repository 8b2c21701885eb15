/*
 * Drives a clone that the player steers: vertical d-pad input steps forward speed between 0 and 2,
 * horizontal input or arrow keys turn the goal heading in 90-degree steps, and the navigation
 * agent moves it along its facing each frame. With four clones, pressing Defragment starts a
 * delayed self-destruct that damages or unshields everything within BlastRadius, spawns effects
 * and removes the clone. CheckCanSeeSci marks a target as tagged when a ray reaches it unblocked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CloneAI : Unit 
{
    public float animSpeed = 1.0f;
    public float awareRange = 5.0f;

    private Vector3 startPosition = Vector3.zero;

    public GameObject RHand;

    public GameObject Player;
    public GameObject SuicideBlast;
    public GameObject SuicideRing;
    public GameObject SuicideRingLocation;
    public GameObject DeathComponent;
    public GameObject CloneNodeTarget;
    public GameObject Four_Clones_Spark;
    public GameObject SparkLocation;
    public GameObject BlackHole;
    public GameObject BlackHoleLocation;
    public LayerMask enemyMask;
    public LayerMask CloneNodeMask;
    private Animator anim;
    public bool BombReady = true;
    public float BlastRadius = 3.5f;
    public Health EnemyHealthScript;
    public UnitMain Ref2PlayerScript;
    public float h;
    public float v;
    public bool CanActivateBomb = true;
    private float CurrentDirection;
    private List<GameObject> InBlastRadius = new List<GameObject>();
    public List<GameObject> LocatedList = new List<GameObject>();
    public List<GameObject> CloneNodeList = new List<GameObject>();
    public float Distance;
    public int cloneNumber;
    public float CloneAwareRange = 20.0f;
    public string CloneNodeString;
    public float CloneSpeed;

    private Vector3 PlayerRot;
    private Vector3 NewRot;
    private Vector3 directionVector;

    private bool StandingClone;
    private bool DpadVert;
    private bool DpadDownH;
    private bool DpadDownV;

	// Use this for initialization
	public override void Start () 
	{
		RHand = GameObject.Find("player_Right_Hand");
        base.Start();
        // link to animator
        anim = GetComponent<Animator>();
        Player = GameObject.FindGameObjectWithTag("Player");
        Ref2PlayerScript = Player.GetComponent<UnitMain>();
        startPosition = transform.position;
        NewRot = transform.rotation.eulerAngles;
        StartCoroutine(FallToFind());

    }

    IEnumerator FallToFind()
    {
        yield return null;
    }

    // Update is called once per frame
    public override void Update () 
	{
        
        // While exactly four clones are available, a new spark instance is created at
        // SparkLocation on every frame.
        if(Ref2PlayerScript.ClonesAvailable == 4)
        {
            
            GameObject Clone4_Spark = (GameObject)Instantiate(Four_Clones_Spark, SparkLocation.transform.position, Quaternion.identity);
        }

                PlayerRot = transform.rotation.eulerAngles;

            // DpadVert latches after one step, so holding the d-pad changes speed only once; it
            // clears when the axis returns inside ±0.1. Example: at speed 2 another up press keeps
            // 2.
            if(Input.GetAxis("Vertical_xboxdpad") > 0.1f && !DpadVert)
            {
                DpadVert = true;
                CloneSpeed += 1;

                if (CloneSpeed > 2)
                    CloneSpeed = 2;
            }
            else if (Input.GetAxis("Vertical_xboxdpad") < -0.1f && !DpadVert)
            {
                DpadVert = true;
                CloneSpeed -= 1;

                if (CloneSpeed < 0)
                    CloneSpeed = 0;
            }

            if((Input.GetAxis("Vertical_xboxdpad") > -0.1f && Input.GetAxis("Vertical_xboxdpad") < 0.1f))
            {
                DpadVert = false;
            }

            // Same latch for turning, with a ±0.5 dead zone; each accepted press adds or subtracts
            // 90 degrees of goal yaw.
            if ((Input.GetAxisRaw("Horizontal_xboxdpad") > 0.5f || Input.GetKeyDown(KeyCode.RightArrow)) && !DpadDownH)
            {
                NewRot += new Vector3(0, 90, 0);
                DpadDownH = true;
            }
            else if ((Input.GetAxisRaw("Horizontal_xboxdpad") < -0.5f || Input.GetKeyDown(KeyCode.LeftArrow)) && !DpadDownH)
            {
                NewRot += new Vector3(0, -90, 0);
                DpadDownH = true;
            }
            else if (Input.GetAxisRaw("Horizontal_xboxdpad") > -0.5f && Input.GetAxisRaw("Horizontal_xboxdpad") < 0.5f)
            {
                DpadDownH = false;
            }

            // Wraps yaw into 0 to 360, for example -90 becomes 270 and 450 becomes 90.
            NewRot = new Vector3(NewRot.x, Mathf.Repeat(NewRot.y, 360), NewRot.z);

            directionVector = new Vector3(0, 0, CloneSpeed);
            // Moves along the clone's local forward axis at CloneSpeed units per second.
            agent.Move(transform.TransformDirection(directionVector) * Time.deltaTime);

            Quaternion GoalRotation = Quaternion.Euler(NewRot);
            // Eases toward the goal at five times frame time, then snaps once within 5 degrees so
            // the heading lands exactly on the quarter turn.
            transform.rotation = Quaternion.Slerp(transform.rotation, GoalRotation, Time.deltaTime * 5);

            if (Quaternion.Angle(transform.rotation, GoalRotation) < 5)
                {
                    transform.rotation = GoalRotation;
                }

            // CanActivateBomb blocks a second press until AD has run; BombReady stays false during
            // the delay.
            if (Input.GetButtonDown("Defragment") && !Ref2PlayerScript.Paused && Ref2PlayerScript.ClonesAvailable > 3 && BombReady == true && CanActivateBomb == true)
            {
                CanActivateBomb = false;
                SelfDestruct();
            }

        base.Update();
	}

    /// <summary>
    /// Casts from this clone's collider centre toward the target's, up to 200 units on all layers;
    /// only if the first thing hit is the target is its child Tagging component marked. White debug
    /// lines show attempts, green ones a clear line, for 4 seconds.
    /// </summary>
    public void CheckCanSeeSci(GameObject Scien)
    {
        Debug.DrawLine(collider.bounds.center, Scien.collider.bounds.center, Color.white, 4);
        RaycastHit SciCheck;
        
        if (Physics.Raycast(collider.bounds.center, Scien.collider.bounds.center - collider.bounds.center, out SciCheck, 200))
        {
            if (SciCheck.collider.gameObject == Scien)
            {
                Debug.DrawLine(collider.bounds.center, Scien.collider.bounds.center, Color.green, 4);
                Tagging ScientistScript = Scien.GetComponentInChildren<Tagging>();
                ScientistScript.TaggedByClone = true;
            
            }
        }
    }
    void SelfDestruct()
    {
        BombReady = false;
        RHand.animation.Play("RHand_Detonate");
        AudioController.Play("Flick_Open");
        AudioController.Play("Flick_Press");
        // Detonation is deferred 1.125 seconds through Invoke; the clone keeps moving meanwhile.
        Invoke("AD", 1.125f);
    }
	void AD()
	{
        BombReady = true;
		// The count is checked again at detonation time; only exactly four triggers the blast, and
		// a count above four falls through to the final reset.
		if (Ref2PlayerScript.ClonesAvailable == 4)
		{
			Debug.Log ("activating bomb");
			Ref2PlayerScript.ClonesAvailable = 0;
			Collider[] hitColliders = Physics.OverlapSphere(collider.bounds.center, BlastRadius, enemyMask);
			
			foreach (Collider hit in hitColliders)
			{
				Debug.Log("blast has hit : " + hit.name);
				
				// A hit tagged ShieldSphere breaks the shield of the object named
				// Shield_Spider_Boss; other hits are damaged only if they carry a Health
				// component, which receives the blast centre.
				if(hit.collider.tag == "ShieldSphere")
				{
					Debug.Log("Found a shield");
					GameObject ShieldBoss = GameObject.Find("Shield_Spider_Boss");
					SpiderAI Script = ShieldBoss.GetComponent<SpiderAI>();
					Script.BreakShield();
					continue;
				}
				else
				{ 
					Debug.Log("Tries to get health script");
					Health EnemyHealthScript = hit.GetComponent<Health>();
					if (EnemyHealthScript)
					{
						Debug.Log ("Find a health script");
						EnemyHealthScript.Blownup(collider.bounds.center);
						continue;
					}
				}
			}
			
			GameObject S_R = Instantiate(SuicideRing, SuicideRingLocation.transform.position, Quaternion.identity) as GameObject;
            
			GameObject Blast = Instantiate(SuicideBlast, transform.position, Quaternion.identity) as GameObject;
			
			GameObject B_H = Instantiate(BlackHole, BlackHoleLocation.transform.position, Quaternion.identity) as GameObject;
			AudioController.Play("Explosion");
            DeactivateNavMesh();
			Destroy( this.gameObject );// actual deletion of ai
		}
		else if(Ref2PlayerScript.ClonesAvailable < 4)
		{
			Debug.Log ("Insufficient Clones to activate Bomb!");
		}
        // Destroy takes effect after the current frame, so this still runs after a successful
        // blast.
        CanActivateBomb = true;
		
	}
}
