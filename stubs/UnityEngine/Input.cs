// Stand-in for the Unity 4 engine (not the engine itself): input the host sets, time, screen,
// application and debug output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Return, Escape, Space, LeftShift,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Mouse0, Mouse1, Mouse2
	}

	/// <summary>
	/// The keyboard, mouse and gamepad. The host holds keys (mouse buttons are Mouse0 to Mouse2),
	/// named buttons and axes; a Down or Up form is true only in the frame the change is seen.
	/// As in Unity's default input settings, "Horizontal" and "Vertical" follow WASD and the arrows.
	/// </summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		static readonly HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static string[] joysticks = new string[0];

		public static Vector3 mousePosition { get; set; }

		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetJoystickNames(params string[] names) { joysticks = names; }

		internal static void Reset()
		{
			keys.Clear();
			lastKeys.Clear();
			buttons.Clear();
			lastButtons.Clear();
			axes.Clear();
			joysticks = new string[0];
			mousePosition = Vector3.zero;
		}

		internal static void EndFrame()
		{
			lastKeys.Clear();
			lastKeys.UnionWith(keys);
			lastButtons.Clear();
			lastButtons.UnionWith(buttons);
		}

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Key(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Key(name)); }

		static KeyCode Key(string name)
		{
			KeyCode key;
			// An unknown name gives KeyCode.None here rather than the ArgumentException Unity
			// throws. Unity key names such as "left shift" or "up" match no KeyCode here.
			return Enum.TryParse(name, true, out key) ? key : KeyCode.None;
		}

		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		static bool Held(string name, HashSet<string> named, HashSet<KeyCode> held)
		{
			if (named.Contains(name))
				return true;
			if (name == "Horizontal")
				return held.Contains(KeyCode.A) || held.Contains(KeyCode.D) || held.Contains(KeyCode.LeftArrow) || held.Contains(KeyCode.RightArrow);
			if (name == "Vertical")
				return held.Contains(KeyCode.W) || held.Contains(KeyCode.S) || held.Contains(KeyCode.UpArrow) || held.Contains(KeyCode.DownArrow);
			return false;
		}

		public static bool GetButton(string name) { return Held(name, buttons, keys); }
		public static bool GetButtonDown(string name) { return Held(name, buttons, keys) && !Held(name, lastButtons, lastKeys); }
		public static bool GetButtonUp(string name) { return !Held(name, buttons, keys) && Held(name, lastButtons, lastKeys); }

		public static float GetAxis(string name)
		{
			float value;
			if (axes.TryGetValue(name, out value) && value != 0)
				return value;
			if (name == "Horizontal")
				return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
			if (name == "Vertical")
				return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1 : 0);
			return 0;
		}
		/// <summary>
		/// GetAxisRaw gives the same value as GetAxis here. In Unity, GetAxis on keys is smoothed
		/// over several frames and only GetAxisRaw jumps straight to -1, 0 or 1.
		/// </summary>
		public static float GetAxisRaw(string name) { return GetAxis(name); }

		public static string[] GetJoystickNames() { return (string[])joysticks.Clone(); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Scene.time; } }
		public static float realtimeSinceStartup { get { return (float)Scene.realTime; } }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool showCursor = true, lockCursor;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>Loads the level at the end of the frame.</summary>
		public static void LoadLevel(int index) { Scene.pendingLevel = index; }

		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0) { }
	}
}
