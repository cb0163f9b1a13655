/*
 * A click closes a panel: an object named "tutorial" hides itself, any other object hides its
 * parent, and colliderPlane is hidden either way.
 */
using UnityEngine;

public class cross : MonoBehaviour {
	private GameObject colliderPlane;
	// Use this for initialization
	void Start () {
		colliderPlane = GameObject.Find("colliderPlane");
	}

	void OnMouseDown() {
		if(name.Equals("tutorial"))
			gameObject.SetActive(false);
		else
			transform.parent.gameObject.SetActive(false);
		colliderPlane.SetActive(false);
	}
}
