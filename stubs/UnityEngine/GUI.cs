// Stand-in for the Unity 4 engine (not the engine itself): the immediate-mode GUI. Nothing is
// rendered: each repaint's draws go to Host.Draws, and GUILayout places controls one after another.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum EventType { MouseDown, MouseUp, Repaint, Layout, repaint = Repaint }

	public class Event
	{
		internal Vector2 screenMouse;
		public EventType type;

		public static Event current { get; internal set; }

		/// <summary>The mouse in GUI coordinates (y down), relative to the window or area being laid out.</summary>
		public Vector2 mousePosition { get { return screenMouse - GUI.origin; } }
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public class GUIStyle
	{
		public RectOffset padding = new RectOffset { left = 6, right = 6, top = 3, bottom = 3 };
	}

	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style;
			if (!styles.TryGetValue(styleName, out style))
				styles[styleName] = style = new GUIStyle();
			return style;
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Color color = Color.white;
		public static int depth;
		public static GUISkin skin;
		static readonly GUISkin defaultSkin = new GUISkin();

		internal static Vector2 origin;

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill)
		{
			// The scale mode is ignored here and only the rect is recorded, while Unity stretches,
			// crops or fits the texture as asked.
			Draw(position, image, null);
		}

		internal static void Draw(Rect position, Texture image, string text)
		{
			if (Event.current.type == EventType.Repaint)
				Host.Draws.Add(new GUIDraw { rect = new Rect(position.x + origin.x, position.y + origin.y, position.width, position.height), texture = image, text = text, color = color });
		}

		/// <summary>Runs the window function inside the window's rect, which is in screen coordinates wherever it is called.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Vector2 outer = origin;
			origin = new Vector2(clientRect.x, clientRect.y);
			GUILayout.Begin(new Rect(0, 0, clientRect.width, clientRect.height), false);
			func(id);
			GUILayout.End();
			origin = outer;
			return clientRect;
		}

		/// <summary>
		/// Empty here; Unity moves the window in front of the others.
		/// </summary>
		public static void BringWindowToFront(int windowID) { }

		/// <summary>OnGUI runs with a mouse event in a frame where a mouse button goes down or up, then with a repaint.</summary>
		internal static void RunPasses()
		{
			var screen = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			var passes = new List<EventType>();
			for (int b = 0; b < 3; b++)
				if (Input.GetMouseButtonDown(b) || Input.GetMouseButtonUp(b))
				{
					passes.Add(Input.GetMouseButtonDown(b) ? EventType.MouseDown : EventType.MouseUp);
					break;
				}
			// No Layout event is sent here, unlike Unity, which calls OnGUI with a Layout event
			// before each other event.
			passes.Add(EventType.Repaint);
			Host.Draws.Clear();
			foreach (EventType type in passes)
			{
				Event.current = new Event { type = type, screenMouse = screen };
				foreach (MonoBehaviour b in Scene.Behaviours())
					if (!b.destroyed && b.enabled && b.started && b.gameObject.activeInHierarchy)
					{
						color = Color.white;
						depth = 0;
						skin = defaultSkin;
						origin = new Vector2(0, 0);
						GUILayout.Begin(new Rect(0, 0, Screen.width, Screen.height), false);
						Scene.Call(b, "OnGUI");
					}
			}
		}
	}

	/// <summary>Places controls one after another, down a column or across inside BeginHorizontal.</summary>
	public static class GUILayout
	{
		class Group
		{
			public Rect area;
			public bool across;
			public float x, y, extent;
			public Vector2 outerOrigin;
		}

		const float Spacing = 4, LineHeight = 20, CharWidth = 7;
		static readonly Stack<Group> groups = new Stack<Group>();
		internal static Rect last;

		internal static void Begin(Rect area, bool across)
		{
			groups.Clear();
			groups.Push(new Group { area = area, across = across, outerOrigin = GUI.origin });
		}

		internal static void End() { groups.Clear(); }

		static Rect Place(float width, float height)
		{
			Group g = groups.Peek();
			last = new Rect(g.x, g.y, width, height);
			if (g.across)
			{
				g.x += width + Spacing;
				g.extent = Math.Max(g.extent, height);
			}
			else
			{
				g.y += height + Spacing;
				g.extent = Math.Max(g.extent, width);
			}
			return last;
		}

		static bool Clicked(Rect r)
		{
			return Event.current.type == EventType.MouseUp && r.Contains(Event.current.mousePosition);
		}

		public static bool Button(string text, GUIStyle style)
		{
			Rect r = Place(text.Length * CharWidth + style.padding.left + style.padding.right, LineHeight);
			GUI.Draw(r, null, text);
			return Clicked(r);
		}

		public static bool Button(Texture image)
		{
			Rect r = Place(image.width, image.height);
			GUI.Draw(r, image, null);
			return Clicked(r);
		}

		public static void Label(string text)
		{
			GUI.Draw(Place(text.Length * CharWidth, LineHeight), null, text);
		}

		/// <summary>
		/// Takes no room here, unlike Unity, where it expands to fill the space left in the group.
		/// </summary>
		public static void FlexibleSpace() { }

		public static void BeginHorizontal()
		{
			Group outer = groups.Peek();
			groups.Push(new Group { area = new Rect(outer.x, outer.y, 0, 0), across = true, x = outer.x, y = outer.y, outerOrigin = GUI.origin });
		}

		public static void EndHorizontal()
		{
			Group row = groups.Pop();
			Group outer = groups.Peek();
			float width = row.x - row.area.x;
			if (outer.across)
				outer.x += width;
			else
				outer.y += row.extent + Spacing;
		}

		public static void BeginArea(Rect screenRect, GUIStyle style)
		{
			Vector2 outer = GUI.origin;
			GUI.origin += new Vector2(screenRect.x, screenRect.y);
			groups.Push(new Group { area = screenRect, outerOrigin = outer });
		}

		public static void EndArea()
		{
			GUI.origin = groups.Pop().outerOrigin;
		}

		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text)
		{
			var saved = new Stack<Group>(groups.ToArray());
			GUI.Window(id, screenRect, func, text);
			groups.Clear();
			foreach (Group g in saved)
				groups.Push(g);
			return screenRect;
		}
	}

	public static class GUILayoutUtility
	{
		public static Rect GetLastRect() { return GUILayout.last; }
	}
}
