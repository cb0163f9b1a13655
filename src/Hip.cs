/*
 * While the Hip flag on GlobalVariables1 is true, dragging moves the Hip_IK object to the cursor.
 * Inside a screen window it also moves the BipedIK pelvis position constraint there. Releasing the
 * mouse clears the flag.
 */
using UnityEngine;
public class Hip : MonoBehaviour {
	
	private GameObject  gv,go,Lft_Leg_Joint,Rght_Leg_Joint,Spine_Joint1,Full_Body_Joint;
	public bool temp;
	private float t;
	private GameObject Lft_Foot_IK,Rght_Foot_IK,Lft_Hand_IK,Rght_Hand_IK;
	public RootMotion.FinalIK.BipedIK bipedIK;
	
	void Start () {
		go = GameObject.Find("Hip_IK");
		gv = GameObject.Find("GlobalVariables1");
		Lft_Leg_Joint = GameObject.Find("Lft_Leg_Joint");
		Rght_Leg_Joint = GameObject.Find("Rght_Leg_Joint");
		Spine_Joint1 = GameObject.Find("Spine_Joint1");
		Full_Body_Joint = GameObject.Find("Full_Body_Joint");
		Lft_Foot_IK = GameObject.Find("Lft_Foot_IK");
		Rght_Foot_IK = GameObject.Find("Rght_Foot_IK");
		Lft_Hand_IK = GameObject.Find("Lft_Hand_IK");
		Rght_Hand_IK = GameObject.Find("Rght_Hand_IK");
		t=0;
	}
	
	void Update () {
	
	}
	void OnMouseDown(){
		
	}
	void OnMouseDrag()
	{
		if(gv.GetComponent<GlobalVariables1>().Hip==true)
			{
			
			// The cursor is projected 8.3 units in front of the camera, and only its x and y are
			// used.
			Vector3 w = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,8.3f));
			Vector3 go1 = new Vector3(Input.mousePosition.x,Input.mousePosition.y,8.3f);
			
			go.transform.position = new Vector3(w.x,w.y,go.transform.position.z);
				
				// Screen.width and Screen.height are ints, so the left bound truncates: at
				// 1920x1080 it is 177, the right bound 1536, and y must lie between 120 and 756.
				// Outside this window Hip_IK still moves, but the pelvis does not.
				if((go1.x>100*Screen.width/Screen.height)&&(go1.x<Screen.width*0.8)&&(go1.y>120)&&(go1.y<Screen.height*0.7)){
					bipedIK.solvers.pelvis.positionConstraint.position = new Vector3(w.x,w.y,go.transform.position.z);
				}
				else{
					Debug.Log("not moving");
				}
			 }
				
			}
	void OnMouseUp(){
		gv.GetComponent<GlobalVariables1>().Hip=false;
		Debug.Log("Drag ended!");
	}
}
