/*
 * Xunit tests drive Unity components through a scripted host: each test builds a scene with Rig
 * helpers, moves time forward with Host.Frame, Host.Run or Rig.Frames, sets input state, then
 * asserts on positions, velocities, tags and recorded GUI draws. Xunit makes a new instance for
 * each fact, so the constructor's Rig.Reset runs before every test. Drawn looks up the draws of
 * the last frames by their exact text.
 */
using UnityEngine;
using Xunit;

/// <summary>The world's tools and prototypes: J41 to J47.</summary>
public class WorldToolsTests
{
	public WorldToolsTests() { Rig.Reset(); }

	/// <summary>
	/// List.Find gives default(GUIDraw) when nothing matches, and the tests read text off that
	/// result, expecting null for a label that was not drawn.
	/// </summary>
	static GUIDraw Drawn(string text) { return Host.Draws.Find(d => d.text == text); }

	[Fact] // J41
	public void ShadowFiresFourBulletsARoundThenItsCannonAndTheCannonFiresOnItsTimer()
	{
		ShadowBehavior shadow = Rig.Shadow(Vector3.zero);
		Cannon cannon = Rig.Cannon(new Vector3(10, 0, 0));
		// After SetUp(1, 2, 1), three frames leave eight Shot objects, all moving at 60 on z, and
		// RifleAmmo at zero.
		shadow.SetUp(1, 2, 1);
		Rig.Frames(3);
		GameObject[] bullets = GameObject.FindGameObjectsWithTag("Shot");
		Assert.Equal(8, bullets.Length);
		Assert.All(bullets, b => Assert.Equal(60f, b.rigidbody.velocity.z, 3));
		Assert.Equal(0, shadow.RifleAmmo);

		// The cannon ball from SetUp(2, 0, 1) also carries the Shot tag, taking the count from 8
		// to 9, and starts at 30 on z with no Cannonball tag yet.
		shadow.SetUp(2, 0, 1);
		Rig.Frames(2);
		Assert.Equal(30f, GameObject.Find("CannonBall(Clone)").rigidbody.velocity.z, 3);
		Assert.Equal(9, GameObject.FindGameObjectsWithTag("Shot").Length);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Cannonball"));

		// Two seconds later the eight bullets are gone, and one Cannonball-tagged ball flies at 50
		// within 42 degrees of the cannon's forward. The last Shot is gone after another 1.1 s.
		Host.Run(2f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Shot"));
		GameObject ball = GameObject.FindGameObjectWithTag("Cannonball");
		Assert.Equal(50f, ball.rigidbody.velocity.magnitude, 3);
		Assert.InRange(Vector3.Angle(ball.rigidbody.velocity, cannon.transform.forward), 0f, 42f);
		Host.Run(1.1f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Shot"));
	}

	[Fact] // J42
	public void ShiftRightClickPlacesAPortalOnTheWallAndRemovesTheChosenFlag()
	{
		PlayerRig rig = Rig.Room();
		ChaseMe chase = rig.Player.AddComponent<ChaseMe>();
		chase.isPlayer = true;
		chase.FlagIgnoreMask = ~(1 << Rig.PlayerLayer);
		chase.SendMarker = chase.SendMarker2 = Rig.Make("Marker", new Vector3(2, 0, 0));
		chase.Portal = Host.Prefab("Portal");
		GameObject flagOne = Rig.Make("Flag", new Vector3(-3, 0, -3), null, "FlagOne");
		GameObject flagTwo = Rig.Make("Flag", new Vector3(3, 0, -3), null, "FlagTwo");
		Host.Run(0.2f);

		// With Alpha2 pressed first, shift plus right click should put the portal at about z 1.7
		// facing -z, remove FlagTwo, keep FlagOne and turn CVal red.
		Rig.Press(KeyCode.Alpha2);
		Input.SetKey(KeyCode.LeftShift, true);
		Rig.Press(KeyCode.Mouse1);
		GameObject portal = GameObject.Find("Portal(Clone)");
		Assert.InRange(portal.transform.position.z, 1.69f, 1.71f);
		Assert.Equal(-1f, portal.transform.forward.z, 3);
		// A destroyed GameObject converts to false through Unity's bool operator, so this checks
		// that FlagTwo was removed.
		Assert.False(flagTwo);
		Assert.True(flagOne);
		Assert.Equal(Color.red, chase.CVal);
	}

	[Fact] // J43
	public void SpawnedObjectsLoseTheCloneSuffixUnderTheirRootAndNodesTakeTheirTagAsName()
	{
		GameObject crate = Host.Prefab("Crate");
		crate.AddComponent<ObjectRoot>().rootName = "Props";
		Object.Instantiate(crate);
		Object.Instantiate(crate);
		GameObject node = Rig.Make("Node 7", Vector3.zero, null, "IdleNode");
		node.AddComponent<NodeFlags>();
		// After one frame both crate clones are children of a Props object and are named Crate
		// without the (Clone) suffix. The node named Node 7 takes its tag, IdleNode, as its name.
		Host.Frame();
		Transform props = GameObject.Find("Props").transform;
		Assert.Equal(2, props.childCount);
		Assert.Equal("Crate", props.GetChild(1).name);
		Assert.Equal("IdleNode", node.name);
	}

	[Fact] // J44
	public void TexturesScrollTheEarthAndLogoTurnAndTheSkyboxFollowsTheView()
	{
		Rig.Room();
		GameObject screen = Rig.Make("Screen", new Vector3(0, 2, 5));
		Rig.Shown(screen);
		screen.AddComponent<AnimatedTexture>();
		GameObject earth = Rig.Make("Earth", new Vector3(0, 50, 100));
		earth.AddComponent<Earth_Rotation>();
		GameObject logo = Rig.Make("Logo", new Vector3(0, 2, 5));
		logo.AddComponent<GUIrotation>();
		GameObject sky = Rig.Make("SkyboxCamera", new Vector3(0, 500, 0));
		sky.AddComponent<Camera>();
		sky.AddComponent<Skybox3DCamera>();

		// Holding Mouse X at 1 for half a second turns the view to about 90 degrees of yaw. The
		// skybox camera copies the main camera's rotation to within 0.01 degrees, though it sits
		// 500 units up.
		Rig.Hold("Mouse X", 1, 0.5f);
		Assert.InRange(sky.transform.eulerAngles.y, 89f, 91f);
		Assert.True(Quaternion.Angle(sky.transform.rotation, Camera.main.transform.rotation) < 0.01f);
		Host.Run(2.5f);
		// The screen's offset tracks Time.time times 0.5, so its texture scrolls half a unit per
		// second.
		Assert.Equal(Time.time * 0.5f, screen.renderer.material.mainTextureOffset.x, 3);
		Assert.InRange(earth.transform.eulerAngles.x, 0.95f, 1.05f);
		Assert.InRange(earth.transform.eulerAngles.y, 0.95f, 1.05f);
		Assert.InRange(logo.transform.eulerAngles.y, 5.95f, 6.1f);
	}

	[Fact] // J45
	public void ClickSendsTheUnitThereAndFireOneShootsItAtItsRateThenHitsTheWall()
	{
		Rig.Floor();
		Rig.Box("Wall", new Vector3(0, 1.5f, 10), new Vector3(4, 3, 0.2f));
		UnitPlayer player = Rig.UnitPlayer(new Vector3(0, 1, 0));
		UnitDiablo unit = Rig.UnitDiablo(new Vector3(-3, 0, 3));
		Host.Frame();
		// The bottom edge of the 60 degree view from 1.78 m (the controller rests its skin width up) meets the floor 3.08 m ahead.
		Rig.Click(512, 0);
		// After one second the unit stands on the clicked floor point, at x 0 and z about 3.08.
		Host.Run(1f);
		Assert.InRange(unit.transform.position.x, -0.01f, 0.01f);
		Assert.InRange(unit.transform.position.z, 3.07f, 3.09f);

		// Holding Fire1 leaves the unit's health between 0.01 and 5 after half a second, and the
		// unit is destroyed within another second. Later shots hit the wall's near face at z 9.9,
		// which is its centre at 10 minus half its 0.2 depth.
		Input.SetButton("Fire1", true);
		Host.Run(0.5f);
		Assert.InRange(unit.GetComponent<Health>().health, 0.01f, 5f);
		Host.Run(1f);
		Assert.False(unit);
		Host.Run(1f);
		Assert.InRange(GameObject.Find("WorldHitEffect(Clone)").transform.position.z, 9.89f, 9.91f);
		Assert.True(player.grounded);

		Input.SetButton("Fire1", false);
		// top keeps the highest y seen until the player is grounded again. The jump peaks between
		// 2.2 and 2.4, then the player rests at about 1.08.
		float top = 0;
		Rig.Press("Jump");
		Rig.Until(() =>
		{
			top = Mathf.Max(top, player.transform.position.y);
			return player.grounded;
		});
		Assert.InRange(top, 2.2f, 2.4f);
		Host.Run(1f);
		Assert.InRange(player.transform.position.y, 1.07f, 1.09f);
	}

	[Fact] // J46
	public void WPushesTheBodyForwardAndSpaceJumpsOnlyFromTheGround()
	{
		Rig.Floor();
		RigidBodyController body = Rig.RigidBody(new Vector3(0, 1, 0));
		Host.Frame();
		Assert.True(body.IsGrounded);
		Input.SetKey(KeyCode.W, true);
		Host.Run(1f);
		Input.SetKey(KeyCode.W, false);
		// A speed of about 10 and a distance of about 5 after one second fit a steady climb from
		// rest: the average speed of 5 over one second gives 5 units.
		Assert.InRange(body.Playerbody.velocity.z, 9.5f, 10.5f);
		Assert.InRange(body.transform.position.z, 4.5f, 5.5f);

		// Pressing Space on the ground sets the vertical velocity to exactly 5.
		Rig.Press(KeyCode.Space);
		Assert.Equal(5f, body.Playerbody.velocity.y, 3);
		Host.Run(0.5f);
		Assert.False(body.IsGrounded);
		Rig.Press(KeyCode.Space);
		Assert.Equal(5f, body.Playerbody.velocity.y, 3);

		// Sideways drift is braked sideways, without W.
		Input.SetKey(KeyCode.D, true);
		Host.Run(0.5f);
		Input.SetKey(KeyCode.D, false);
		Vector3 drift = body.Playerbody.velocity;
		Host.Run(1f);
		// Over that second the z velocity stays the same to three places. The x velocity falls to
		// at most 70% of the drift but stays above 0.1.
		Assert.Equal(drift.z, body.Playerbody.velocity.z, 3);
		Assert.InRange(body.Playerbody.velocity.x, 0.1f, drift.x * 0.7f);
	}

	[Fact] // J47
	public void SkillsTabShowsTheSkillsAndAClickRaisesTheHoveredSkillsLevel()
	{
		TabbedWindow window = Rig.SkillWindow("Dash", "Cloak");
		Skill cloak = window.skillTree.skillsRoot.transform.FindChild("Cloak").GetComponent<Skill>();
		Host.Frame();
		Assert.NotNull(Drawn("Content of Character page").text);
		Rig.Click(Drawn("Skills").rect);
		Assert.Null(Drawn("Content of Character page").text);
		Rect icon = Host.Draws.Find(d => d.texture == cloak.icon).rect;

		// GUI rects count y from the top and Input.mousePosition counts from the bottom, so
		// flipping y against Screen.height puts the pointer one pixel inside the icon's top-left
		// corner.
		Input.mousePosition = new Vector3(icon.x + 1, Screen.height - icon.y - 1, 0);
		Host.Frame();
		Assert.NotNull(Drawn("Cloak skill").text);
		Assert.NotNull(Drawn("Level: 1").text);
		Assert.Equal(Color.black, Drawn("Cost: 1").color);
		// The tooltip starts at the icon's right edge.
		Assert.Equal(icon.xMax, Drawn("Cloak skill").rect.x, 0);

		// After the click, Level is 1 while the labels read Level: 2 and Cost: 2. No Dash tooltip
		// is drawn, since only the hovered skill shows one.
		Rig.Click(icon);
		Assert.Equal(1, cloak.Level);
		Assert.NotNull(Drawn("Level: 2").text);
		Assert.NotNull(Drawn("Cost: 2").text);
		Assert.Null(Drawn("Dash skill").text);
	}
}
