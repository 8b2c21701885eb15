using UnityEngine;

public static partial class Rig
{
	/// <summary>A checkpoint: a trigger that moves the player's respawn point to itself.</summary>
	public static CheckPoints CheckPoint(Vector3 position, float yaw = 0)
	{
		GameObject go = Trigger("CheckPoint", position, new Vector3(1, 2, 1));
		go.transform.rotation = Quaternion.Euler(0, yaw, 0);
		return go.AddComponent<CheckPoints>();
	}

	/// <summary>A kill volume, such as a pit's bottom: the player dies on entering it.</summary>
	public static MURDERvolume KillVolume(Vector3 position, Vector3 size)
	{
		return Trigger("MURDERvolume", position, size).AddComponent<MURDERvolume>();
	}
}
