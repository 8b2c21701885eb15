/*
 * Plays one voice clip for each flag that other scripts raise, such as TwoGuysTalkingTrigger
 * setting Play1 or Play2, through this object's AudioSource on the next frame.
 */
using UnityEngine;

public class TalkingOfTheMonth : MonoBehaviour {

	public AudioClip Of_The_Month;
	public AudioClip Thought_Was_Me;
	public AudioClip Science_x3;
	public AudioClip Lovely_Blue;

	public bool Play1;
	public bool Play2;
	public bool Play3;
	public bool Play4;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Play1)
		{
			if (Of_The_Month)
			{
				audio.PlayOneShot(Of_The_Month);
			}
			// The flag is cleared even when no clip is assigned, so each request is used up once
			// either way.
			Play1 = false;
		}

		if (Play2)
		{
			if (Thought_Was_Me)
			{
				audio.PlayOneShot(Thought_Was_Me);
			}
			Play2 = false;
		}

		if (Play3)
		{
			if (Science_x3)
			{
				audio.PlayOneShot(Science_x3);
			}
			Play3 = false;
		}

		if (Play4)
		{
			if (Lovely_Blue)
			{
				audio.PlayOneShot(Lovely_Blue);
			}
			Play4 = false;
		}
	}
}
