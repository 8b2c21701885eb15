using UnityEngine;

/// <summary>The world's fittings as the levels hold them: doors, switches, signs, objectives, talkers and the alarm.</summary>
public static partial class Rig
{
	/// <summary>Walks the player by holding a WASD key for the given seconds, then lets it go.</summary>
	public static void Walk(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		Host.Run(seconds);
		Input.SetKey(key, false);
		Host.Frame();
	}

	/// <summary>A door with its idle, open and close clips.</summary>
	public static GameObject Door(Vector3 position, GameObject parent, string name = "Door")
	{
		GameObject door = Make(name, position, parent);
		Clips(door, 1f, "Door_Idle", "Door_Open", "Door_Close");
		return door;
	}

	/// <summary>A Trigger on a 3 m box: a doorway (number 0) with its door, or a numbered story trigger.</summary>
	public static Trigger Doorway(Vector3 position, int number = 0)
	{
		GameObject box = Trigger(number == 0 ? "Door_GO" : "Trigger" + number, position, new Vector3(3, 3, 3));
		box.AddComponent<AudioSource>();
		Trigger t = Placeholders(box.AddComponent<Trigger>());
		t.TriggerNumber = number;
		if (number == 0)
			t.Door = Door(position, box);
		return t;
	}

	/// <summary>
	/// A locked door, Door_GO_PICKUP + number, with its lock signs, and the switch beside it, which
	/// finds the door by that name; the switch has its own locked and unlocked consoles and swaps the
	/// door's signs.
	/// </summary>
	public static PickUp LockedDoor(int number, Vector3 position, Vector3 switchAt)
	{
		PickUp door = Pickup("Door_GO_PICKUP" + number, position);
		door.Door = Door(position, door.gameObject);
		door.LockSign = LockSign(position + Vector3.up * 2, door.gameObject);
		door.UnlockSign = Make("UnlockSign", position + Vector3.up * 2, door.gameObject);
		PickUp s = Pickup("DoorSwitch", switchAt);
		s.isTrigger = true;
		s.TriggerNumber = 9;
		s.DoorNumber = number;
		s.Door = door.Door;
		s.LockSign = door.LockSign;
		s.UnlockSign = door.UnlockSign;
		return s;
	}

	static PickUp Pickup(string name, Vector3 position)
	{
		GameObject box = Trigger(name, position, new Vector3(3, 3, 3));
		box.AddComponent<AudioSource>();
		PickUp p = Placeholders(box.AddComponent<PickUp>());
		p.LockedComp = Make("LockedComp", position, box);
		p.UnlockedComp = Make("UnlockedComp", position, box);
		return p;
	}

	/// <summary>A door's lock sign: a blinking light on a panel that swaps its lit and unlit materials.</summary>
	static GameObject LockSign(Vector3 position, GameObject parent)
	{
		GameObject sign = Make("LockSign", position, parent);
		sign.AddComponent<Light>();
		sign.AddComponent<DoorLockSign>();
		Shown(sign);
		DoorLockSign_Ilum panel = sign.AddComponent<DoorLockSign_Ilum>();
		panel.Ilum = new Material("Ilum");
		panel.NoIlum = new Material("NoIlum");
		return sign;
	}

	/// <summary>ObjectiveIndicator + number: a shown marker the player walks into, facing and scaled to the player.</summary>
	public static GameObject Objective(int number, Vector3 position)
	{
		GameObject marker = Trigger("ObjectiveIndicator" + number, position, new Vector3(2, 2, 2));
		Shown(marker);
		marker.AddComponent<MeshFilter>();
		marker.AddComponent<ObjectiveTrigger>().ObjectiveNumber = number;
		ObjectiveIndicator indicator = Placeholders(marker.AddComponent<ObjectiveIndicator>());
		indicator.ObjectiveNumber = number;
		indicator.Objective = marker.renderer.material;
		indicator.playerMask = Physics.DefaultRaycastLayers;
		return marker;
	}

	/// <summary>A scientist who speaks a line when a dialogue trigger sets his Play flag.</summary>
	public static TalkingOfTheMonth Talker(string name, Vector3 position)
	{
		GameObject s = Make(name, position);
		s.AddComponent<AudioSource>();
		return Placeholders(s.AddComponent<TalkingOfTheMonth>());
	}

	/// <summary>The station alarm: a blinking alarm light with the turning beacon and its two beams.</summary>
	public static AlarmRotation Alarm(Vector3 position)
	{
		GameObject light = Make("AlarmLight", position);
		light.AddComponent<Light>();
		light.AddComponent<AlarmLight>();
		AlarmRotation beacon = Make("AlarmRotation", position, light).AddComponent<AlarmRotation>();
		Shown(beacon.Beam1 = Make("Beam1", position, beacon.gameObject));
		Shown(beacon.Beam2 = Make("Beam2", position, beacon.gameObject));
		return beacon;
	}
}
