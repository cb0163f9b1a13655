/*
 * While the Lft_Knee flag on GlobalVariables1 is true, dragging moves the Lft_Knee_IK object under
 * the cursor. Releasing the mouse clears that flag.
 */
using UnityEngine;

public class Lft_Knee : MonoBehaviour {
	private GameObject  gv,go;
	
	void Start () {
		go = GameObject.Find("Lft_Knee_IK");
		gv = GameObject.Find("GlobalVariables1");
	}
	
	void Update () {
	
	}
		
	void OnMouseDrag()
	{
		
		
		if(gv.GetComponent<GlobalVariables1>().Lft_Knee==true)
		{
			Vector3 w = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,8.3f));
			// Only this object's x and y follow the cursor; its z stays fixed, and no IK solver is
			// set here.
			go.transform.position = new Vector3(w.x,w.y,go.transform.position.z);
			Debug.Log(go.transform.position);
		}
	}
	void OnMouseUp(){
		gv.GetComponent<GlobalVariables1>().Lft_Knee=false;
		Debug.Log("Drag ended!");
	}
}
