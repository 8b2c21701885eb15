using System;
using UnityEngine;

/// <summary>The menus, credits, ship, elevator and ending, as levels 1 to 4 hold them.</summary>
public static partial class Rig
{
	/// <summary>The OptionsManager prefab the menu spawns once and every level after finds by name.</summary>
	public static GameObject OptionsMaker()
	{
		GameObject prefab = Host.Prefab("OptionsManager");
		prefab.AddComponent<OptionsManager>();
		return prefab;
	}

	/// <summary>The main menu: a swaying MenuCam over Start, Options, Credits and Exit, and OptionsCam over Invert, Sensitivity and Return.</summary>
	public static MenuSelection Menu()
	{
		MenuSelection m = Make("Menu", Vector3.zero).AddComponent<MenuSelection>();
		m.MenuCam = Make("MenuCam", new Vector3(0, 0, -10)).AddComponent<Camera>();
		m.MenuCam.gameObject.AddComponent<MenuCamera_Rotation>();
		m.OptionsCam = Make("OptionsCam", new Vector3(0, 20, -10)).AddComponent<Camera>();
		m.StartButton = MenuButton("StartButton", 1.5f, out m.StartButtonHover);
		m.OptionsButton = MenuButton("OptionsButton", 0.5f, out m.OptionsButtonHover);
		m.CreditsButton = MenuButton("CreditsButton", -0.5f, out m.CreditsButtonHover);
		m.ExitButton = MenuButton("ExitButton", -1.5f, out m.ExitButtonHover);
		m.InvertButton = MenuButton("InvertButton", 21, out m.InvertButtonHover);
		m.SensitivityButton = MenuButton("SensitivityButton", 20, out m.SensitivityButtonHover);
		m.ReturnButton = MenuButton("ReturnButton", 19, out m.ReturnButtonHover);
		Shown(m.Checked = Make("Checked", new Vector3(2, 21, 0)));
		Shown(m.Unchecked = Make("Unchecked", new Vector3(2, 21, 0)));
		Shown(m.Low = Make("Low", new Vector3(2, 20, 0)));
		Shown(m.Medium = Make("Medium", new Vector3(2, 20, 0)));
		Shown(m.High = Make("High", new Vector3(2, 20, 0)));
		m.ControllerConnected = Make("ControllerConnected", Vector3.zero);
		m.OptionsMaker = OptionsMaker();
		return m;
	}

	static GameObject MenuButton(string name, float y, out GameObject hover)
	{
		Shown(hover = Make(name + "Hover", new Vector3(0, y, 0.2f)));
		return Box(name, new Vector3(0, y, 0), new Vector3(3, 0.8f, 0.2f));
	}

	/// <summary>Moves the mouse over the object as the camera sees it.</summary>
	public static void Point(Camera cam, GameObject target)
	{
		Vector3 p = cam.transform.InverseTransformPoint(target.transform.position);
		float tan = (float)Math.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
		Input.mousePosition = new Vector3((p.x / p.z / tan / aspect + 1) * Screen.width / 2, (p.y / p.z / tan + 1) * Screen.height / 2, 0);
	}

	/// <summary>The ship that flies past the menu and backs away after the ending, with its fire and lens flare.</summary>
	public static ShipAnim Ship()
	{
		GameObject ship = Make("Ship", Vector3.zero);
		ShipAnim anim = ship.AddComponent<ShipAnim>();
		anim.Ship = ship;
		(anim.Fire = Make("Fire", Vector3.zero, ship)).AddComponent<ParticleEmitter>();
		anim.Lensflare = Make("Lensflare", Vector3.zero, ship);
		return anim;
	}

	/// <summary>The credits: the logo over the BlackPlane, and the credit roll whose texture changes.</summary>
	public static Credits Credits()
	{
		Shown(Box("BlackPlane", new Vector3(0, 0, 5), new Vector3(20, 20, 0.1f)));
		GameObject screen = Make("Credits", Vector3.zero);
		CreditSwitcher roll = Placeholders(screen.AddComponent<CreditSwitcher>());
		roll.Creditos = Shown(Make("CreditRoll", new Vector3(0, 0, 4))).material;
		return Placeholders(screen.AddComponent<Credits>());
	}

	/// <summary>The elevator car at the position, with its trigger, door, hum and ding.</summary>
	public static Elevator Lift(Vector3 position)
	{
		GameObject car = Box("Elevator_GameObject", position - new Vector3(0, 0.1f, 0), new Vector3(3, 0.2f, 3));
		GameObject inside = Trigger("ElevatorTrigger", position + Vector3.up, new Vector3(3, 2, 3), car);
		inside.AddComponent<AudioSource>();
		Make("env_elevator_final", position, car).AddComponent<AudioSource>().clip = Sound("Elevator_Hum", 10);
		Clips(Make("env_elevator_door", position + new Vector3(0, 1, 1.5f), car), 1, "elevator_door_idle", "elevator_door_close");
		return Placeholders(inside.AddComponent<Elevator>());
	}

	/// <summary>The escape shuttle's trigger at the position, its door and smoke, and the end camera; build it after the player.</summary>
	public static EndGame Ending(PlayerRig player, Vector3 position)
	{
		EndGame end = Placeholders(Trigger("EndTrigger", position, new Vector3(2, 2, 2)).AddComponent<EndGame>());
		end.PauseCam = player.PauseCamera;
		(end.EndCamera = Make("EndCamera", position + new Vector3(0, 5, -10))).AddComponent<Camera>();
		end.EscapeDoor = Make("EscapeShuttle", position + new Vector3(0, 0, 10));
		Clips(end.EscapeDoor, 5, "EscapeShuttle_Idle", "EscapeShuttle_Anim");
		for (int i = 1; i <= 4; i++)
			Make("Smoke" + i, end.EscapeDoor.transform.position, end.EscapeDoor).AddComponent<ParticleEmitter>();
		return end;
	}
}
