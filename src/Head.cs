/*
 * While the Head flag on the GlobalVariables1 object is true, dragging this object rotates the
 * Neck_Joint object by mouse movement; releasing the mouse clears that flag.
 */
using UnityEngine;

public class Head : MonoBehaviour 
{
	private GameObject  gv,go,Neck_IK;

	void Start () {
		go = GameObject.Find("Neck_Joint");
		gv = GameObject.Find("GlobalVariables1");
		Neck_IK = GameObject.Find("Neck_IK");
	}
	
	void Update () {
	
	}
	void OnMouseDown(){

		}
	void OnMouseDrag()
	{
		if(gv.GetComponent<GlobalVariables1>().Head==true)
		{
			float speed1 = 2f;
			float speed2 = 2f;
			
			float horizontal = speed1*Input.GetAxis("Mouse X");
			float vertical  = speed2 * Input.GetAxis("Mouse Y");
			Debug.Log(horizontal);
			// Mouse Y turns the joint about its local x axis (pitch) and Mouse X about its local y
			// axis (yaw). Both are doubled and negated, so Mouse X of 0.5 gives -1 degree.
			go.transform.Rotate(-(vertical),-(horizontal),0);
		}
	}
	void OnMouseUp(){
		gv.GetComponent<GlobalVariables1>().Head=false;
		Debug.Log("Drag ended!");
	}
}
