using UnityEngine;
using Xunit;

/// <summary>Level flow and menus: J1 to J11.</summary>
public class LevelFlowTests
{
	public LevelFlowTests() { Rig.Reset(); }

	static bool Drawn(Texture t) { return Host.Draws.Exists(d => d.texture == t); }

	static OptionsManager Options(bool invert, float sensitivity)
	{
		GameObject prefab = Host.Prefab("OptionsManager");
		prefab.AddComponent<OptionsManager>();
		OptionsManager options = ((GameObject)Object.Instantiate(prefab)).GetComponent<OptionsManager>();
		options.InvertAxis = invert;
		options.SensitivityAmt = sensitivity;
		return options;
	}

	[Fact] // J1
	public void SplashShowsEachSlateInTurnThenLoadsLevelOne()
	{
		GameStart start = Rig.Placeholders(Rig.Make("GameStart", Vector3.zero).AddComponent<GameStart>());
		Host.Run(5f);
		Assert.True(Drawn(start.VFSslate) && !Drawn(start.TitleSlate));
		Host.Run(5f);
		Assert.True(Drawn(start.TitleSlate) && !Drawn(start.VFSslate));
		Assert.Equal(0, Application.loadedLevel);
		Host.Run(0.3f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact] // J4
	public void OptionsSurviveTheLoadAndReachBothMouseLooks()
	{
		OptionsManager options = Options(true, 0.35f);
		PlayerRig rig = null;
		Host.Levels[2] = () => rig = Rig.Room();
		Host.Levels[3] = () => rig = Rig.Room();
		Host.Frame();
		Application.LoadLevel(2);
		Rig.Frames(2);
		Assert.Same(options, GameObject.Find("OptionsManager(Clone)").GetComponent<OptionsManager>());
		Assert.True(rig.CameraLook.InvertAxis);
		Assert.Equal(0.35f, rig.CameraLook.SensitivityAmt);
		Assert.Equal(0.35f, rig.BodyLook.SensitivityAmt);

		options.SensitivityAmt = 1f;
		Application.LoadLevel(3);
		Rig.Frames(2);
		Assert.Equal(1f, rig.BodyLook.SensitivityAmt);
		Assert.Equal(1f, rig.CameraLook.SensitivityAmt);
	}

	[Fact] // J5
	public void MouseTurnsTheBodyAndPitchesTheCameraInvertedAndScaledByTheOptions()
	{
		PlayerRig rig = null;
		Host.Levels[2] = () => rig = Rig.Room();
		Host.Load(2);
		Host.Frame();
		Rig.Hold("Mouse X", 1, 0.5f);
		Assert.InRange(rig.Player.transform.eulerAngles.y, 89f, 91f);
		Rig.Hold("Mouse Y", 1, 0.25f);
		Assert.InRange(rig.FPSCamera.transform.localEulerAngles.x, 314f, 316f);

		Options(true, 0.5f);
		Rig.Frames(2);
		Rig.Hold("Mouse Y", 1, 0.5f);
		Assert.InRange(rig.FPSCamera.transform.localEulerAngles.x, 0f, 0.5f);
		Rig.Hold("Mouse X", 1, 0.5f);
		Assert.InRange(rig.Player.transform.eulerAngles.y, 134f, 136f);
	}
}
