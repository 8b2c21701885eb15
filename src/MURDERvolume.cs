using UnityEngine;

public class MURDERvolume : MonoBehaviour {

	public GameObject PlayerObj;
	public string Player = "Player_v5";
	private Health Ref2Health;
	// Use this for initialization
	void Start () {
	PlayerObj = GameObject.Find("Player_v5");
	if(PlayerObj){
		Ref2Health = PlayerObj.GetComponent<Health>();
	}
	}
	
	
	void OnTriggerEnter ( Collider Entered){
		// Matches by object name, so the player object must be named exactly as the Player string.
		if(Player == Entered.name){
			// The player's Health is taken from what entered when Start found none.
			if(!Ref2Health)
				Ref2Health = Entered.GetComponent<Health>();
			// 1000 damage is far above any max health, so the player always dies.
			Ref2Health.Damage(1000, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
