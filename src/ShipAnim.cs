/*
 * Animates a ship according to the loaded level. In level 1 the ship flies along Z at 40 units per
 * second from a fixed start and jumps back every BetweenFlights seconds. In level 4, once the
 * OptionsManager clone reports GameComplete, this object backs away on a timeline and switches
 * fire and lens flare on and then off. Start turns both effects off first.
 */
using UnityEngine;


public class ShipAnim : MonoBehaviour 
{
    public float BetweenFlights = 25f;
	public GameObject Ship;
    public GameObject Options;
    public GameObject Fire;
    public GameObject Lensflare;

	public bool MoveShip;
	public bool EndFade;
	public float Counter;
	public float ShipZ;
	
    private OptionsManager Ref2Options;

	void Start () 
    {
		// The object is looked up by its clone name, so it is only found when it was spawned from
		// a prefab.
		Options = GameObject.Find("OptionsManager(Clone)");
		
		if(Options != null)
		{
		   Ref2Options = Options.GetComponent<OptionsManager>();
		}
	
		if(Fire != null)
		{
		   Fire.particleEmitter.emit = false;
		}
		
		if(Lensflare != null)
		{
           Lensflare.SetActive(false);
		}
			
			
        if (Application.loadedLevel == 1)
        {
			ShipZ = -104.01f;
		    Ship.transform.position = new Vector3(111.4f,10.7f,ShipZ);	
		}
    
    
        if (Application.loadedLevel == 3)
	    {
		    ShipZ = 70.64f;
	    }
		
	}
	
	void Update () 
	{
		
		if(Application.loadedLevel == 1)
		{
		Counter+= Time.deltaTime;
		// With BetweenFlights at 25 the ship covers about 40 × 25 = 1000 units before it snaps
		// back and the counter restarts.
		if(Counter >= BetweenFlights)
		{
			ShipZ = -104.01f;
		    Ship.transform.position = new Vector3(111.4f,10.7f,ShipZ);
			Counter = 0;
			MoveShip = false;
		}
		
		if (Counter < BetweenFlights)
		{
			// ShipZ adds up frame by frame, and the position is rebuilt from it with X and Y
			// fixed.
			ShipZ += Time.deltaTime * 40f;
			MoveShip = true;
		
			Ship.transform.position = new Vector3(111.4f,10.7f,ShipZ);
		    
		}
		}
		

        if (Application.loadedLevel == 4)
	    {
			if(Options != null)
            {
	           if (Ref2Options.GameComplete)
               { 
		           Counter+=Time.deltaTime;
		
		           // From 8 to 50 s the ship moves backward at 30 units per second. From 35 to 50 s,
		           // fire and flare are switched on every frame.
		           if(Counter < 50f && Counter > 8f)
			       {
				      // This moves the object the script is on, not the Ship field, along its own
				      // back direction.
				      transform.Translate(Vector3.forward*30f*Time.deltaTime*-1);
			       }
                   
			       
			       else if(Counter > 50f)
			       {
			       
                      Fire.particleEmitter.emit = false;
		              Lensflare.SetActive(false);
                      // Jumping to 100 keeps the counter past every window, so fire and flare
                      // stay off.
                      Counter = 100f;

			       }
			
			      // This check runs after the others, so from 35 to 50 seconds both effects are
			      // switched on again every frame.
			      if(Counter > 35f && Counter < 50f)
			      {
				      Fire.particleEmitter.emit = true;
		              Lensflare.SetActive(true);
			      }
		     }
	      }
        }
	}
}
