/*
 * Does the same as the left-hand version for the other hand. It switches the hand material to the
 * lightning texture on any listed input, scrolls it vertically from game time and restores Clear 3
 * seconds after the last input. Start also finds the object tagged Player.
 */
using UnityEngine;
using System.Collections;


public class ScrollRight : MonoBehaviour 
{
  public Material HandEffect;  
  private bool scrolleffect;
  
  
  public Texture Lightning;
  public Texture Clear;
  
  
  public GameObject Player;
  public ParticleEmitter LightningParticle;

  public float scrollSpeed = 2f;
 


  
   
  void Start()
  {
     // The Player field is replaced at start by the first object tagged Player, or by null if none
     // exists.
     Player = GameObject.FindGameObjectWithTag("Player");
     HandEffect.mainTexture = Clear;
     
     
     
  }
    
  void Update()
  {
    LightningParticle.Emit(500);
    // Axes count on every frame they sit above 0.01, while buttons, keys and mouse clicks count
    // only on their press frame.
    if (Input.GetAxis ("Assimilate") > 0.01f || Input.GetAxis ("Fragment") > 0.01f || Input.GetButtonDown ("Flux") 
			|| Input.GetButtonDown ("Defragment")|| Input.GetButtonDown ("Recall")|| Input.GetKeyDown(KeyCode.R) 
			|| Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Q) || Input.GetMouseButtonDown(0) 
			|| Input.GetMouseButtonDown(1) )
    {
       HandEffect.mainTexture = Lightning;
       scrolleffect = true;	
	   // Each press restarts the timer, so the texture clears 3 seconds after the last one.
	   StopCoroutine("StopTimer");
	   StartCoroutine("StopTimer");	
    }
    
    
    
    if (scrolleffect == true)
    {
	   // The offset at a scrollSpeed of 2 at time 10 is 20.
	   float offset = Time.time * scrollSpeed;
	   HandEffect.SetTextureOffset ("_MainTex", new Vector2(0, offset));
    }
    
    
  }
  
  
     /// <summary>
     /// StopCoroutine by name only stops coroutines that were started by the same string, which is
     /// why both calls use "StopTimer".
     /// </summary>
     IEnumerator StopTimer()
    {
	   yield return new WaitForSeconds(3);
	   scrolleffect = false;
	   HandEffect.mainTexture = Clear;
    }
  
}
