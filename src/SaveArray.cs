/*
 * Frame record: a name plus positions and rotations. The three-argument constructor fills entry 0
 * of ten-slot arrays; the parameterless one swaps in eight zero positions and six all-zero
 * quaternions.
 */
using UnityEngine;

public class SaveArray {
	public string name;
	public Vector3[] savePositions = new Vector3[10];
	public Quaternion[] saveRotations = new Quaternion[10];
	public SaveArray(string n, Vector3 p,Quaternion r)
	{
		name  = n;
		savePositions[0] = p;
		saveRotations[0] = r;
	}
	public SaveArray()
	{
		name = string.Empty;
		savePositions = new [] { new Vector3(0f,0f,0f), new Vector3(0f,0f,0f), new Vector3(0f,0f,0f), new Vector3(0f,0f,0f),
			new Vector3(0f,0f,0f), new Vector3(0f,0f,0f), new Vector3(0f,0f,0f), new Vector3(0f,0f,0f)};
		
		saveRotations = new [] { new Quaternion(0,0,0,0), new Quaternion(0,0,0,0), new Quaternion(0,0,0,0), new Quaternion(0,0,0,0),
			new Quaternion(0,0,0,0), new Quaternion(0,0,0,0)};
	}
}
