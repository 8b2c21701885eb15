/*
 * Tracks hit points for the player, clones and scientists, and draws the player's damage overlays
 * and death screen. Damage lowers health, starts a hit-flash timer and, for the player, combat
 * mode. Update then regenerates player health, runs the flash timers and steps the death-screen
 * sequence, and OnGUI draws from the flags and counters Update leaves behind. Stomped,
 * Assassinated, Blownup and SlideKilled are separate kill paths that spawn a ragdoll or explode
 * the mesh, switch off the unit's nav mesh and destroy the object. Start must run first because it
 * caches the spawn pose and the component references these methods use.
 */
using UnityEngine;

public class Health : MonoBehaviour {

	public Texture HitFlash;
	public Texture HitFlashClone;
	public Texture BloodSplash;
	public Texture DeathBackground;

	/// <summary>
	/// counter measures how long the player's current hit flash has been showing, and fadecounter
	/// counts down to set its alpha in OnGUI.
	/// </summary>
	private float counter = 0f;
	private bool bDamaged = false;
	private bool bStartTimer = false;
	private float fAlpha = 0f;
	private float fDamageAlpha = 0f;
	public float Alpha;
	private float fadecounter = 1f;
	public float hittimer = 1f;
	public float HealthAlpha;
	
	
	/// <summary>
	/// These fields mirror the player flash fields above but drive the smaller clone flash.
	/// </summary>
	private float counterclone = 0f;
	private bool bDamagedclone = false;
	private bool bStartTimerclone = false;
	private float fAlphaclone = 0f;
	private float fDamageAlphaclone = 0f;
	private float fadecounterclone = 1f;
	public float hittimerclone = 1f;
	
	public float resetCounter = 0f;
	public float HealthFade = 0f;
	
	/// <summary>
	/// CombatTimer counts the seconds since the player was last damaged, and Combat stays true
	/// until it passes 6.
	/// </summary>
	public float CombatTimer = 0f;
	
	/// <summary>
	/// DeathTimer paces the death screen, which shows the three restart textures at 0.5, 1.0 and
	/// 1.5 seconds.
	/// </summary>
	public float DeathTimer = 0f;
	public float TimeUntilReset = 3f;
	public Texture Restart1Tex;
	public bool Restart1 = false;
	public Texture Restart2Tex;
	public bool Restart2 = false;
	public Texture Restart3Tex;
	public bool Restart3 = false;
	public bool DeathScreen = false;
	
	public float PlayerHealthMax = 3f;
	public float healthMax = 10f;
	public float health;
	public bool isPlayer = false;
	public bool isClone = false;
	public bool isScientist = false;
	public bool Combat = false;
	public bool Dead = false;
	
	public bool ShowGUI = true;
	
	public Quaternion SpawnRotation;
	
	public Quaternion PieceRotation;
	public GameObject RetractParticles;
	public GameObject DeathEffect;
	public GameObject hitEffect;

	public GameObject Player;
	
	public GameObject RagScientist;
	
	private Unit ReferenceToDeactivateNavMesh;
	private MeshExploder ReferenceToExploderScript;
	
	public Vector3 StartPoint;
	public GameObject FPSCamera;
	private MouseLook Ref2MouseLook;
	private MouseLook Ref2MouseLook2;
	private UnitMain PlayerSRef;
	
	private UnitAI UnitAiRef;
	
	// Use this for initialization
	void Start () {
	
		// The player's cap is set to 2 here, so any inspector value is replaced at startup.
		PlayerHealthMax = 2f;
		
		// The spawn position and rotation are saved so that a dying player can be put back where
		// it started.
		StartPoint = transform.position;
		fadecounter = hittimer;
		fadecounterclone = hittimerclone;
		Player = GameObject.FindGameObjectWithTag("Player");
		FPSCamera = GameObject.FindGameObjectWithTag("FPSCamera");
		
		if(Player){
			Ref2MouseLook2 = FPSCamera.GetComponent<MouseLook>();
			Ref2MouseLook = Player.GetComponent<MouseLook>();
			PlayerSRef = Player.GetComponent<UnitMain>();
		}
		ReferenceToDeactivateNavMesh = transform.GetComponent<Unit>();

		health = healthMax;
		ReferenceToExploderScript = GetComponentInChildren<MeshExploder>();
		
		UnitAiRef = GetComponent<UnitAI>();
		SpawnRotation = transform.rotation;
		
		ShowGUI = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Player regeneration runs at 1/8 per second all the time. Outside combat the block below
		// adds another 2 per second, for 2.125 per second in total.
		if(health != PlayerHealthMax && isPlayer)
		{
			health += Time.deltaTime / 8;
		}
		
		if(Combat){
			CombatTimer += Time.deltaTime;
			if(CombatTimer > 6)
			{
				CombatTimer = 0;
				Combat = false;
			}
		}
		if(Combat == false && health != PlayerHealthMax && isPlayer){
			health += Time.deltaTime * 2;
		}
		
		// Regeneration can overshoot, so player health is capped at PlayerHealthMax each frame.
		if (health > PlayerHealthMax && isPlayer) {
			health = PlayerHealthMax;
		}
		if (health <= 0) {
			health = 0;
		}
		
		if(bStartTimer){
			
			fadecounter -= Time.deltaTime;
			counter += Time.deltaTime;
		
		
			// The flash stays on for hittimer seconds after a hit and then switches itself off and
			// resets.
			if(counter <= hittimer){
				bDamaged = true;
			}
			else if(counter > hittimer){
				bDamaged = false;
				counter = 0;
				bStartTimer = false;
			}
			// The fade counter wraps back to hittimer if it runs out before the flash ends, so the
			// alpha never goes negative.
			if(fadecounter < 0){
				fadecounter = hittimer;
			}
		}
		
		if(bStartTimerclone){
			
			fadecounterclone -= Time.deltaTime;
			counterclone += Time.deltaTime;

			if(counterclone <= hittimerclone){
				bDamagedclone = true;
			}
			else if(counterclone > hittimerclone){
				bDamagedclone = false;
				counterclone = 0f;
				bStartTimerclone = false;
			}
			if(fadecounterclone < 0){
				fadecounterclone = hittimerclone;
			}
		}
		
		//DEATH
		if(Dead){
			// The three restart flags switch on cumulatively. After 2 seconds everything is
			// cleared, so the overlay disappears.
			DeathScreen = true;
			DeathTimer += Time.deltaTime;
			if(DeathTimer >= .50f)
			{
				Restart1 = true;
			}
			if(DeathTimer >= 1000 * .001f)
			{
				Restart2 = true;
			}
			if(DeathTimer >= 1500 * .001f)
			{
				Restart3 = true;
			}
			if(DeathTimer >= 2000 * .001f)
			{
				Restart1 = false;
				Restart2 = false;
				Restart3 = false;
				DeathScreen = false;
				DeathTimer = 0;
				Dead = false;
			}
		}
	}
		
    /// <summary>
    /// Every hit spawns the hit effect 1.5 units above the pivot. Health is floored at 0. Clones
    /// restart their own flash, while the player also enters combat and hears the hit sound. The
    /// knockback argument is not read.
    /// </summary>
    public void Damage(float damage, float knockback) {
		if (hitEffect != null) {
			Instantiate(hitEffect, (transform.position + new Vector3(0,1.5f,0)), transform.rotation);
		}
        health -= damage;
		if (health < 0) {
			health = 0;
		}
		if(isClone){
			bStartTimerclone = true;
			fadecounterclone = 1;
			fAlphaclone = 0;
			fDamageAlphaclone = 0;
		}
		else if(isPlayer){
			Combat = true;
			CombatTimer = 0;
			HealthFade = health;
			// The hit sound plays once per hit, not on each GUI pass of the flash.
			AudioController.Play("PlayerHit");
			bStartTimer = true;
			// The fade starts at 1 rather than at hittimer. With hittimer 1, the alpha reads 0.75
			// after a quarter second.
			fadecounter = 1;
			fAlpha = 0;
			fDamageAlpha = 0;
		}
			
		if (health <= 0) {
			
			if(isPlayer){
				// A dead player is not destroyed. The death screen starts, the player is moved
				// back to the spawn point and refilled, and Update later caps health at
				// PlayerHealthMax.
				Dead = true;
				PlayerSRef.DeathReset();
				transform.position = StartPoint + new Vector3(0f, 0.5f, 0f);
				
				transform.rotation = SpawnRotation;
				health = healthMax;
			}
			else{
				// A killed clone lowers the player's Threat count, which is kept from dropping
				// below 0.
				if(isClone == true)
				{
					PlayerSRef.Threat--;
					if(PlayerSRef.Threat < 0)
					{
						PlayerSRef.Threat = 0;
					}
				}
				ReferenceToDeactivateNavMesh.DeactivateNavMesh();
				Destroy(gameObject);
			}
		}
    }
	
	/// <summary>
	/// A stomp kills without checking the unit type. Each ragdoll body is pushed 350 units away
	/// from the player's collider centre.
	/// </summary>
	public void Stomped (){
		health = 0;
	    Vector3 FromStomp = this.collider.bounds.center - Player.collider.bounds.center;
		Vector3 Dir2Stomp = FromStomp.normalized;
		
		GameObject DeadScientist = Instantiate(RagScientist, transform.position, Quaternion.LookRotation(transform.forward)) as GameObject;
		Rigidbody[] Ragdoll = DeadScientist.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody R in Ragdoll){
			R.AddForce(Dir2Stomp * 350);
		}
		ReferenceToDeactivateNavMesh.DeactivateNavMesh();
		AudioController.Play("Enemy_Death");
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Clones are ignored here. Any other unit turns into a ragdoll thrown away from the player by
	/// the given force and plays its death scream.
	/// </summary>
	public void Assassinated(float force){
		
		if(!isClone){
			health = 0;
		
		    Vector3 FromAssassin = this.collider.bounds.center - Player.collider.bounds.center;
			Vector3 Dir2Assassin = FromAssassin.normalized;
			AudioController.Play("Enemy_Death");
			ReferenceToDeactivateNavMesh.DeactivateNavMesh();
			
			GameObject DeadScientist = Instantiate(RagScientist, transform.position, Quaternion.LookRotation(transform.forward)) as GameObject;
			Rigidbody[] Ragdoll = DeadScientist.GetComponentsInChildren<Rigidbody>();
			foreach(Rigidbody R in Ragdoll){
				R.AddForce(Dir2Assassin * force);
			}
			UnitAiRef.DeathScream();
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Only scientists react to a blast. Destroy takes effect at the end of the frame, so the
	/// ragdoll code below still runs. Each ragdoll body is pushed from the blast point, scaled by
	/// distance times 400.
	/// </summary>
	public void Blownup(Vector3 FromBlast){
		if(isScientist){
		health = 0;
		
		Debug.Log("I've been blown up. " + FromBlast );
		ReferenceToDeactivateNavMesh.DeactivateNavMesh();
		Destroy(gameObject);
			GameObject DeadScientist = Instantiate(RagScientist, transform.position, Quaternion.identity) as GameObject;
			if(DeadScientist){
				AutoDestroy Destroyer = DeadScientist.GetComponent<AutoDestroy>();
			if(Destroyer){
				Destroyer.RDDeathTime = .8f;
				}
			}
			
			Rigidbody[] Ragdoll = DeadScientist.GetComponentsInChildren<Rigidbody>();
			
			foreach(Rigidbody R in Ragdoll){
				R.AddForce((DeadScientist.collider.bounds.center - FromBlast)*400);
			}
			
		}		
	
	
	}
	
	/// <summary>
	/// Non-clones shatter through the child mesh exploder. Destruction is delayed by 0.1 seconds so
	/// the explosion can start first.
	/// </summary>
	public void SlideKilled(){
		
		if(isClone == false){
			health = 0;
			Debug.Log("SlideKilled");
			
			PieceRotation = Quaternion.AngleAxis(270f, Vector3.right);
			
			
			Tagging Tag_Script = GetComponentInChildren<Tagging>();
			ReferenceToDeactivateNavMesh.DeactivateNavMesh();
			ReferenceToExploderScript.Explode();
			AudioController.Play("Enemy_Death");
			Destroy(gameObject, 0.1f);
			
		}
		else{
			Debug.Log("Not an enemy");
		}
	}
	
	void OnGUI()
	{
		if(ShowGUI){
		float width = Screen.width;
		float height = Screen.height;
		
		if (isPlayer){
			if(bDamaged)
			{
				// The flash alpha follows the fade countdown and is clamped to 0–1 before the
				// full-screen texture is drawn.
				fAlpha = fadecounter / hittimer;
				fDamageAlpha = Mathf.Clamp(fAlpha, 0, 1);
				Color c = GUI.color;
				c.a = fDamageAlpha;
				GUI.color = c;
				Rect BloodFlash = new Rect(Screen.width * 0f, Screen.height * 0f, width, height);
				GUI.DrawTexture(BloodFlash, HitFlash, ScaleMode.StretchToFill);
				
				// Alpha is set back to 1 after each overlay so later GUI draws are not faded.
				c.a = 1.0f;
				GUI.color = c;
			}
			
			// The blood overlay darkens as health falls. With a cap of 2 and health of 0.5, the
			// alpha is (2−0.5)/2 = 0.75.
			Alpha = ((PlayerHealthMax - health) / PlayerHealthMax);
			HealthAlpha = Mathf.Clamp(Alpha, 0, 1);
			Color HealthColor = GUI.color;
			HealthColor.a = HealthAlpha;
			GUI.color = HealthColor;
			
			Rect HealthFlash = new Rect(Screen.width * 0f, Screen.height * 0f, width, height);
			GUI.DrawTexture(HealthFlash, BloodSplash, ScaleMode.StretchToFill);
			
			HealthColor.a = 1.0f;
			GUI.color = HealthColor;
		}
		
		if(isClone){
			if(bDamagedclone)
			{
				fAlphaclone = fadecounterclone / hittimerclone;
				fDamageAlphaclone = Mathf.Clamp(fAlphaclone, 0, 1);
				Color c = GUI.color;
				c.a = fDamageAlphaclone;
				GUI.color = c;
				// The clone flash fills only a corner box. On a 1920×1080 screen it sits at about
				// (84, 22) and is about 541×321 pixels.
				Rect BloodFlash = new Rect(Screen.width * 0.0437f * 1f, Screen.height * 0.02f, (width * .282f), (height * .297f));
				GUI.DrawTexture(BloodFlash, HitFlashClone, ScaleMode.StretchToFill);
				c.a = 1.0f;
				GUI.color = c;
			}
		}
		
		if(DeathScreen){
			Rect DeathFlash = new Rect(Screen.width * 0f, Screen.height * 0f, width, height);
			GUI.DrawTexture(DeathFlash, DeathBackground, ScaleMode.StretchToFill);
			
		}
		if(Restart1){
			Rect RestartFlash1 = new Rect(Screen.width * 0f, Screen.height * 0f, width, height);
			GUI.DrawTexture(RestartFlash1, Restart1Tex, ScaleMode.StretchToFill);
		}
		if(Restart2)
		{
			Rect RestartFlash2 = new Rect(Screen.width * 0f, Screen.height * 0f, width, height);
			GUI.DrawTexture(RestartFlash2, Restart2Tex, ScaleMode.StretchToFill);
		}
		if(Restart3)
		{
			Rect RestartFlash3 = new Rect(Screen.width * 0f, Screen.height * 0f, width, height);
			GUI.DrawTexture(RestartFlash3, Restart3Tex, ScaleMode.StretchToFill);
		}
		}
	}}
