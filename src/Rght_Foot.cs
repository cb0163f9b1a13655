/*
 * Moves the Rght_Foot_IK handle and the right-foot solver target straight to the pointer,
 * projected at depth 8.3, while GlobalVariables1's Rght_Foot flag is true. Releasing clears the
 * flag, so later drags do nothing until it is set true again.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class Rght_Foot : MonoBehaviour {
	
	private GameObject gv;
	private GameObject go;
	private GameObject Rght_Foot_IK;
	
	public BipedIK bik;
	
	// Use this for initialization
	void Start () {
		go = GameObject.Find("Rght_Foot_IK");
		gv = GameObject.Find("GlobalVariables1");
		Rght_Foot_IK = GameObject.Find("Rght_Foot_IK");
	}
	
	
	// Update is called once per frame
	void Update () {}
	
	void OnMouseDown()
	{
	}
	
	void OnMouseDrag()
	{
		if(gv.GetComponent<GlobalVariables1>().Rght_Foot == true)
		{
			Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, 8.3f  ));
			
			go.transform.position = new Vector3(p.x, p.y, go.transform.position.z);
			// Keeps the handle's own z, so only the pointer's x and y change the target.
			bik.solvers.rightFoot.IKPosition = new Vector3(p.x, p.y, go.transform.position.z);
		}
	}
	
	void OnMouseUp()
	{
		gv.GetComponent<GlobalVariables1>().Rght_Foot = false;
		Debug.Log("Drag ended!");
	}
}
