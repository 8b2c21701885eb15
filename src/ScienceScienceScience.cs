/*
 * Acts as a trigger node. The first time a collider with the player's name enters, it sets a play
 * flag on one of two TalkingOfTheMonth components, which Start finds by object name. NodeNumber 0
 * picks the first and 1 the second.
 */
using UnityEngine;

public class ScienceScienceScience : MonoBehaviour {
	public bool Triggered;
	public int NodeNumber;
	public GameObject Player;
	public GameObject One;
	public GameObject Two;

	private TalkingOfTheMonth Ref2One;
	private TalkingOfTheMonth Ref2Two;


	void Start () 
	{
		One = GameObject.Find("ScienceScienceScience");
		Two = GameObject.Find("LovelyShadeOfBlue");
		Player = GameObject.Find("Player_v5");

		if(One != null)
		{
			Ref2One = One.GetComponent<TalkingOfTheMonth>();
		}

		if(Two != null)
		{
			Ref2Two = Two.GetComponent<TalkingOfTheMonth>();
		}
	}

	void OnTriggerEnter(Collider Enter)
	{
		// The check compares names, so any collider named like the player counts.
		if(Enter.name == Player.name)
		{
			if(!Triggered)
			{
				if(NodeNumber == 0)
				{
					if(One != null)
					{
						Ref2One.Play3 = true;
					}
					// Triggered latches, so later entries do nothing.
					Triggered = true;
				}  

				else if(NodeNumber == 1)
				{
					if(Two != null)
					{
						Ref2Two.Play4 = true;
					}
					Triggered = true;
				}
			}
		}
	}

	void Update () 
	{

	}
}
