/*
 * A press flags the save-tagged object's Save_Worm for saving, and a drag rotates the parent in
 * its own space by 1.1 times the mouse deltas, vertical motion about x and horizontal about y.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
	public GameObject gv;
	public GameObject go;
	private GameObject[] planes;
	private GameObject save;
	// Use this for initialization
	void Start () {
		go = transform.parent.gameObject;
		gv = GameObject.Find ("GlobalVariables1");
		planes = GameObject.FindGameObjectsWithTag("plane");
		save = GameObject.FindGameObjectWithTag ("save");
	}
	
	void Update () {
	}
	void OnMouseDown(){
		save.GetComponent<Save_Worm> ().saveFlag = true;
			}
	void OnMouseDrag()
	{
		float speedX = 1.1f;
		float speedY = 1.1f;
		
		float speedAlongX = speedX * Input.GetAxis("Mouse X");
		float speedAlongY = speedY * Input.GetAxis ("Mouse Y");

		go.transform.Rotate(-speedAlongY,-speedAlongX,0, Space.Self);
	}
	void OnMouseUp() 
	{
		Debug.Log ("Drag ended!");
	}
	/// <summary>
	/// Only objects tagged plane when Start ran are reset to (-90, 0, 0).
	/// </summary>
	public void RotatePlanes()
	{
		foreach (GameObject x in planes) {
			x.transform.eulerAngles = new Vector3(-90,0,0);
		}
	}
}
