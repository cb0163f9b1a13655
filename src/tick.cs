/*
 * On click, asks the Save_Worm on the object tagged save to reset everything or reset the pose,
 * chosen by the parent's name. It then hides the collider plane and the parent.
 */
using UnityEngine;

public class tick : MonoBehaviour {
	private GameObject save;
	private GameObject colliderPlane;
	// Use this for initialization
	void Start () {
		save = GameObject.FindGameObjectWithTag("save");
		colliderPlane = GameObject.Find("colliderPlane");
	}
	
	void OnMouseDown () {
		transform.localScale += new Vector3(0.5f, 0.5f, 0.5f);
		// A parent named Reset triggers reset(true), and any other parent triggers
		// resetPose(true).
		if(transform.parent.name.Equals("Reset")){
			save.GetComponent<Save_Worm>().reset(true);
		}else{
			save.GetComponent<Save_Worm>().resetPose(true);
		}
		colliderPlane.SetActive(false); 
		transform.localScale -= new Vector3(0.5f, 0.5f, 0.5f);
		transform.parent.gameObject.SetActive(false); 
	} 
}
