/*
 * Orbits mc around the target's position with horizontal drags and spins this object the opposite
 * way. OnMouseDown refreshes the pivot and points mc at it. Each drag turns mc by 10 × 1.1 × 1.1 =
 * 12.1 degrees per unit of Mouse X.
 */
using UnityEngine;

public class rotateCamera1 : MonoBehaviour {
	public GameObject target;
	private Vector3 point;
	public GameObject mc;
	public GameObject lhik;
	public RootMotion.FinalIK.BipedIK bipedIK;
	float speedMod = 10f;
	// Use this for initialization
	void Start () {
		point = target.transform.position;
		bipedIK = GameObject.FindGameObjectWithTag("Player").GetComponent<RootMotion.FinalIK.BipedIK>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseDown() {
		Debug.Log("Mouse Down");
		point = target.transform.position;
		mc.transform.LookAt(point);
	
	}
	
	void OnMouseDrag() {
		float speed = 1.1f;
		float h = speed*Input.GetAxis("Mouse X");
		mc.transform.RotateAround(point,new Vector3(0,1,0),10*h*speed);
		transform.Rotate(0,-10*h*speed,0);
	}
}
