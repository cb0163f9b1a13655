/*
 * Holds a shared leftArm flag that other components set and read.
 */
using UnityEngine;
public class GlobalVariables : MonoBehaviour{
	public bool leftArm;
	
	void Start () {
	}
	

	void Update () {
	}

}
