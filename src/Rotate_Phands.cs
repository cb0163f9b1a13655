/*
 * Rotates a hand joint (this object's grandparent) by mouse drag inside fixed limits and shows
 * highlight feedback. Start uses the LHPlane halo for a joint named Left_Hand_Joint_1 and RHPlane
 * for any other name. A press turns the joint's local y and z angles into signed offsets, sets
 * saveFlag and applies glow. Dragging accumulates mouse deltas and rotates only within the limits,
 * and release restores the startup material and halo.
 */
using UnityEngine;

public class Rotate_Phands : MonoBehaviour {
	public GameObject gv;
	public GameObject go;
	public float hTotal;
	public float vTotal;
	public Material glow;
	public Vector3 test;
	public Material dotted;
	public GameObject Plane;
	public GameObject halo;
	bool isTouching = false;
	GameObject save;

	// Use this for initialization
	void Start () {
		go = transform.parent.gameObject.transform.parent.gameObject;
		save = GameObject.FindGameObjectWithTag ("save");
		gv = GameObject.Find ("GlobalVariables1");
		hTotal = 0;
		vTotal = 0;
		if (go.name == "Left_Hand_Joint_1") {
			halo = GameObject.Find ("LHPlane");
		} else {
			halo= GameObject.Find("RHPlane");
		}
		dotted = Plane.GetComponent<Renderer>().material;
		glow = (Material)Resources.Load("glow");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnMouseDown(){
		if (Input.touchCount<2) {
			isTouching=true;
			(halo.GetComponent ("Halo") as Behaviour).enabled = true;
			save.GetComponent<Save_Worm>().saveFlag=true;
			Plane.GetComponent<Renderer> ().material = glow;
			(halo.transform.GetChild(0)).gameObject.GetComponent<Renderer>().enabled = false;
			if (go.transform.localEulerAngles.y < 360 && go.transform.localEulerAngles.y > 180) {
				hTotal = 360 - go.transform.localEulerAngles.y;
			} else if (go.transform.localEulerAngles.y == 360 || go.transform.localEulerAngles.y == 0) {
				hTotal = 0;
			} else if (go.transform.localEulerAngles.y > 0) {
				if (go.transform.localEulerAngles.y < 180)
					hTotal = -go.transform.localEulerAngles.y;
			}

			// Uses the same signed-offset mapping as for y, here on z: 300 gives 60 and 20 gives
			// -20.
			if (go.transform.localEulerAngles.z < 360 && go.transform.localEulerAngles.z > 180) {
				vTotal = 360 - go.transform.localEulerAngles.z;
			} else if (go.transform.localEulerAngles.z == 360 || go.transform.localEulerAngles.z == 0) {
				vTotal = 0;
			} else if (go.transform.localEulerAngles.z > 0) {
				if (go.transform.localEulerAngles.z < 180)
					vTotal = -go.transform.localEulerAngles.z;
			}
			// The drag mirrors the vertical rotation for the right joint, so its offset is negated
			// here to match.
			if (go.name.Equals ("Right_Hand_Joint_1")) {
				vTotal = -vTotal;
			}
	
		}
	}
	public void OnMouseDrag(){
		if (Input.touchCount<2 && isTouching) {
			float coeffHoriz=1.1f;
			float coeffVert=1.1f;
			float h = coeffHoriz * Input.GetAxis ("Mouse X");
			float v= coeffVert * Input.GetAxis ("Mouse Y");
			// Unlike the head, this test adds the step only once. Horizontal must stay within ±80
			// and vertical between -35 and 70.
			if (hTotal + h < 80 && hTotal + h > -80) {
				hTotal += h;
				go.transform.Rotate (0, -h, 0, Space.World);
			} else {
			}


			if (vTotal + v > -35 && vTotal + v < 70) {
				vTotal += v;
				// vTotal has already been updated with the unmirrored v, and only the applied
				// rotation is flipped for the right joint.
				if (go.name.Equals ("Right_Hand_Joint_1")) {
					v=-v;
				}
				go.transform.Rotate (0, 0, -v, Space.World);
			} else {
			}
			// Local x is cleared after each step to cancel the roll left by the world-space
			// rotations.
			Vector3 temp = go.transform.localEulerAngles;
			temp.x=0f;
			go.transform.localEulerAngles = temp;
		}
	}

	void OnMouseUp(){
		isTouching = false;
		Plane.GetComponent<Renderer> ().material = dotted;
		(halo.transform.GetChild(0)).gameObject.GetComponent<Renderer>().enabled = true;
		(halo.GetComponent ("Halo") as Behaviour).enabled = false;
		Debug.Log ("Drag ended!");
	}
}
