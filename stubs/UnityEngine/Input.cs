// Stand-in for the Unity engine's Input, fed by the player loop (Player.cs): scripted touches,
// the mouse simulated from the first touch as on a phone, and keys.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Space = 32, Escape = 27, Mouse0 = 323 }

	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static Vector3 pointer;
		internal static Vector2 pointerMove;
		internal static readonly HashSet<string> keys = new HashSet<string>();

		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= current.Length) throw new ArgumentException("Index out of bounds.");
			return current[index];
		}

		static TouchPhase? First { get { return current.Length > 0 ? current[0].phase : (TouchPhase?)null; } }
		public static Vector3 mousePosition { get { return pointer; } }
		/// <summary>
		/// Only button 0 exists here, taken from the first touch; Unity also reports buttons 1 and
		/// 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && First == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && (First == TouchPhase.Ended || First == TouchPhase.Canceled); }
		public static bool GetMouseButton(int button) { return button == 0 && First != null && !GetMouseButtonUp(0); }

		// Pointer movement in pixels times 0.1 (none on the frame a touch begins).
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return pointerMove.x * 0.1f;
			if (axisName == "Mouse Y") return pointerMove.y * 0.1f;
			// Any other axis name gives 0 in this stub, unlike Unity, which throws for undefined
			// axes.
			return 0f;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Mouse0 ? GetMouseButtonDown(0) : keys.Contains(key.ToString().ToLowerInvariant());
		}
		public static bool GetKeyDown(string name) { return keys.Contains(name); }
	}
}
