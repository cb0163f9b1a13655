/*
 * Moves the Neck_IK handle and the spine solver target straight to the pointer, projected at depth
 * 5, but only while GlobalVariables1's Neck flag is true. Releasing clears that flag, so a later
 * drag does nothing until the flag is set true again.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class Neck : MonoBehaviour {
	
	private GameObject gv;
	private GameObject go;
	private GameObject Neck_IK;
	private GameObject Lft_Hand_IK;
	private GameObject Rght_Hand_IK;
	
	public BipedIK bipedIK;
	
	// Use this for initialization
	void Start () {
		go = GameObject.Find("Neck_IK");
		gv = GameObject.Find("GlobalVariables1");
		Neck_IK = GameObject.Find("Neck_IK");
		Lft_Hand_IK = GameObject.Find("Lft_Hand_IK");
		Rght_Hand_IK = GameObject.Find("Rght_Hand_IK");
	}
	
	
	// Update is called once per frame
	void Update () {}
	
	void OnMouseDown()
	{
	}
	
	void OnMouseDrag()
	{
		if(gv.GetComponent<GlobalVariables1>().Neck == true)
		{
			Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, 5  ));
			
			// Takes only x and y from the pointer; the handle keeps its own depth, and the solver
			// target gets the same point.
			go.transform.position = new Vector3(p.x, p.y, go.transform.position.z);
			bipedIK.solvers.spine.IKPosition = new Vector3(p.x, p.y, go.transform.position.z);
		}
	}
	
	void OnMouseUp()
	{
		gv.GetComponent<GlobalVariables1>().Neck = false;
		Debug.Log("Drag ended!");
	}
}
