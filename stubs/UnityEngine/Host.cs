// Stand-in for the Unity 4 engine (not the engine itself): the scene and the frame, run by a host
// (the example or a test) through Host, in Unity's order of messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>One thing the GUI drew in the last frame: a texture or a label, with its screen rect and colour.</summary>
	public struct GUIDraw
	{
		public Rect rect;
		public Texture texture;
		public string text;
		public Color color;
	}

	/// <summary>What the host (the example or a test) uses to drive the stand-in.</summary>
	public static class Host
	{
		/// <summary>What builds each level when Application.LoadLevel reaches it.</summary>
		public static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
		/// <summary>The screen: what the GUI drew in the last frame.</summary>
		public static readonly List<GUIDraw> Draws = new List<GUIDraw>();
		/// <summary>Exceptions scripts threw; as in Unity, the frame logs them and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested;

		/// <summary>Empties the scene and puts time, input, screen and levels back as at start-up.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Scene.objects.ToArray())
				Scene.DestroyNow(go);
			Scene.objects.Clear();
			Scene.routines.Clear();
			Scene.invokes.Clear();
			Scene.destroys.Clear();
			Physics.touching.Clear();
			Scene.pendingLevel = -1;
			Scene.time = Scene.realTime = Scene.fixedTime = 0;
			Scene.frame = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Input.Reset();
			Screen.width = 1024;
			Screen.height = 768;
			Screen.showCursor = true;
			Screen.lockCursor = false;
			Application.loadedLevel = 0;
			Levels.Clear();
			Draws.Clear();
			Errors.Clear();
			QuitRequested = false;
		}

		/// <summary>A template kept out of the scene: not found, not updated; its copies join the scene.</summary>
		public static GameObject Prefab(string name)
		{
			return new GameObject(name) { prefab = true };
		}

		/// <summary>Loads a level at once, as Application.LoadLevel does at the end of a frame.</summary>
		public static void Load(int level)
		{
			Scene.pendingLevel = level;
			Scene.LoadPending();
		}

		/// <summary>Runs one frame of dt unscaled seconds.</summary>
		public static void Frame(float dt = 1f / 60f)
		{
			Scene.frame++;
			Scene.realTime += dt;
			Time.deltaTime = dt * Time.timeScale;
			Scene.time += Time.deltaTime;
			Scene.StartPending();

			float frameDelta = Time.deltaTime;
			Scene.fixedTime += frameDelta;
			while (Scene.fixedTime >= Time.fixedDeltaTime - 1e-6)
			{
				Scene.fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Scene.SendAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.deltaTime = frameDelta;

			Scene.StartPending();
			Scene.SendAll("Update");
			foreach (Component c in Scene.Components())
			{
				if (c is NavMeshAgent)
					((NavMeshAgent)c).Step(frameDelta);
				else if (c is Animation)
					((Animation)c).Step(frameDelta);
			}
			Scene.RunInvokes();
			Scene.RunCoroutines();
			Scene.SendAll("LateUpdate");
			GUI.RunPasses();
			Scene.RunDestroys();
			Scene.LoadPending();
			Input.EndFrame();
		}

		/// <summary>Runs frames of dt for the given unscaled seconds.</summary>
		public static void Run(float seconds, float dt = 1f / 60f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt)
				Frame(dt);
		}
	}

	internal static class Scene
	{
		internal struct Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static int pendingLevel = -1, frame;
		internal static double time, realTime, fixedTime;

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>The components of active scene objects, as they stand now.</summary>
		internal static List<Component> Components()
		{
			var all = new List<Component>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					all.AddRange(go.components);
			return all;
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.started && b.gameObject.activeInHierarchy;
		}

		/// <summary>A message method by name on the type or its bases, public or not.</summary>
		internal static MethodInfo Method(Type type, string name, int arguments)
		{
			string key = type.FullName + ":" + name + ":" + arguments;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == arguments)
					{
						found = m;
						break;
					}
			return methods[key] = found;
		}

		/// <summary>Calls a method as Unity calls a message: an exception is logged and the frame goes on.</summary>
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name, args.Length);
			if (m == null)
				return;
			try
			{
				object result = m.Invoke(b, args);
				if (result is System.Collections.IEnumerator)
					b.StartCoroutine((System.Collections.IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Log(e.InnerException);
			}
		}

		internal static void Log(Exception e)
		{
			Host.Errors.Add(e);
			Console.WriteLine("Exception: " + e);
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			var all = new List<MonoBehaviour>();
			foreach (Component c in Components())
				if (c is MonoBehaviour)
					all.Add((MonoBehaviour)c);
			return all;
		}

		internal static void SendAll(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (Runs(b))
					Call(b, message);
		}

		/// <summary>Sends a message to every script on the object, enabled or not, as trigger messages are sent.</summary>
		internal static void Send(GameObject go, string message, object arg)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Call((MonoBehaviour)c, message, arg);
		}

		internal static void Awake(Component c)
		{
			if (c.awoken)
				return;
			c.awoken = true;
			c.Awoken();
			if (c is MonoBehaviour)
				Call((MonoBehaviour)c, "Awake");
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				Awake(c);
			foreach (Transform child in go.transform.children.ToArray())
				AwakeTree(child.gameObject);
		}

		/// <summary>Start runs once for each enabled behaviour before its first update, including behaviours started meanwhile.</summary>
		internal static void StartPending()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in Behaviours())
					if (!b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					{
						b.started = any = true;
						Call(b, "Start");
					}
			}
		}

		/// <summary>Runs a coroutine on to its next yield; a routine waiting on one that ends goes on at once.</summary>
		internal static void Step(Coroutine c)
		{
			while (!c.done)
			{
				bool more;
				try
				{
					more = c.routine.MoveNext();
				}
				catch (Exception e)
				{
					Log(e);
					more = false;
				}
				if (c.done)
					return;
				if (!more)
				{
					c.done = true;
					foreach (Coroutine waiting in routines.ToArray())
						if (waiting.waitingOn == c && !waiting.done)
							Step(waiting);
					return;
				}
				object current = c.routine.Current;
				Coroutine child = current as Coroutine;
				if (child != null && child.done)
					continue;
				c.waitingOn = current;
				c.frame = frame;
				if (current is WaitForSeconds)
					c.resumeAt = time + ((WaitForSeconds)current).seconds;
				return;
			}
		}

		internal static void RunCoroutines()
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done)
					continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				if (c.frame == frame)
					continue;
				Coroutine child = c.waitingOn as Coroutine;
				if (child != null ? child.done : !(c.waitingOn is WaitForSeconds) || time >= c.resumeAt)
					Step(c);
			}
			routines.RemoveAll(c => c.done);
		}

		internal static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.due > time)
					continue;
				invokes.Remove(i);
				if (!i.owner.destroyed)
					Call(i.owner, i.method);
			}
		}

		internal static void RunDestroys()
		{
			foreach (var d in destroys.ToArray())
				if (d.Value <= time)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		internal static void DestroyNow(Object o)
		{
			GameObject go = o as GameObject;
			if (go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components)
					c.destroyed = true;
				Transform parent = go.transform.parentTransform;
				if (parent)
					parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Component && !(o is Transform))
				((Component)o).gameObject.components.Remove((Component)o);
			if (o is Transform)
				return;
			o.destroyed = true;
		}

		/// <summary>Destroys every scene object not kept by DontDestroyOnLoad and builds the new level.</summary>
		internal static void LoadPending()
		{
			if (pendingLevel < 0)
				return;
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
				if (!go.prefab && !go.transform.parentTransform && !go.keepOnLoad)
					DestroyNow(go);
			Application.loadedLevel = level;
			Action build;
			if (Host.Levels.TryGetValue(level, out build))
				build();
		}
	}
}
