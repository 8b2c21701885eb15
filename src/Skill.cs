/*
 * Holds one skill's icon, description and level. Cost grows with level: a cost of 1 at level 2
 * gives 3.
 */
using UnityEngine;

public class Skill : MonoBehaviour 
{
	public Texture icon;
	public string description;
	private int level = 0;

	private int cost = 1; 


	public int Level
	{
		get {return level;}
	
		set {level = value;}
	}



	public int Cost 
	{
		get 
		{
			return cost + level * cost;
		}
	}
	
	
	void Start ()
	{
	
	}

	void Update () 
	{
	
	}
}
