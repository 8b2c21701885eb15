using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part of a level, shared by the example and the tests: it builds objects as a level
/// holds them (with blank placeholder art, sounds and clips), and presses keys, buttons and the mouse
/// between frames.
/// </summary>
public static partial class Rig
{
	public const int EnemyLayer = 8, CloneLayer = 9, RagdollLayer = 10, PlayerLayer = 14;
	public const int Everything = ~0;

	public static void Reset()
	{
		Host.Reset();
		AudioController.Reset();
		Random.seed = 1;
	}

	public static Texture Art(string name) { return new Texture2D(64, 64) { name = name }; }

	public static AudioClip Sound(string name, float length = 1f) { return new AudioClip(name, length); }

	/// <summary>Gives every unset public texture and sound of the script (or of a class it holds) a blank placeholder named after the field.</summary>
	public static T Placeholders<T>(T script) where T : class
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.GetValue(script) != null)
				continue;
			if (f.FieldType == typeof(Texture))
				f.SetValue(script, Art(f.Name));
			else if (f.FieldType == typeof(AudioClip))
				f.SetValue(script, Sound(f.Name));
		}
		return script;
	}

	public static GameObject Make(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent)
		{
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		go.transform.position = position;
		return go;
	}

	/// <summary>A solid box: floor, wall, button or prop.</summary>
	public static GameObject Box(string name, Vector3 position, Vector3 size, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = Make(name, position, parent, tag);
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	/// <summary>A trigger box that fires OnTriggerEnter, Stay and Exit.</summary>
	public static GameObject Trigger(string name, Vector3 position, Vector3 size, GameObject parent = null)
	{
		GameObject go = Box(name, position, size, parent);
		go.collider.isTrigger = true;
		return go;
	}

	public static Animation Clips(GameObject go, float length, params string[] names)
	{
		Animation anim = go.animation ?? go.AddComponent<Animation>();
		foreach (string n in names)
			anim.AddClip(n, length);
		return anim;
	}

	public static Renderer Shown(GameObject go, int materials = 1, bool skinned = false)
	{
		Renderer r = skinned ? (Renderer)go.AddComponent<SkinnedMeshRenderer>() : go.AddComponent<MeshRenderer>();
		r.materials = new Material[materials];
		for (int i = 0; i < materials; i++)
			r.materials[i] = new Material(go.name + " " + i);
		return r;
	}

	/// <summary>An effect prefab that clears itself away, as the level's effects do.</summary>
	public static GameObject Effect(string name, float life = 0.5f)
	{
		GameObject fx = Host.Prefab(name);
		fx.AddComponent<ParticleSystem>().duration = life;
		fx.AddComponent<AutoDestroy>();
		return fx;
	}

	public static GameObject Floor() { return Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60)); }

	/// <summary>The example's room: a floor, a wall 1.7 m ahead, and the player at the origin facing it.</summary>
	public static PlayerRig Room()
	{
		Floor();
		Box("Wall", new Vector3(0, 1.5f, 1.8f), new Vector3(4, 3, 0.2f));
		return Player(new Vector3(0, 1, 0));
	}

	/// <summary>Loads level 2 as the room and returns its player.</summary>
	public static PlayerRig LoadRoom()
	{
		PlayerRig built = null;
		Host.Levels[2] = () => built = Room();
		Host.Load(2);
		return built;
	}

	// Input, as a player gives it between frames.

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame();
	}

	public static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Frame();
		Input.SetKey(key, false);
		Host.Frame();
	}

	public static void Press(string button)
	{
		Input.SetButton(button, true);
		Host.Frame();
		Input.SetButton(button, false);
		Host.Frame();
	}

	/// <summary>Holds an axis (a trigger, stick or the mouse) for the given seconds, then lets it go.</summary>
	public static void Hold(string axis, float value, float seconds)
	{
		Input.SetAxis(axis, value);
		Host.Run(seconds);
		Input.SetAxis(axis, 0);
		Host.Frame();
	}

	/// <summary>Runs frames until the condition holds, for at most a minute of play; says whether it came to hold.</summary>
	public static bool Until(System.Func<bool> done)
	{
		for (int i = 0; i < 3600 && !done(); i++)
			Host.Frame();
		return done();
	}

	/// <summary>Pulls the fragment trigger; returns the clone it made, or null.</summary>
	public static GameObject Fragment()
	{
		Hold("Fragment", 1, 0.1f);
		Frames(2);
		return GameObject.FindGameObjectWithTag("Clone1");
	}

	/// <summary>Whether the GUI drew the texture in the last frame.</summary>
	public static bool Drawn(Texture texture) { return Host.Draws.Exists(d => d.texture == texture); }

	/// <summary>Clicks the left mouse button at a screen point (pixels, from the bottom left).</summary>
	public static void Click(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Press(KeyCode.Mouse0);
	}

	// The player, the scientist and their prefabs, as the levels hold them.

	/// <summary>Player_v5 with its camera, hands and body, and the pause camera it switches to.</summary>
	public static PlayerRig Player(Vector3 position)
	{
		var r = new PlayerRig();
		// The pause menu starts before the player, which then turns its camera off until a pause.
		r.PauseCamera = Make("PauseCamera", new Vector3(0, 100, 0));
		r.Pause = r.PauseCamera.AddComponent<PauseMenu>();
		r.Pause.PauseCamera = r.PauseCamera;
		r.Pause.MenuCam = r.PauseCamera.AddComponent<Camera>();
		r.Pause.ReturnButton = Box("ReturnButton", new Vector3(0, 100.5f, 5), new Vector3(2, 0.8f, 0.2f), r.PauseCamera);
		r.Pause.ExitButton = Box("ExitButton", new Vector3(0, 99.5f, 5), new Vector3(2, 0.8f, 0.2f), r.PauseCamera);
		Shown(r.Pause.ReturnButtonHover = Make("ReturnButtonHover", new Vector3(0, 100.5f, 5.2f), r.PauseCamera));
		Shown(r.Pause.ExitButtonHover = Make("ExitButtonHover", new Vector3(0, 99.5f, 5.2f), r.PauseCamera));

		GameObject p = r.Player = Make("Player_v5", position, null, "Player");
		p.layer = PlayerLayer;
		p.AddComponent<CharacterController>();
		r.Controller = p.AddComponent<PlayerController>();
		r.Main = Placeholders(p.AddComponent<UnitMain>());
		r.Health = Placeholders(p.AddComponent<Health>());
		r.Health.isPlayer = true;
		r.Clones = Placeholders(p.AddComponent<Clones>());
		r.Sounds = p.AddComponent<player_SFX>();
		r.BodyLook = p.AddComponent<MouseLook>();

		Vector3 eye = position + new Vector3(0, 0.7f, 0);
		r.FPSCamera = Make("FPSCamera", eye, p, "FPSCamera");
		r.FPSCamera.AddComponent<Camera>();
		r.FPSCamera.AddComponent<MotionBlur>();
		r.CameraLook = r.FPSCamera.AddComponent<MouseLook>();
		r.CameraLook.axes = MouseLook.RotationAxes.MouseY;
		Make("Main Camera", eye, r.FPSCamera, "MainCamera").AddComponent<Camera>();
		r.RightHand = Hand("player_Right_Hand", r.FPSCamera, true);
		r.LeftHand = Hand("player_Left_Hand", r.FPSCamera, false);
		Clips(Make("player_Cuff", eye, Make("Cuff_GO", eye, r.FPSCamera)), 0.5f, "Cuff_Assimilate");
		GameObject sphere = Make("Sphere_Effect", eye, r.FPSCamera);
		Clips(sphere, 0.5f, "Sphere_Fragment");
		r.Body = Make("player_subject12_final", position, p);
		Clips(r.Body, 0.9f, "Player_Jump", "Player_Walk", "Player_Idle");
		Make("MyTrigger", position, p, "MyTrigger");

		UnitMain m = r.Main;
		m.RHand = r.RightHand;
		m.LHand = r.LeftHand;
		m.Sphere_Effect = sphere;
		m.AssBolt_Location = Make("AssBolt_Location", eye, r.FPSCamera);
		m.LightningOrb = Effect("LightningOrb");
		m.AssBolt = Effect("AssBolt");
		m.RetractParticles = Effect("RetractParticles");
		m.PauseCamera = r.PauseCamera;
		m.CloneMask = Physics.DefaultRaycastLayers;
		m.enemyplusglass = (1 << EnemyLayer) | 1;
		m.SlideKillMask = 1 << EnemyLayer;
		r.Clones.Player = p;
		r.Clones.ShadowWithCam1 = ClonePrefab();
		r.Clones.IgnoreforSpawn = Physics.DefaultRaycastLayers & ~(1 << PlayerLayer);
		r.Pause.MainCamera = r.FPSCamera;
		return r;
	}

	static GameObject Hand(string name, GameObject camera, bool right)
	{
		GameObject hand = Make(name, camera.transform.position, camera);
		string side = right ? "RHand" : "LHand";
		Clips(hand, 0.5f, "Idle", "Assimilation", "FLUX", side + "_Recall", side + "_Fragment", side + "_Detonate", "Walk" + side);
		ParticleEmitter lightning = hand.AddComponent<ParticleEmitter>();
		Hands_Walking_Anim walk = hand.AddComponent<Hands_Walking_Anim>();
		walk.isRight = right;
		walk.isLeft = !right;
		if (right)
		{
			ScrollRight scroll = Placeholders(hand.AddComponent<ScrollRight>());
			scroll.HandEffect = new Material(side + "Effect");
			scroll.LightningParticle = lightning;
		}
		else
		{
			ScrollLeft scroll = Placeholders(hand.AddComponent<ScrollLeft>());
			scroll.HandEffect = new Material(side + "Effect");
			scroll.LightningParticle = lightning;
		}
		return hand;
	}

	/// <summary>The clone the player fragments: player_Subject12, tagged Clone1, with its PiP camera.</summary>
	public static GameObject ClonePrefab()
	{
		GameObject c = Host.Prefab("player_Subject12");
		c.tag = "Clone1";
		c.layer = CloneLayer;
		c.AddComponent<CapsuleCollider>();
		c.AddComponent<Animator>();
		CloneAI ai = c.AddComponent<CloneAI>();
		Placeholders(c.AddComponent<Health>()).isClone = true;
		Make("NewCloneCam", new Vector3(0, 0.7f, 0), c).AddComponent<Camera>();
		ai.SparkLocation = Make("SparkLocation", Vector3.zero, c);
		ai.SuicideRingLocation = Make("SuicideRingLocation", Vector3.zero, c);
		ai.BlackHoleLocation = Make("BlackHoleLocation", Vector3.zero, c);
		ai.Four_Clones_Spark = Effect("Four_Clones_Spark");
		ai.SuicideBlast = Effect("SuicideBlast");
		ai.SuicideRing = Effect("SuicideRing");
		ai.BlackHole = Effect("BlackHole");
		ai.enemyMask = 1 << EnemyLayer;
		return c;
	}

	/// <summary>A scientist, Scientist_v3, facing the given yaw, with its gun, scanner and tag highlight; or its prefab.</summary>
	public static GameObject Scientist(Vector3 position, float yaw = 0, bool prefab = false)
	{
		GameObject s = prefab ? Host.Prefab("Scientist_v3") : Make("Scientist_v3", position);
		s.tag = "Scientist";
		s.layer = EnemyLayer;
		s.transform.rotation = Quaternion.Euler(0, yaw, 0);
		Transform t = s.transform;
		s.AddComponent<CapsuleCollider>();
		Clips(s, 1f, "Scientist_Walk", "Scientist_Idle", "Scientist_Run", "Scientist_Shoot", "Scientist_ArmsCrossed", "Scientist_Fidget", "Scientist_Talk");
		s.AddComponent<AudioSource>();
		s.AddComponent<MeshExploder>();
		// Health starts first, so the brain finds it filled when it sets off on its patrol.
		Health hp = Placeholders(s.AddComponent<Health>());
		hp.isScientist = true;
		hp.RagScientist = Ragdoll();
		UnitAI ai = Placeholders(s.AddComponent<UnitAI>());
		ai.isScientist = true;
		ai.enemyMask = (1 << PlayerLayer) | (1 << CloneLayer);
		ai.RagMask = 1 << RagdollLayer;
		Make("Firepoint", t.TransformPoint(new Vector3(0, 0.5f, 0.6f)), s);
		ai.ScannerOrigin = Make("ScannerOrigin", t.TransformPoint(new Vector3(0, 0.7f, 0.3f)), s);
		ai.ScannerEnd1 = Make("ScannerEnd1", t.TransformPoint(new Vector3(0, 0.7f, 1f)), s);
		ai.ScannerObject1 = Make("ScannerObject1", t.TransformPoint(new Vector3(0, 0.7f, 0.3f)), s);
		EnemyWeapon gun = Make("Gun", t.TransformPoint(new Vector3(0.3f, 0.5f, 0.5f)), s).AddComponent<EnemyWeapon>();
		gun.FireEffect = Effect("FireEffect");
		gun.worldHitEffect = Effect("WorldHitEffect");
		GameObject highlight = Make("ScientistTag", position, s);
		Shown(highlight, 3);
		highlight.AddComponent<Tagging>().myMaterials = new[] { new Material("Glow 0"), new Material("Glow 1"), new Material("Glow 2") };
		return s;
	}

	/// <summary>The scientist's ragdoll, which clears itself away.</summary>
	public static GameObject Ragdoll()
	{
		GameObject rag = Host.Prefab("RagScientist");
		rag.layer = RagdollLayer;
		rag.AddComponent<BoxCollider>();
		rag.AddComponent<Rigidbody>().useGravity = false;
		AutoDestroy remover = rag.AddComponent<AutoDestroy>();
		remover.isRagdoll = true;
		remover.RDDeathTime = 5f;
		return rag;
	}
}

/// <summary>The player as Rig.Player builds it, with the parts the host reaches.</summary>
public class PlayerRig
{
	public GameObject Player, FPSCamera, RightHand, LeftHand, Body, PauseCamera;
	public UnitMain Main;
	public Health Health;
	public Clones Clones;
	public PlayerController Controller;
	public player_SFX Sounds;
	public MouseLook BodyLook, CameraLook;
	public PauseMenu Pause;
}
