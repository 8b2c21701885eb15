/*
 * Cycles a credits material through three textures on a 38-second loop: Credit1 before 18 s,
 * Credit2 until 25 s, Credit3 until 38 s.
 */
using UnityEngine;

public class CreditSwitcher : MonoBehaviour {

	public Material Creditos;
	
	public Texture Credit1;
	
	public Texture Credit2;
	
	public Texture Credit3;
	
	
	public float Counter;
	
	// Use this for initialization
	void Start () 
	{
		Creditos.mainTexture = Credit1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Counter += Time.deltaTime;

		if(Counter < 18) 
		{ 
			Creditos.mainTexture = Credit1;
		}
		else if(Counter >= 18 && Counter < 25)
		{
	
			Creditos.mainTexture = Credit2;
		}
		else if(Counter >= 25 && Counter < 38)
		{
			Creditos.mainTexture = Credit3;
		}
		else if(Counter >= 38)
		{
			// On the reset frame the texture stays Credit3 and returns to Credit1 next frame.
			Counter = 0;
		}
	}
}
