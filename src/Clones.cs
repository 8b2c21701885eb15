/*
 * Spawns a clone where the main camera is looking and shows brief reticles when that fails.
 * ShadowMakeWithCam casts from the camera within CloneRange: a valid hit sets SpawnLocation and a
 * quarter-turn rotation and instantiates ShadowWithCam1, a CantSpawn surface raises OutOfRange2,
 * and a miss raises OutOfRange. Update turns those flags into timed reticle flags that OnGUI draws
 * at screen centre. PlayerSRef is set in Start from Player and is needed by every spawn.
 */
using UnityEngine;

public class Clones : MonoBehaviour {

	public GameObject Shadow;
	public GameObject Player;
	public GameObject ShadowWithCam;
	public GameObject ShadowWithCam1;
	public GameObject ShadowWithCam2;
	public GameObject ShadowWithCam3;
	public GameObject ShadowWithCam4;
	
	public GameObject Panel1;
	public GameObject Panel2;
	public GameObject Panel3;
	public GameObject Panel4;
	public GameObject newShadowwithcam1;
	public GameObject newShadowwithcam2;
	public GameObject newShadowwithcam3; 
	public GameObject newShadowwithcam4;
	public GameObject MainCamera;
	public GameObject Portal;
	public GameObject newPortal;
	public Texture RangeReticle;
	public Texture CantSpawnReticle;
	public bool ActiveShadow;
	public bool Active1;
	public bool Active2;
	public bool Active3;
	public bool Active4;
	public bool OutOfRange;
	public bool ShowReticle;
	public bool OutOfRange2;
	public bool ShowReticle2;
	public bool runonce = true;
	
	public Camera MainScreenTurnOn;
	public int ClonewCamcount;
	public float CloneRange = 2.0f;
	public float ReticleCounter;
	public float ReticleCounter2;
	
	public LayerMask IgnoreforSpawn;
	public LayerMask SPWallMask;
	public Vector3 SpawnLocation;
	
	private UnitMain PlayerSRef;

// Use this for initialization
	void Start () 
	{
		MainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		PlayerSRef = Player.GetComponent<UnitMain>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A miss shows the range reticle for about 0.65 seconds, then clears itself; each new miss
		// restarts the timer at 0.
		if(OutOfRange)
		{
			ReticleCounter += Time.deltaTime;
			ShowReticle = true;
			if(ReticleCounter > 0.65f)
			{
				ShowReticle = false;
				ReticleCounter = 0;
				OutOfRange = false;
			}
		}
		// The can't-spawn reticle uses a shorter 0.25-second window, and its timer is not reset by
		// a repeat hit, so a repeat does not extend it.
		if(OutOfRange2)
		{
			ReticleCounter2 += Time.deltaTime;
			ShowReticle2 = true;
			if(ReticleCounter2 > 0.25f)
			{
				ShowReticle2 = false;
				ReticleCounter2 = 0;
				OutOfRange2 = false;
			}
		}
		
		// The object's layer is set back to 14 on every frame.
		gameObject.layer = 14;
	}
	
	public void ShadowMakeWithCam()
	{
		RaycastHit whatIhit;
		// Only layers in IgnoreforSpawn are tested, up to CloneRange units from the camera.
		if(Physics.Raycast(MainCamera.transform.position, MainCamera.transform.forward, out whatIhit, CloneRange, IgnoreforSpawn.value))
		{
			{
				if(whatIhit.collider.tag != "CantSpawn")
				{
					// Allow W clone to be spawned on other surfaces as wall
					if(whatIhit.collider.tag != "Scaffold")
					{
						// A normal with y below -0.75 is a mostly downward-facing surface such as
						// a ceiling, so the clone is pushed 2.2 units off it instead of 0.5.
						// Example: a hit at height 5 under a flat ceiling with normal (0,-1,0)
						// gives spawn height 2.8.
						if(whatIhit.normal.y < -0.75)
						{
							SpawnLocation = whatIhit.point + whatIhit.normal * 2.2f;
						}
						else{
							SpawnLocation = whatIhit.point + whatIhit.normal * 0.5f;
						}
					}
					else if(whatIhit.collider.tag == "Scaffold")
					{
						// Scaffold surfaces use the hit point itself with no offset.
						SpawnLocation = whatIhit.point;
					}
					
					// Rotate W clone to Face Wall ...
					Vector3 VectorToRotate;
					VectorToRotate = transform.rotation.eulerAngles;
					{
					Vector3 SnappedRotation;
					
					// Snaps this object's yaw to the nearest quarter turn, for example 100 degrees
					// gives 90 and 45.5 gives 90.
					if((VectorToRotate.y >= 0 && VectorToRotate.y <= 45) || (VectorToRotate.y > 315 && VectorToRotate.y <= 360))
					{
						SnappedRotation = new Vector3(0, 0 , 0);
					}
					else if(VectorToRotate.y > 45 && VectorToRotate.y <= 135)
					{
						SnappedRotation = new Vector3(0, 90, 0);
					}
					else if(VectorToRotate.y > 135 && VectorToRotate.y <= 225)
					{
						SnappedRotation = new Vector3(0 ,180, 0);
					}
					else if(VectorToRotate.y > 225 && VectorToRotate.y <= 315)
					{
						SnappedRotation = new Vector3(0 ,270, 0);
					}
					else
					{
						SnappedRotation =Vector3.zero;
					}
					
						// No clone is made while the player's Clone1ForSwitching is set, though
						// SpawnLocation is still updated.
						if(!PlayerSRef.Clone1ForSwitching)
						{
							newShadowwithcam1 = Instantiate (ShadowWithCam1, SpawnLocation, Quaternion.Euler(SnappedRotation)) as GameObject ;
						}
					}
				}
				else if(whatIhit.collider.tag == "CantSpawn")
				{
					OutOfRange2 = true;
				}
			}
		}

		else if(!Physics.Raycast(MainCamera.transform.position, MainCamera.transform.forward, out whatIhit, CloneRange, IgnoreforSpawn.value))
		{
			ReticleCounter = 0;
			OutOfRange = true;
		}
	}

    void OnGUI()
    {
        // The rect is 0.65 of the texture size, offset by half of that, so it is centred.
        Rect RectDisp = new Rect(Screen.width * 0.5f - RangeReticle.width * 0.325f, Screen.height * 0.5f - RangeReticle.height * 0.325f, RangeReticle.width * 0.65f, RangeReticle.height * 0.65f); ;
        if (ShowReticle)
            GUI.DrawTexture(RectDisp, RangeReticle);

        Rect RectDisp2 = new Rect(Screen.width * 0.5f - CantSpawnReticle.width * 0.325f, Screen.height * 0.5f - CantSpawnReticle.height * 0.325f, CantSpawnReticle.width * 0.65f, CantSpawnReticle.height * 0.65f);
        if (ShowReticle2)
            GUI.DrawTexture(RectDisp2, CantSpawnReticle);

    }
}
