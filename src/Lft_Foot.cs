/*
 * While the Lft_Foot flag on GlobalVariables1 is true, dragging moves Lft_Foot_IK under the cursor
 * and passes its position to the BipedIK left-foot solver. Releasing the mouse clears the flag.
 */
using UnityEngine;

public class Lft_Foot : MonoBehaviour {
	private GameObject  gv,go,Lft_Foot_IK;
	
	public RootMotion.FinalIK.BipedIK bipedIK;
	void Start () {
		go = GameObject.Find("Lft_Foot_IK");
		gv = GameObject.Find("GlobalVariables1");
		Lft_Foot_IK = GameObject.Find("Lft_Foot_IK");
	
	}
	
	void Update () {
	
	}
	void OnMouseDown(){
		
		}
	void OnMouseDrag()
	{
		if(gv.GetComponent<GlobalVariables1>().Lft_Foot==true)
		{
			Vector3 w = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,8.3f));
			// The projected x and y are used, and z stays the object's own, so the drag is
			// confined to a fixed plane.
			go.transform.position = new Vector3(w.x,w.y,go.transform.position.z);
			// The solver reads the moved transform, so it gets the same fixed z.
			bipedIK.solvers.leftFoot.SetIKPosition(go.transform.position);
		}
	}
	void OnMouseUp(){
		gv.GetComponent<GlobalVariables1>().Lft_Foot=false;
		Debug.Log("Drag ended!");
	}
}
