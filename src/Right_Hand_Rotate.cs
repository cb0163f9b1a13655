/*
 * Rotates the object assigned to go while the pointer drags over this one, at twice the mouse axis
 * deltas; Start does not set go.
 */
using UnityEngine;

public class Right_hand_Rotate : MonoBehaviour {
	public GameObject gv;
	public GameObject go;

	// Use this for initialization
	void Start () {
		gv = GameObject.Find ("GlobalVariables1");
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnMouseDown(){
	}
	void OnMouseDrag()
	{
		float speedX = 2.0f;
		float speedY = 2.0f;
		
		float speedAlongX = speedX * Input.GetAxis("Mouse X");
		float speedAlongY = speedY * Input.GetAxis ("Mouse Y");
		
		go.transform.Rotate(-speedAlongY,-speedAlongX,0);
	}
	void OnMouseUp() 
	{
		Debug.Log ("Drag ended!");
	}
}
