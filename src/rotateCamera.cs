using UnityEngine;

/// <summary>
/// Orbits the target, turning each frame to face it and moving 5 units per second to the camera's
/// right.
/// </summary>
public class rotateCamera : MonoBehaviour {
	public Transform target;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(target);
		transform.Translate(Vector3.right*Time.deltaTime*5);
	}

}
