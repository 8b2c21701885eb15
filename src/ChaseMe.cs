/*
 * Lets the player pick one of four marker slots with keys 1 to 4 and, on Shift plus right-click,
 * cast a ray from this object along the camera's view. A hit removes the scene flag matching the
 * chosen slot and spawns a Portal on the struck surface. Flag references are looked up by tag each
 * frame until found, so flags that appear later are picked up.
 */
using UnityEngine;

public class ChaseMe : MonoBehaviour {
	
	public GameObject SendMarker;
	public GameObject SendMarker2;
	public GameObject SendMarker3;
	public GameObject SendMarker4;
	public GameObject ToSend;
	public GameObject Portal;
	public GameObject Player;
	public GameObject MainCamera;
	public Color CVal = Color.blue;
	public bool isPlayer;
	public LayerMask FlagIgnoreMask;
	protected int WhoToSend;
	public GameObject why1;
	public GameObject why2;
	public GameObject why3;
	public GameObject why4;
	public GameObject deadorz;
	
// Use this for initialization

	void Start ()
		{
		MainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!why1)
			why1 = GameObject.FindGameObjectWithTag ("FlagOne");
		if(!why2)
			why2 = GameObject.FindGameObjectWithTag ("FlagTwo");
		if(!why3)
			why3 = GameObject.FindGameObjectWithTag ("FlagThree");
		if(!why4)
			why4 = GameObject.FindGameObjectWithTag ("FlagFour");
		// The four key checks run in order, so if several number keys are held at once the highest
		// one wins for this frame.
		if(Input.GetKey (KeyCode.Alpha1))
			{
				WhoToSend = 1;
				CVal = Color.blue;
				ToSend = SendMarker;
			}
		if(Input.GetKey (KeyCode.Alpha2))
			{
				WhoToSend = 2;
				CVal = Color.red;
				ToSend = SendMarker2;
			}
		if(Input.GetKey (KeyCode.Alpha3))
			{
				WhoToSend = 3;
				CVal = Color.yellow;
				ToSend = SendMarker3;
			}
		if(Input.GetKey (KeyCode.Alpha4))
			{
				WhoToSend = 4;
				CVal = Color.green;
				ToSend = SendMarker4;
			}
		if(isPlayer && Input.GetKey (KeyCode.LeftShift) && Input.GetKeyDown (KeyCode.Mouse1))
			{
				Debug.Log ("Send Fire Begin");
				Debug.DrawRay (transform.position, MainCamera.transform.forward * 1000, CVal, 3);
				RaycastHit whatIhit;

				// The ray stops at 100 units and only tests layers in FlagIgnoreMask. While
				// WhoToSend is still 0 no flag is destroyed, but the portal is still placed.
				if (Physics.Raycast(transform.position, MainCamera.transform.forward * 1000, out whatIhit, 100f, FlagIgnoreMask.value) && SendMarker)
					{
						Debug.Log ("Place marker");
						if(WhoToSend == 1)
						{
							if(why1)
								Destroy(why1);
						}
						if(WhoToSend == 2)
						{ 
							if(why2)
								Destroy(why2);
						}
						if(WhoToSend == 3)
						{
							if(why3)
								Destroy(why3);
						}
						if(WhoToSend == 4)
						{
							if(why4)
								Destroy(why4);
						}
						Instantiate(Portal, whatIhit.point, Quaternion.LookRotation(whatIhit.normal));
					}
				}
	}
}
