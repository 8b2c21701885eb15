/*
 * Swaps a tagged object's materials and lights material slot 2 the first frame TaggedByClone turns
 * on. It then checks every half second whether the player's Clone1ForSwitching still exists, and
 * fades the glow out once it is gone. While untagged, it asks that clone's CloneAI each frame to
 * check sight of this object's parent.
 */
using UnityEngine;
using System.Collections;

public class Tagging : MonoBehaviour
{
	public bool TaggedByClone;
	public bool once;
	public GameObject ScientistTag;

	public Transform Parent;

	public Material[] myMaterials;
	public bool fadeReset;
	public bool checkvrun;

	private UnitMain Ref2Player;
	
	public GameObject Player;
	public float fade = 1.5f;

	void Start ()
	{
		Player = GameObject.Find("Player_v5");
		Ref2Player = Player.GetComponent<UnitMain>();
		Parent = this.gameObject.transform.parent;
	}

	void Update ()
	{
		if (TaggedByClone && !once)
		{
			once = true;
			StopCoroutine("CheckVisibles");
			checkvrun = false;
			gameObject.renderer.materials = myMaterials;
			renderer.materials[2].SetFloat("_AllPower", 1.5f);
			StartCoroutine(CheckIfCloneLives());
		}

		else if (!TaggedByClone)
		{
			once = false;

			if (Ref2Player.Clone1ForSwitching)
			{
				CloneAI C = Ref2Player.Clone1ForSwitching.GetComponent<CloneAI>();
				C.CheckCanSeeSci(Parent.gameObject);
			}
		}
	}
	
	IEnumerator CheckIfCloneLives ()
	{
		for(;;)
		{
			if (Ref2Player.Clone1ForSwitching == null)
			{
				TaggedByClone = false;
				renderer.materials[2].SetFloat("_AllPower", fade);
				// With deltaTime 0.02 each tick subtracts 0.6: the glow goes 1.5, 0.9, 0.3, then
				// -0.3 ends the loop, leaving fade at 0 until a tick sees the clone again.
				fade = fade - (Time.deltaTime * 30);
				if (fade < 0)
				{
					renderer.materials[2].SetFloat("_AllPower", fade);
					fade = 0;
					break;
				}
			}

			else if (Ref2Player.Clone1ForSwitching)
			{
				fade = 1.5f;
			}
			yield return new WaitForSeconds(0.5f);
		}
	}
}
