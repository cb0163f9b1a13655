/*
 * While the Lft_Hand flag on GlobalVariables1 is true, dragging moves Lft_Hand_IK to the cursor
 * and copies that position into the BipedIK left-hand solver's IKPosition. Releasing the mouse
 * clears the flag.
 */
using UnityEngine;

public class Lft_Hand : MonoBehaviour {
	
	private GameObject  gv,go,Lft_Hand_IK;
	public RootMotion.FinalIK.BipedIK bik;
	
	private GameObject LHplane;
	
	void Start () {
		go = GameObject.Find("Lft_Hand_IK");
		gv = GameObject.Find("GlobalVariables1");
		Lft_Hand_IK = GameObject.Find("Lft_Hand_IK");
		
	}
	
	void Update () {
	
	}
	void OnMouseDown(){
		
		}
	void OnMouseDrag()
	{
		if(gv.GetComponent<GlobalVariables1>().Lft_Hand==true)
		{
			Vector3 w = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,8.3f));
			// The cursor is projected 8.3 units from the camera, and z keeps its old value, so the
			// target slides in a fixed plane.
			go.transform.position = new Vector3(w.x,w.y,go.transform.position.z);
			bik.solvers.leftHand.IKPosition = go.transform.position;
		}
	}
	void OnMouseUp(){
		gv.GetComponent<GlobalVariables1>().Lft_Hand=false;
		Debug.Log("Drag ended!");
	}
}
