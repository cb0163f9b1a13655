/*
 * Lets a one-finger drag turn this object's parent joint about its local Y and X axes, within
 * limits. Start caches the parent, takes the Plane's current material as the idle look, loads
 * "glow" from Resources, and picks the halo object by the parent's name. OnMouseDown switches to
 * the glow look and seeds hTotal and vTotal from the joint's current angles. OnMouseDrag then adds
 * mouse deltas while the totals stay in range, and OnMouseUp restores the idle look.
 */
using UnityEngine;

public class Rotate_rFootIAP : MonoBehaviour {

	public GameObject gv; public GameObject go;
	public Material glow;
	public Material dotted;
	public GameObject Plane;
	public GameObject halo;

	private bool isTouching;
	private Vector3 current;
	public float hTotal, vTotal;

	void Start() {
		go = transform.parent.gameObject;

		dotted = Plane.renderer.material;
		glow = (Material) Resources.Load("glow");
		
		if (go.name == "Left_Foot_Joint")
		{
		  halo = GameObject.Find("LFPlane");
		}
		else
		{
			halo = GameObject.Find("RFPlane");
		}


	}

	void Update () {
		
		
	}
	
	void OnMouseDown() {
		if(Input.touchCount < 2) {
			isTouching = true;

			(halo.GetComponent("Halo") as Behaviour).enabled = true;
			Plane.renderer.material = glow;
		
		(halo.transform.GetChild (0).gameObject).renderer.enabled = false;
		    // Maps a Y angle in (180, 360) to 360 minus it, so 350 becomes 10, and maps one in (0,
		    // 180) to its negation, so 30 becomes -30. This matches the drag step, which adds h
		    // while rotating by -h. Exactly 180 fits no branch and leaves hTotal as it was.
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

			// The X angle is mapped into vTotal the same way; for example, 300 becomes 60 and 20
			// becomes -20.
			if(go.transform.localEulerAngles.x < 360.0f && go.transform.localEulerAngles.x > 180.0f) {
				vTotal = 360.0f - go.transform.localEulerAngles.x;
			}
			else if(go.transform.localEulerAngles.x == 360.0f || go.transform.localEulerAngles.x == 0.0f) {
				vTotal = 0.0f;
			}
			else if(go.transform.localEulerAngles.x > 0.0f) {
				if(go.transform.localEulerAngles.x < 180.0f) {
					vTotal = -go.transform.localEulerAngles.x;
				}
			}
		}
	}
	
	void OnMouseDrag() {

		if(Input.touchCount < 2 && isTouching) {

		
		
		float speed = 1.1f;
		float speedMod = 1.1f;

		float h = speed * Input.GetAxis("Mouse X");
		float v = speedMod * Input.GetAxis("Mouse Y");
		
		// The test adds twice the step, so turning stops before the ±40 limit. With hTotal 38 and
		// h 1.1 it sees 40.2 and skips the rotation.
		if((hTotal + 2*h) < 40.0f  && (hTotal + 2*h) > -40.0f ) {
			hTotal += h;
			go.transform.Rotate(0, -h, 0, Space.Self);
		}
		else {}
		
		
		// The vertical limit is ±50, with the same doubled look-ahead.
		if((vTotal + 2*v) > -50.0f && (vTotal + 2*v) < 50.0f) {
			vTotal += v;
			go.transform.Rotate(-v, 0, 0, Space.Self);
		}
		else {}

		// Zeroes the local Z angle after both rotations, so the chained yaw and pitch never leave
		// roll on the joint.
		Vector3 currora = go.transform.localEulerAngles;
			currora.z = 0;
			go.transform.localEulerAngles = currora;
		
		}
	}
	
	void OnMouseUp() {

		isTouching = false;
		Plane.renderer.material = dotted;
		
		(halo.transform.GetChild (0).gameObject).renderer.enabled = true;
		(halo.GetComponent("Halo") as Behaviour).enabled = false;
		Debug.Log ("Drag ended!");

		Debug.Log ("Drag ended!");
		
	}
	
	}
