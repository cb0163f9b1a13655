/*
 * Applies the same drag-to-rotate scheme to a hand joint: horizontal drags turn local Y within
 * ±50, and vertical drags turn local Z within ±55. The X angle is zeroed after each step.
 * OnMouseDown lights the halo, applies the glow material and seeds the totals from the joint's
 * current angles. OnMouseUp restores the idle material and the halo's child.
 */
using UnityEngine;

public class Rotate_rHandsIAP : MonoBehaviour {
	
	public GameObject gv; public GameObject go;
	public float hTotal, vTotal;
	public Material glow;
	public Vector3 test;
	public Material dotted;
	public GameObject Plane;
	public GameObject halo;
	
	private bool isTouching;
	void Start() {
		go = transform.parent.gameObject;
		
		gv = GameObject.Find("GlobalVariables1");
		
		hTotal = 0.0f;
		vTotal = 0.0f;
		
		if (go.name == "Left_Hand_Joint") {
			halo = GameObject.Find ("LPplane");
		} else {
			halo = GameObject.Find ("RPplane");
		}

		dotted = Plane.renderer.material;
		glow = (Material) Resources.Load("glow");
	}
	void Update () {

		
	}
	
	void OnMouseDown() {

		if(Input.touchCount < 2) {
			
			isTouching = true;
			
			(halo.GetComponent("Halo") as Behaviour).enabled = true;
			Plane.renderer.material = glow;
		
			(halo.transform.GetChild(0).gameObject).renderer.enabled = false;

		    // Maps a Y angle in (180, 360) to 360 minus it (350 gives 10) and one in (0, 180) to
		    // its negation (30 gives -30). Exactly 180 leaves hTotal unchanged.
		    if(go.transform.localEulerAngles.y < 360.0f && go.transform.localEulerAngles.y > 180.0f) {
				hTotal = 360.0f - go.transform.localEulerAngles.y;
			}
			else if(go.transform.localEulerAngles.y == 360.0f || go.transform.localEulerAngles.y == 0.0f) {
				hTotal = 0.0f;
			}
			else if(go.transform.localEulerAngles.y > 0.0f) {
				if (go.transform.localEulerAngles.y < 180.0f) {
					hTotal = -go.transform.localEulerAngles.y;
				}
			}

			// The Z angle is mapped into vTotal the same way.
			if(go.transform.localEulerAngles.z < 360.0f && go.transform.localEulerAngles.z > 180.0f) {
				vTotal = 360.0f - go.transform.localEulerAngles.z;
			}
			else if(go.transform.localEulerAngles.z == 360.0f || go.transform.localEulerAngles.z == 0.0f) {
				vTotal = 0.0f;
			}
			else if(go.transform.localEulerAngles.z > 0.0f) {
				if(go.transform.localEulerAngles.z < 180.0f) {
					vTotal = -go.transform.localEulerAngles.z;
				}
			}

			// The right hand's total is negated because its drag step rotates by +v instead of -v.
			// This keeps vTotal in step with the joint's actual Z angle.
			if(go.name.Equals("Right_Hand_Joint")) {
				vTotal = -vTotal;
			}

		}
	}
	
	void OnMouseDrag() {
		
		if(Input.touchCount < 2 && isTouching) {

			float speed = 1.1f;
			float speedMod = 1.1f;
			
			float h = speed * Input.GetAxis("Mouse X");
			float v = speedMod * Input.GetAxis("Mouse Y");
			
			// This check adds a single step, so hTotal can come to just under ±50.
			if((hTotal + h) < 50.0f && (hTotal + h) > -50.0f ) {
				hTotal += h;
				go.transform.Rotate(0, -h, 0, Space.Self);
			}
			else {}
			if((vTotal + v) > -55.0f && (vTotal + v) < 55.0f) {
				vTotal += v;
				// Only the applied rotation is flipped for the right hand; vTotal has already
				// taken the unflipped v.
				if(go.name.Equals("Right_Hand_Joint")) {
					v = -v;
				}
				go.transform.Rotate(0, 0, -v, Space.Self);
			}
			else {}

			// Zeroes local X after each step, so the combined Y and Z turns leave no roll.
			Vector3 currora = go.transform.localEulerAngles;
			currora.x = 0;
			go.transform.localEulerAngles = currora;
		}
		
	}
	
	void OnMouseUp() {
	
		isTouching = false;
		Plane.renderer.material = dotted;
		(halo.transform.GetChild(0).gameObject).renderer.enabled = true;
		(halo.GetComponent("Halo") as Behaviour).enabled = false;
		Debug.Log ("Drag ended!");
	}
}
