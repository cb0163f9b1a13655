/*
 * Captures this object's world rotation and its offset from the parent 0.1 s after Start. Every
 * LateUpdate then reapplies both, so the object follows the parent's movement without turning.
 */
using UnityEngine;

public class arrestRotationOfDial : MonoBehaviour {

	private Quaternion rotationHold;
	private Vector3 OrgPosition;
	private bool isResetting = false;
	void Start () {
		// Until setRotation runs, isResetting stays false and LateUpdate leaves the object alone.
		Invoke("setRotation",0.1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void LateUpdate() {
		if(isResetting) {
			gameObject.transform.rotation = rotationHold;
			gameObject.transform.position =( gameObject.transform.parent.transform.position - OrgPosition);
		}
	}
	void setRotation() {
		rotationHold = gameObject.transform.rotation;
		OrgPosition = (gameObject.transform.parent.transform.position - gameObject.transform.position);
		isResetting = true;
	}
}
