/*
 * Records this trigger's position and rotation as the player's respawn point the first time the
 * object named Player_v5 enters it.
 */
using UnityEngine;

public class CheckPoints : MonoBehaviour {

	public GameObject Player;
	private Health Ref2Health;
	private bool once;
// Use this for initialization
	void Start () 
		{
			Player = GameObject.Find( "Player_v5" );
			Ref2Health = Player.GetComponent<Health>();
		}
	
	void Update ()
	{
	}
	
	void OnTriggerEnter(Collider Enteree)
		{
			if(Player.name == Enteree.name && !once)
				{
					once = true;
					Ref2Health.StartPoint = transform.position;
					Ref2Health.SpawnRotation = transform.rotation;

				}
		}
}
