using UnityEngine;

/// <summary>
/// A frame record of a preset animation. Entry 0 of a preset carries the frame count in total;
/// entries 1 and up hold the frames.
/// </summary>
public class SaveArray1 : SaveOld1.SaveArray {
	public int total;
}
