// Stand-in for the MouseOperations helper, which drives the operating system's mouse: a press
// and/or release of the left button at the current pointer, given to the engine stand-in's input
// on the next frames.
using System;
using UnityEngine;

public static class MouseOperations
{
	[Flags]
	public enum MouseEventFlags
	{
		LeftDown = 0x02,
		LeftUp = 0x04
	}

	public static void MouseEvent(MouseEventFlags value)
	{
		Vector3 p = Input.mousePosition;
		if ((value & MouseEventFlags.LeftDown) != 0)
			Player.Queue(() => Player.Touch(0, TouchPhase.Began, p.x, p.y));
		if ((value & MouseEventFlags.LeftUp) != 0)
			Player.Queue(() => Player.Touch(0, TouchPhase.Ended, p.x, p.y));
	}
}
