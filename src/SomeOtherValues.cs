using UnityEngine;

/// <summary>
/// Both fields start at 0 and this class never changes them.
/// </summary>
public class SomeOtherValues : MonoBehaviour {
	//This script contains values to be read by other scripts.
	
	public int integer = 0;
	public int score = 0;
}
