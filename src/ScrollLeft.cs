/*
 * Puts the lightning texture on the hand material when any listed input fires and scrolls it
 * vertically while active. A restartable coroutine puts the Clear texture back 3 seconds later.
 * Every frame it also asks the particle emitter for 500 particles.
 */
using UnityEngine;
using System.Collections;

public class ScrollLeft : MonoBehaviour 
{
	public Material HandEffect;  
	public float scrollSpeed = 2f;
	
	private bool scrolleffect;

	
	public Texture Lightning;
	public Texture Clear;
	public ParticleEmitter LightningParticle;
	
	
	void Start()
	{
		HandEffect.mainTexture = Clear;
	
		
		
	}
	
	void Update()
	{
		LightningParticle.Emit(500);
		// The two axes count when above 0.01, so they fire on every frame they are held. The
		// buttons and keys fire only on the frame they are pressed.
		if (Input.GetAxis ("Assimilate") > 0.01f || Input.GetAxis ("Fragment") > 0.01f || Input.GetButtonDown ("Flux") 
			|| Input.GetButtonDown ("Defragment")|| Input.GetButtonDown ("Recall")|| Input.GetKeyDown(KeyCode.R) 
			|| Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Q) || Input.GetMouseButtonDown(0) 
			|| Input.GetMouseButtonDown(1) )
		{
			HandEffect.mainTexture = Lightning;
			scrolleffect = true;	
			// Every press restarts the 3-second timer, so the effect clears 3 seconds after the
			// last input.
			StopCoroutine("StopTimer");
			StartCoroutine("StopTimer");	
		}
		
		
		
		if (scrolleffect == true)
		{
			// The offset comes from Time.time, not from when the effect began. At a scrollSpeed of
			// 2 and a time of 10 the offset is 20.
			float offset = Time.time * scrollSpeed;
			HandEffect.SetTextureOffset ("_MainTex", new Vector2(0, offset));
		}
		
		
	}
	
	
	IEnumerator StopTimer()
	{
		yield return new WaitForSeconds(3);
		scrolleffect = false;
		HandEffect.mainTexture = Clear;
	}
	
}
