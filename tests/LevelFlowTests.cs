/*
 * Drives whole levels through Host and Rig. Tests register level builders in Host.Levels, load
 * them, feed key, axis and mouse input, and advance simulated time. They then check what is drawn,
 * which level is loaded, camera angles and option values. The constructor resets the rig before
 * every test. Options instantiates the options prefab and sets invert and sensitivity on it
 * directly, so a test can stand in for choices made in the menu.
 */
using UnityEngine;
using Xunit;

/// <summary>Level flow and menus: J1 to J11.</summary>
public class LevelFlowTests
{
	public LevelFlowTests() { Rig.Reset(); }

	static OptionsManager Options(bool invert, float sensitivity)
	{
		// Instantiate returns an Object, so it is cast to GameObject before the component is read.
		OptionsManager options = ((GameObject)Object.Instantiate(Rig.OptionsMaker())).GetComponent<OptionsManager>();
		options.InvertAxis = invert;
		options.SensitivityAmt = sensitivity;
		return options;
	}

	[Fact] // J1
	public void SplashShowsEachSlateInTurnThenLoadsLevelOne()
	{
		GameStart start = Rig.Placeholders(Rig.Make("GameStart", Vector3.zero).AddComponent<GameStart>());
		Host.Run(5f);
		Assert.True(Rig.Drawn(start.VFSslate) && !Rig.Drawn(start.TitleSlate));
		Host.Run(5f);
		Assert.True(Rig.Drawn(start.TitleSlate) && !Rig.Drawn(start.VFSslate));
		// At 10 s the title is showing but level 0 is still loaded; by 10.3 s the splash has moved
		// on to level 1.
		Assert.Equal(0, Application.loadedLevel);
		Host.Run(0.3f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact] // J4
	public void OptionsSurviveTheLoadAndReachBothMouseLooksOnEveryPlayThrough()
	{
		MenuSelection menu = null;
		PlayerRig rig = null;
		// The builders run when a level loads and store what they build in these locals, so each
		// play-through asserts on the fresh menu and rig.
		Host.Levels[1] = () => menu = Rig.Menu();
		Host.Levels[2] = () => rig = Rig.Room();
		Host.Levels[3] = () => rig = Rig.Room();
		// Two play-throughs check that the options object survives a reload and still reaches a
		// newly built rig each time.
		for (int play = 0; play < 2; play++)
		{
			Host.Load(1);
			Rig.Frames(3);
			// Options opens on Medium; Jump ticks Invert, Defragment goes back and Jump starts.
			Rig.Press(KeyCode.DownArrow);
			Rig.Press("Jump");
			Rig.Press("Jump");
			Rig.Press("Defragment");
			Rig.Press("Jump");
			Rig.Frames(2);
			Assert.Equal(2, Application.loadedLevel);
			// The menu must reuse the options object kept across loads, not make a second one.
			Assert.Same(menu.Options, GameObject.Find("OptionsManager(Clone)"));
			Assert.True(rig.CameraLook.InvertAxis);
			// 0.65 is the Medium sensitivity the options screen opens on.
			Assert.Equal(0.65f, rig.CameraLook.SensitivityAmt);
			Assert.Equal(0.65f, rig.BodyLook.SensitivityAmt);

			Application.LoadLevel(3);
			Rig.Frames(2);
			Assert.True(rig.CameraLook.InvertAxis);
			Assert.Equal(0.65f, rig.BodyLook.SensitivityAmt);
			Assert.Equal(0.65f, rig.CameraLook.SensitivityAmt);
		}
	}

	[Fact] // J5
	public void MouseTurnsTheBodyAndPitchesTheCameraInvertedAndScaledByTheOptions()
	{
		PlayerRig rig = Rig.LoadRoom();
		Host.Frame();
		Rig.Hold("Mouse X", 1, 0.5f);
		// Full Mouse X for 0.5 s turns the body from 0 to 90 degrees (180 degrees a second). Full
		// Mouse Y for 0.25 s pitches the camera to 315, which is 45 degrees up.
		Assert.InRange(rig.Player.transform.eulerAngles.y, 89f, 91f);
		Rig.Hold("Mouse Y", 1, 0.25f);
		Assert.InRange(rig.FPSCamera.transform.localEulerAngles.x, 314f, 316f);

		Options(true, 0.5f);
		Rig.Frames(2);
		Rig.Hold("Mouse Y", 1, 0.5f);
		// At half sensitivity the rate halves to 90 degrees a second. So 0.5 s of inverted Mouse Y
		// undoes the earlier -45 degrees back to 0, and the next 0.5 s of Mouse X turns the body
		// from 90 to 135.
		Assert.InRange(rig.FPSCamera.transform.localEulerAngles.x, 0f, 0.5f);
		Rig.Hold("Mouse X", 1, 0.5f);
		Assert.InRange(rig.Player.transform.eulerAngles.y, 134f, 136f);
	}

	[Fact] // J2
	public void MenuHighlightFollowsArrowsStickDpadAndMouseAndItsButtonsLoadOrQuit()
	{
		MenuSelection menu = null;
		Host.Levels[1] = () => menu = Rig.Menu();
		Host.Load(1);
		Rig.Frames(3);
		GameObject options = menu.Options;
		Assert.Equal("OptionsManager(Clone)", options.name);
		Assert.Equal(0.65f, options.GetComponent<OptionsManager>().SensitivityAmt);
		Assert.True(menu.StartButtonHover.renderer.enabled);
		// Start is highlighted first, so UpArrow wraps to Exit. The stick and the d-pad each then
		// move one step down, from Exit to Start to Options.
		Rig.Press(KeyCode.UpArrow);
		Assert.True(menu.ExitButtonHover.renderer.enabled && !menu.StartButtonHover.renderer.enabled);
		Rig.Hold("Vertical_xbox", -1, 0.1f);
		Rig.Hold("Vertical_xboxdpad", -1, 0.1f);
		Assert.True(menu.OptionsButtonHover.renderer.enabled);
		// Pointing the mouse at a button highlights it, so Return then selects Credits, which is
		// level 4.
		Rig.Point(menu.MenuCam, menu.CreditsButton);
		Rig.Press(KeyCode.Return);
		Assert.Equal(4, Application.loadedLevel);

		Host.Load(1);
		Rig.Frames(3);
		// Loading the menu again must reuse the same options object.
		Assert.Same(options, menu.Options);
		Rig.Point(menu.MenuCam, menu.ExitButton);
		Rig.Press(KeyCode.Mouse0);
		Assert.True(Host.QuitRequested);
		Input.SetJoystickNames("Pad");
		// With a joystick named, the menu locks and hides the cursor within 0.5 s.
		Host.Run(0.5f);
		Assert.True(Screen.lockCursor && !Screen.showCursor);
		// The mouse last rested on Exit, so DownArrow wraps to Start and Jump loads level 2.
		Rig.Press(KeyCode.DownArrow);
		Rig.Press("Jump");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact] // J3
	public void OptionsScreenTogglesInvertCyclesSensitivityAndGoesBack()
	{
		MenuSelection menu = Rig.Menu();
		Rig.Frames(3);
		OptionsManager options = menu.Options.GetComponent<OptionsManager>();
		Rig.Press(KeyCode.DownArrow);
		Rig.Press("Jump");
		Assert.True(menu.OptionsCam.enabled && !menu.MenuCam.enabled);
		Assert.True(menu.Medium.renderer.enabled && !menu.Low.renderer.enabled);
		Assert.Equal(0.65f, options.SensitivityAmt);
		// On the options screen the cursor starts on Invert: Jump ticks it and Return unticks it.
		Rig.Press("Jump");
		Assert.True(options.InvertAxis && menu.Checked.renderer.enabled && !menu.Unchecked.renderer.enabled);
		Rig.Press(KeyCode.Return);
		Assert.True(!options.InvertAxis && menu.Unchecked.renderer.enabled);
		Rig.Point(menu.OptionsCam, menu.SensitivityButton);
		Rig.Press(KeyCode.Mouse0);
		Host.Frame();
		// Each select cycles the sensitivity from Medium 0.65 to High 1, then Low 0.35, then back
		// to Medium.
		Assert.True(menu.High.renderer.enabled && !menu.Medium.renderer.enabled);
		Assert.Equal(1f, options.SensitivityAmt);
		Rig.Press(KeyCode.Return);
		Assert.True(menu.Low.renderer.enabled);
		Assert.Equal(0.35f, options.SensitivityAmt);
		Rig.Press("Jump");
		Host.Frame();
		Assert.Equal(0.65f, options.SensitivityAmt);
		Rig.Press("Defragment");
		Host.Frame();
		Assert.True(menu.MenuCam.enabled && !menu.OptionsCam.enabled);
		// Clicked near its top edge, where Invert lies on the options screen.
		Rig.Point(menu.MenuCam, menu.OptionsButton);
		Input.mousePosition += new Vector3(0, 20, 0);
		Rig.Press(KeyCode.Mouse0);
		// The click that opens the options screen must not also toggle Invert, which sits where
		// the click landed.
		Assert.True(menu.AtOptions && !options.InvertAxis);
		Rig.Point(menu.OptionsCam, menu.ReturnButton);
		Rig.Press(KeyCode.Return);
		Assert.True(menu.MenuCam.enabled && menu.AtFront);
		Rig.Point(menu.MenuCam, menu.OptionsButton);
		Rig.Press(KeyCode.Return);
		// Return on the Options button opens the screen without changing Invert or its check box.
		Assert.True(menu.AtOptions && !options.InvertAxis && menu.Unchecked.renderer.enabled);
	}

	[Fact] // J6
	public void MenuCameraSwaysOutAndBack()
	{
		Transform cam = Rig.Menu().MenuCam.transform;
		Host.Run(2f);
		// The camera sways to 0.75 degrees on both axes at 2 s, and to -0.75 (359.25) at 6 s.
		Assert.InRange(cam.eulerAngles.x, 0.74f, 0.76f);
		Assert.InRange(cam.eulerAngles.y, 0.74f, 0.76f);
		Host.Run(4f);
		Assert.InRange(cam.eulerAngles.x, 359.24f, 359.26f);
		Assert.InRange(cam.eulerAngles.y, 359.24f, 359.26f);
	}

	[Fact] // J7
	public void ShipFliesPastTheMenuAgainAndAgainAndBacksAwayAfterTheEnding()
	{
		ShipAnim ship = null;
		Host.Levels[1] = Host.Levels[4] = () => ship = Rig.Ship();
		Host.Load(1);
		Host.Run(10f);
		// The ship is near z 296 at 10 s and near -84 at 25.5 s, which shows it flies past more
		// than once.
		Assert.InRange(ship.transform.position.z, 295f, 297f);
		Host.Run(15.5f);
		Assert.InRange(ship.transform.position.z, -85f, -83f);

		// GameComplete set before level 4 loads makes the ship back away. At 20 s it sits near z
		// -360 with fire and lens flare off; at 36 s it is near -840 with both on.
		Options(false, 0.5f).GameComplete = true;
		Host.Load(4);
		Host.Run(20f);
		Assert.InRange(ship.transform.position.z, -361f, -359f);
		Assert.False(ship.Fire.particleEmitter.emit || ship.Lensflare.activeSelf);
		Host.Run(16f);
		Assert.InRange(ship.transform.position.z, -841f, -839f);
		Assert.True(ship.Fire.particleEmitter.emit && ship.Lensflare.activeSelf);
	}

	[Fact] // J8
	public void PauseStopsTimeAndItsMenuResumesOrExitsToTheMenu()
	{
		PlayerRig rig = Rig.LoadRoom();
		Host.Run(0.2f);
		PauseMenu pause = rig.Pause;
		Rig.Press(KeyCode.Escape);
		// Escape pauses the game by setting the time scale to 0 and swapping the first-person
		// camera for the pause camera.
		Assert.Equal(0f, Time.timeScale);
		Assert.True(rig.PauseCamera.activeSelf && !rig.FPSCamera.activeSelf);
		Rig.Press(KeyCode.UpArrow);
		Assert.True(pause.ExitButtonHover.renderer.enabled && !pause.ReturnButtonHover.renderer.enabled);
		Rig.Hold("Vertical_xbox", 1, 0.1f);
		Assert.True(pause.ReturnButtonHover.renderer.enabled);
		Rig.Hold("Vertical_xboxdpad", 1, 0.1f);
		// Both up moves wrap back to Return, and the d-pad step leaves menuLocation at 1.
		Assert.Equal(1, pause.menuLocation);
		Rig.Point(pause.MenuCam, pause.ReturnButton);
		Rig.Press(KeyCode.Return);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(rig.FPSCamera.activeSelf && !rig.PauseCamera.activeSelf);
		Rig.Press(KeyCode.Escape);
		// A second Escape unpauses, so the pair leaves time running at 1.
		Rig.Press(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);

		Rig.Press("Pause");
		Rig.Point(pause.MenuCam, pause.ExitButton);
		Rig.Press(KeyCode.Mouse0);
		// Leaving through Exit must restore the time scale before it loads the menu, level 1.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>
	/// Alpha of the first entry in Host.Draws that uses the texture.
	/// </summary>
	static float Alpha(Texture t) { return Host.Draws.Find(d => d.texture == t).color.a; }

	[Fact] // J9
	public void CreditsFadeTheLogoThenTheBlackRollTheCreditsAndAnyButtonGoesBack()
	{
		Credits credits = null;
		Host.Levels[4] = () => credits = Rig.Credits();
		Host.Load(4);
		Host.Run(0.75f);
		// The logo is at half alpha both at 0.75 s and at 4.25 s. At 5.75 s the logo and the black
		// plane are hidden, and the drawn black is at 0.65 to 0.85 alpha. By 8.75 s the black is
		// gone as well.
		Assert.InRange(Alpha(credits.Logo), 0.45f, 0.55f);
		Host.Run(3.5f);
		Assert.InRange(Alpha(credits.Logo), 0.45f, 0.55f);
		Assert.False(Rig.Drawn(credits.Black));
		Host.Run(1.5f);
		Assert.False(Rig.Drawn(credits.Logo) || credits.BlackPlane.renderer.enabled);
		Assert.InRange(Alpha(credits.Black), 0.65f, 0.85f);
		Host.Run(3f);
		Assert.False(Rig.Drawn(credits.Black));
		CreditSwitcher roll = credits.GetComponent<CreditSwitcher>();
		Host.Run(10f);
		// The roll shows Credit2 by 18.75 s, Credit3 by 25.75 s and wraps to Credit1 by 38.75 s.
		Assert.Same(roll.Credit2, roll.Creditos.mainTexture);
		Host.Run(7f);
		Assert.Same(roll.Credit3, roll.Creditos.mainTexture);
		Host.Run(13f);
		Assert.Same(roll.Credit1, roll.Creditos.mainTexture);
		// Each of these five inputs, made right after a fresh load of the credits, returns to the
		// menu.
		foreach (System.Action press in new System.Action[] { () => Rig.Press("Jump"), () => Rig.Press("Defragment"), () => Rig.Press("Pause"), () => Rig.Press(KeyCode.Return), () => Rig.Click(9, 9) })
		{
			Host.Load(4);
			press();
			Assert.Equal(1, Application.loadedLevel);
		}
	}

	[Fact] // J10
	public void ElevatorButtonHurtsScientistsDingsClosesRisesFadesAndLoadsLevelThree()
	{
		PlayerRig rig = null;
		Elevator lift = null;
		GameObject scientist = null;
		Host.Levels[2] = () =>
		{
			rig = Rig.Room();
			lift = Rig.Lift(Vector3.zero);
			scientist = Rig.Scientist(new Vector3(5, 1, 5));
		};
		Host.Load(2);
		Host.Run(0.2f);
		// Trigger9 is already set 0.2 s after the load, before the button is pressed.
		Assert.True(rig.Main.triggers.Trigger9);
		Rig.Press(KeyCode.E);
		// Within 1.5 s of pressing E, the scientist is destroyed, the ding has played and the door
		// is closing.
		Host.Run(1.5f);
		Assert.False(scientist);
		Assert.Contains(lift.Ding, lift.audio.played);
		Assert.True(lift.Door.animation.IsPlaying("elevator_door_close"));
		Host.Run(6f);
		// By 7.5 s the player and the lift have both risen and the black is fading in. Level 3
		// loads by 10 s.
		Assert.True(rig.Player.transform.position.y > 6 && lift.Ellyvator.transform.position.y > 5);
		Assert.InRange(Alpha(lift.Black), 0.1f, 0.25f);
		Host.Run(2.5f);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact] // J11
	public void EndingHidesTheHudSwitchesToTheEndCameraOpensTheShuttleFadesAndLoadsTheCredits()
	{
		// The options object is created before level 3 loads, so it already exists when the ending
		// sets GameComplete on it.
		OptionsManager options = Options(false, 0.5f);
		PlayerRig rig = null;
		EndGame end = null;
		UnitAI scientist = null;
		Host.Levels[3] = () =>
		{
			rig = Rig.Room();
			end = Rig.Ending(rig, Vector3.zero);
			scientist = Rig.Scientist(new Vector3(3, 1, 0), -90).GetComponent<UnitAI>();
		};
		Host.Load(3);
		Host.Run(0.5f);
		Assert.Same(rig.Player, scientist.target);
		Assert.NotEmpty(Host.Draws);
		Rig.Press("RightShoulder");
		Assert.Empty(Host.Draws);
		// Only x and z are compared: the ending puts the player at (-10, -19) whatever his height.
		Assert.Equal(new Vector3(-10, 0, -19), Vector3.Scale(rig.Player.transform.position, new Vector3(1, 0, 1)));
		Assert.Null(scientist.target);
		Assert.True(end.EndCamera.activeSelf && !rig.FPSCamera.activeSelf);
		Assert.True(options.GameComplete);

		Rig.Press(KeyCode.Escape);
		Assert.True(rig.PauseCamera.activeSelf);
		Rig.Press(KeyCode.Return);
		// Resuming from pause during the ending returns to the end camera, not to the first-person
		// one.
		Assert.True(end.EndCamera.activeSelf && !rig.FPSCamera.activeSelf && !rig.PauseCamera.activeSelf);
		Host.Run(1f);
		Assert.True(end.EscapeDoor.animation.IsPlaying("EscapeShuttle_Anim"));
		Host.Run(3.8f);
		Assert.True(end.Smoke1.particleEmitter.emit && !Rig.Drawn(end.Black));
		Host.Run(1.5f);
		Assert.InRange(Alpha(end.Black), 0.4f, 0.5f);
		Host.Run(1f);
		Assert.False(end.Smoke4.particleEmitter.emit);
		// Level 3 is still loaded at 6.3 s and level 4 is loaded by 7 s.
		Assert.Equal(3, Application.loadedLevel);
		Host.Run(0.7f);
		Assert.Equal(4, Application.loadedLevel);
	}
}
