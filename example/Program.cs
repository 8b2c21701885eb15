using System;
using UnityEngine;

/// <summary>
/// Does the host's part that Unity would do: builds a small level (floor, wall, the player and one
/// scientist), runs frames, fragments a clone onto the wall, then turns and assimilates the scientist.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Rig.Reset();
		Host.Levels[2] = () =>
		{
			Rig.Room();
			// Three metres to the player's right, facing away: a stealth kill from behind.
			Rig.Scientist(new Vector3(3, 1, 0), 90);
		};
		Host.Load(2);
		Host.Run(0.5f);
		UnitMain player = GameObject.Find("Player_v5").GetComponent<UnitMain>();

		Console.WriteLine("Fragment: the player looks at the wall and pulls the trigger.");
		GameObject clone = Rig.Fragment();
		Console.WriteLine(clone ? "  clone made: " + clone.name + " at " + clone.transform.position : "  no clone made");

		Console.WriteLine("Assimilate: the player turns right to face the scientist's back and presses it.");
		Rig.Hold("Mouse X", 1, 0.5f);
		Console.WriteLine("  in assimilate range: " + player.InAssassinRange);
		Rig.Hold("Assimilate", 1, 0.1f);
		Host.Run(0.5f);
		Console.WriteLine(GameObject.Find("Scientist_v3") ? "  the scientist is still there" : "  the scientist is gone");
		Console.WriteLine("  ClonesAvailable: " + player.ClonesAvailable);
		Console.WriteLine("Script errors: " + Host.Errors.Count);
	}
}
