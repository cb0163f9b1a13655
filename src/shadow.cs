using UnityEngine;

public class shadow : MonoBehaviour {
	private GameObject sp;
	// Use this for initialization
	void Start () {
		sp = GameObject.Find("shadowPivot");
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the pivot only along x; y and z stay where they were placed.
		Vector3 temp = transform.position;
		temp.x = sp.transform.position.x;
		transform.position = temp;
		sp = GameObject.Find("shadowPivot");
	}
}
