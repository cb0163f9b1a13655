// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; controls answer the
// pointer (origin top-left). A button is clicked on the frame a press that began inside it is
// released inside it; windows and scroll views offset and clip what is inside.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public float fixedWidth, fixedHeight;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight; fontSize = other.fontSize;
			normal = new GUIStyleState { background = other.normal.background };
		}
		/// <summary>
		/// Keeps only the name; Unity looks the name up in the current skin and takes that style's
		/// settings.
		/// </summary>
		public static implicit operator GUIStyle(string str) { return new GUIStyle { name = str }; }
	}

	public class GUISkin : Object
	{
		public GUIStyle horizontalSlider = new GUIStyle { name = "horizontalslider" };
		public GUIStyle horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" };
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin = new GUISkin();

		// This frame's pointer in GUI coordinates, where the press began, and its state.
		internal static Vector2 pointer, pressStart;
		internal static bool held, released;
		static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		static readonly Stack<Rect> clips = new Stack<Rect>();

		internal static void BeginFrame()
		{
			offsets.Clear(); clips.Clear();
			offsets.Push(Vector2.zero);
			clips.Push(new Rect(0, 0, Screen.width, Screen.height));
		}

		static Rect Place(Rect r) { Vector2 o = offsets.Peek(); return new Rect(r.x + o.x, r.y + o.y, r.width, r.height); }
		static bool Inside(Rect r, Vector2 p) { return r.Contains(p) && clips.Peek().Contains(p); }

		static void Push(Rect area, Vector2 offset)
		{
			Rect a = Place(area), c = clips.Peek();
			float x = Mathf.Max(a.x, c.x), y = Mathf.Max(a.y, c.y);
			clips.Push(new Rect(x, y, Mathf.Max(0, Mathf.Min(a.xMax, c.xMax) - x), Mathf.Max(0, Mathf.Min(a.yMax, c.yMax) - y)));
			offsets.Push(new Vector2(a.x - offset.x, a.y - offset.y));
		}
		static void Pop() { if (offsets.Count > 1) { offsets.Pop(); clips.Pop(); } }

		static bool Clicked(Rect position)
		{
			Rect r = Place(position);
			return released && Inside(r, pressStart) && Inside(r, pointer);
		}

		public static bool Button(Rect position, string text) { return Clicked(position); }
		public static bool Button(Rect position, Texture image) { return Clicked(position); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Clicked(position); }

		public static void Label(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }

		// Follows a press that began inside it.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			Rect r = Place(position);
			if ((held || released) && Inside(r, pressStart) && r.width > 0)
				value = leftValue + Mathf.Clamp01((pointer.x - r.x) / r.width) * (rightValue - leftValue);
			return value;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Push(clientRect, Vector2.zero);
			try { func(id); } finally { Pop(); }
			return clientRect;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return BeginScrollView(position, scrollPosition, viewRect, false, false);
		}
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(0, viewRect.width - position.width));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Mathf.Max(0, viewRect.height - position.height));
			Push(position, scrollPosition);
			return scrollPosition;
		}
		public static void EndScrollView() { Pop(); }
	}
}
