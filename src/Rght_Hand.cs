/*
 * Drags the right-hand IK target with the pointer while the shared GlobalVariables1 flag Rght_Hand
 * is set, moving both the Rght_Hand_IK object and the BipedIK right-hand goal. Release clears the
 * flag, so later drags do nothing until it is set again.
 */
using UnityEngine;

public class Rght_Hand : MonoBehaviour 
{	
	private GameObject gv;
	private GameObject go;
	private GameObject Rght_Hand_IK;
	public RootMotion.FinalIK.BipedIK bik;
	public SaveOld1 so;
	void Start () {
		go = GameObject.Find("Rght_Hand_IK");
		gv = GameObject.Find("GlobalVariables1");
		Rght_Hand_IK = GameObject.Find ("Rght_Hand_IK");
	}
	
	void Update () {
	}

	void OnMouseDown(){
	}

	void OnMouseDrag() {
		if(gv.GetComponent<GlobalVariables1>().Rght_Hand){
			// Reads the pointer, which a touch or a plain mouse drag moves.
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 
			                                                          Input.mousePosition.y, 8.3f));
			// Only x and y follow the pointer; z keeps the target's own depth.
			go.transform.position = new Vector3(pos.x,pos.y,go.transform.position.z);
			bik.solvers.rightHand.IKPosition = new Vector3(pos.x,pos.y,go.transform.position.z);
		}
	}
	void OnMouseUp()
	{
		gv.GetComponent<GlobalVariables1>().Rght_Hand = false;
		Debug.Log ("Drag ended!");
	}
}
