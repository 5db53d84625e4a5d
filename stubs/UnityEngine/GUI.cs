// Stand-in for Unity's immediate-mode GUI: nothing is drawn. Each call lays out its rect (groups,
// areas, windows, scale) and records what it shows, so the host can print the last GUI pass;
// GUI.Button returns true for the host's click inside its rect while GUI.enabled.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp, Repaint, Layout }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current = new Event();
	}

	public class GUISkin : Object { }

	public class GUIStyle
	{
		public string name = "";
		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
		{
			GUI.scale = new Vector2(GUI.scale.x * scale.x, GUI.scale.y * scale.y);
			GUI.shift = new Vector2(pivot.x + (GUI.shift.x - pivot.x) * scale.x, pivot.y + (GUI.shift.y - pivot.y) * scale.y);
		}
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture) { GUI.DrawTexture(screenRect, texture); }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin;
		public static Color color = Color.white;
		public static int depth;
		public static bool enabled = true;
		internal static Vector2 scale, shift;
		internal static Stack<Vector2> groups = new Stack<Vector2>();
		internal static List<string> shown = new List<string>();
		internal static Vector2? click;

		// Reset before each script's OnGUI, as Unity does.
		internal static void Begin()
		{
			scale = new Vector2(1, 1);
			shift = new Vector2(0, 0);
			groups.Clear();
			groups.Push(new Vector2(0, 0));
			color = Color.white;
			enabled = true;
		}

		internal static Rect Screen(Rect r)
		{
			Vector2 g = groups.Peek();
			return new Rect((g.x + r.x) * scale.x + shift.x, (g.y + r.y) * scale.y + shift.y, r.width * scale.x, r.height * scale.y);
		}

		static void Show(string kind, Rect r, string text) { shown.Add(kind + " " + Screen(r) + (text == "" ? "" : " " + text)); }

		public static void BeginGroup(Rect r) { Vector2 g = groups.Peek(); groups.Push(new Vector2(g.x + r.x, g.y + r.y)); }
		public static void EndGroup() { groups.Pop(); }
		public static void DrawTexture(Rect r, Texture image) { Show("texture", r, image == null ? "" : image.name); }
		public static void Label(Rect r, string text) { Show("label", r, text); }
		/// <summary>
		/// The style is ignored in this stub, unlike Unity, which draws with it; the same holds for
		/// the Box, Button and Window overloads that take a style.
		/// </summary>
		public static void Label(Rect r, string text, GUIStyle style) { Show("label", r, text); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Show("image", r, image == null ? "" : image.name); }
		public static void Box(Rect r, string text) { Show("box", r, text); }
		public static void Box(Rect r, string text, GUIStyle style) { Show("box", r, text); }
		public static bool Button(Rect r, string text) { return Button(r, text, "button"); }
		public static bool Button(Rect r, string text, GUIStyle style)
		{
			Show(enabled ? "button" : "button(off)", r, text);
			if (!enabled || click == null || !Screen(r).Contains(click.Value)) return false;
			click = null;
			return true;
		}
		public static Rect Window(int id, Rect r, WindowFunction func, string text) { return Window(id, r, func, text, "window"); }
		public static Rect Window(int id, Rect r, WindowFunction func, string text, GUIStyle style)
		{
			Show("window", r, text);
			BeginGroup(r);
			func(id);
			EndGroup();
			return r;
		}
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which brings that window in front of the
		/// others.
		/// </summary>
		public static void BringWindowToFront(int id) { }
	}

	public static class GUILayout
	{
		static float next;
		public static void BeginArea(Rect r) { GUI.BeginGroup(r); next = 0; }
		public static void EndArea() { GUI.EndGroup(); }
		/// <summary>
		/// Each label gets a fixed 200 by 20 rect below the last in this stub, unlike Unity, which
		/// sizes it from its text and style.
		/// </summary>
		public static void Label(string text) { GUI.Label(new Rect(0, next, 200, 20), text); next += 20; }
	}
}
