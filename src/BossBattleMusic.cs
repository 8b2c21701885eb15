/*
 * Starts the boss music when the player's collider enters this trigger, then fades the Music
 * category up while the spider object exists and down once it is gone.
 */
using UnityEngine;
//=============================//
//===== BOSS BATTLE MUSIC =====//
//=============================//
public class BossBattleMusic : MonoBehaviour {
	
	
	public GameObject Player;
	public GameObject Spider;
	
	public bool Triggered;
	public float MusicTimer = 0.1f;
	public bool once = true;
	
	
	void Start () {
		Spider = GameObject.Find("Shield_Spider_Boss");
		Player = GameObject.Find("Player_v5");
	}
	
	void OnTriggerEnter(Collider Enter) {
		if(Enter.name == Player.name && !Triggered){
			AudioController.SetCategoryVolume( "Music", 0.1f );
			AudioController.PlayMusic( "Boss_Music" );
			Triggered = true;
		}
	}
	
	void Update () {
		
		if(Triggered == true && Spider){
			collider.enabled = false;
			
			//== Slowly raise the music so its not to Jarring
			MusicTimer += (Time.deltaTime / 3);
			
			// Starting from 0.1 and gaining a third of deltaTime each frame, the volume reaches
			// its cap of 1 in about 2.7 seconds.
			if(MusicTimer >= 1f)
				MusicTimer = 1f;
			AudioController.SetCategoryVolume( "Music", MusicTimer );
		}
		
		else if(!Spider){
			// Fading at a fifth of deltaTime takes 5 seconds to go from 1 to 0.
			MusicTimer -= (Time.deltaTime / 5);
			
			if(MusicTimer <= 0)
				MusicTimer = 0;
			
			AudioController.SetCategoryVolume( "Music", MusicTimer );
		}
	}
}
