using UnityEngine;

public class FollowGod : MonoBehaviour {

	public Transform god;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs every frame, using world forward as the up hint.
		transform.LookAt(god, Vector3.forward);
	}
}
