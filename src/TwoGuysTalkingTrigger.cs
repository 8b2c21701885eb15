/*
 * Plays a two-line exchange once when the object named Player_v5 enters. It sets Play1 on the
 * TalkingOfTheMonth of Scientist_OfTheMonth, then Update waits 3.6 s and sets Play2 on the one of
 * Scientist_ThoughtWasMe.
 */
using UnityEngine;

public class TwoGuysTalkingTrigger : MonoBehaviour {

	public bool Triggered;
	public bool PlayGuyTwo;
	public float Count;

	public GameObject Player;
	public GameObject One;
	public GameObject Two;

	private TalkingOfTheMonth Ref2One;
	private TalkingOfTheMonth Ref2Two;

	void Start () {
		One = GameObject.Find("Scientist_OfTheMonth");
		Two = GameObject.Find("Scientist_ThoughtWasMe");
		Player = GameObject.Find("Player_v5");
		if (One)
		{
			Ref2One = One.GetComponent<TalkingOfTheMonth>();
		}
		if (Two)
		{
			Ref2Two = Two.GetComponent<TalkingOfTheMonth>();
		}
	}

	void OnTriggerEnter(Collider Enter) {
		if (Enter.name == Player.name && !Triggered)
		{
			if (One)
			{
				Ref2One.Play1 = true;
			}
			// The second line is still scheduled when the first scientist is missing, and
			// Triggered stops later entries from repeating the exchange.
			PlayGuyTwo = true;
			Triggered = true;
		}
	}

	void Update () {
		if (PlayGuyTwo)
		{
			Count = Count + Time.deltaTime;
			if (Count >= 3.6f)
			{
				if (Two)
				{
					Ref2Two.Play2 = true;
				}
				PlayGuyTwo = false;
				Count = 0;
			}
		}
	}
}
