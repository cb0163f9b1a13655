/*
 * A click calls hideSprites on the Save_Worm component of the object tagged "save".
 */
using UnityEngine;

public class hideSprites : MonoBehaviour {
	private GameObject save;
	private GameObject colliderPlane;
	// Use this for initialization
	void Start () {
		save = GameObject.FindGameObjectWithTag("save");
	}

	void OnMouseDown() {
		save.GetComponent<Save_Worm>().hideSprites();
	}
		
}
