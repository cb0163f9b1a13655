using UnityEngine;
using System;
using RootMotion.FinalIK;
/// <summary>
/// Turns the parent hand joint up and down while a single touch drags this object, keeping the
/// running total within ±55 degrees. The plane glows while the touch is held.
/// </summary>
public class Rotate_rHands : MonoBehaviour {
	public GameObject gv;
	public GameObject go;
	public float hTotal; //horizontal rotation total
	public float vTotal; //vertical rotation total
	public Material glow;
	public Vector3 test;
	public Material dotted;
	public GameObject Plane;
	public GameObject halo;
	private bool isTouching; //For when the finger is on the circle.
	private GameObject save;

	// Use this for initialization
	void Start () {
		// The joint being turned is the parent. This object only receives the mouse and touch
		// events.
		go = transform.parent.gameObject;
		save = GameObject.FindGameObjectWithTag("save");
		gv = GameObject.Find ("GlobalVariables1");
		hTotal = 0;
		vTotal = 0;
		// Any joint not named "Left_Hand_Joint" gets the right-hand plane.
		if (go.name == "Left_Hand_Joint") {
			halo = GameObject.Find ("LPplane");
		} else {
			halo = GameObject.Find("RPplane");
		}

		// The material found here is what OnMouseUp restores, so it must be read before the glow
		// is applied.
		dotted = Plane.renderer.material;
		glow = (Material) Resources.Load("glow");
	}
	
	// Update is called once per frame
	void Update () {
	 
	}

	void OnMouseDown() {

		/**if we have two fingers down on the screen, dont allow to use the rotating plane. This makes sure
		 * we dont have both two hands working at the same time.*/
		if (Input.touchCount < 2) {
			isTouching = true;
			(halo.GetComponent ("Halo") as Behaviour).enabled = true;
			save.GetComponent<Save_Worm>().saveFlag = true;
			Plane.renderer.material = glow;
			halo.transform.GetChild(0).gameObject.renderer.enabled = false;
		
			/** This If statement is for horizontal total.
			 * The total is used to verify the values of the plane so the hand doesnt twist. */
			if ( go.transform.localEulerAngles.y < 360 && go.transform.localEulerAngles.y >180) {
				// Euler angles come back in 0..360. Angles above 180 give 360 - y and angles below
				// give -y, so 350 gives 10 and 10 gives -10. Exactly 180 matches no branch and
				// keeps the old total.
				hTotal = 360 - go.transform.localEulerAngles.y ;
			} else if (go.transform.localEulerAngles.y == 360 || go.transform.localEulerAngles.y == 0) {
				hTotal = 0;
		
			} else if (go.transform.localEulerAngles.y > 0 && go.transform.localEulerAngles.y < 180) {
				hTotal =  - go.transform.localEulerAngles.y;
			
			}
		
			//This If statement is for vertical total.
			if ( go.transform.localEulerAngles.z < 360 && go.transform.localEulerAngles.z >180) {
				vTotal = 360 - go.transform.localEulerAngles.z ;
			} else if (go.transform.localEulerAngles.z == 360 || go.transform.localEulerAngles.z == 0) {
				vTotal = 0;
			} else if (go.transform.localEulerAngles.z > 0 && go.transform.localEulerAngles.z < 180) {
				vTotal =  - go.transform.localEulerAngles.z;
			}
			// The right hand turns mirrored, so its total is negated to share the same ±55 limit
			// as the left.
			if (go.name.Equals("Right_Hand_Joint")) {
				vTotal = -vTotal;
			}
	
	
		}
	}
	
	//Dragging function.
	void OnMouseDrag() {
		/**if we have two fingers down on the screen, dont allow to use the rotating plane. This makes sure
		 * we dont have both two hands working at the same time. Plus makes sure that the movement of the plane is 
		 * "locked" to the first touch of the finger on the screen so the user doesnt drag to plane from 
		 * outside the circle.*/
		if (Input.touchCount < 2 && isTouching) {
		
			/**a and b are the velocities of the X and Y axis plus the sensitivity.
			 * higher the sensitiviti , higher the speed */
			float a = 1.1f;
			float b = 1.1f;
			float x = a * Input.GetAxis ("Mouse X");
			float y = b * Input.GetAxis ("Mouse Y");
		
			/**These If statements serve a purpose to prevent too much vertical rotation. They do this by
			 * checking the values of the y axis before rotating. These values are totaled together
			 * in OnMouseDown() and check here to tell the plane how much it is allowed to go in each direction. */
			Debug.Log(""+go.name);
			// The limit is tested on the total after the step. A step that would cross ±55 is
			// dropped whole rather than clamped, so the joint can stop short of the limit.
			if (vTotal + y > -55 && vTotal + y <55) {
				vTotal = vTotal + y;
				if (go.name.Equals("Right_Hand_Joint")) {
					// This matches the sign flip made on the right-hand total in OnMouseDown.
					y = -y;
				}
				go.transform.Rotate(0, 0, -y, Space.World);
			}
		
			//Locks the X axis so the flapping doesn't twist around.
			Vector3 myLocalEulerAngles = go.transform.localEulerAngles;
			// X is zeroed after every step because the world-space turn can leak into local x.
			myLocalEulerAngles.x = 0;
			go.transform.localEulerAngles = myLocalEulerAngles;
		
		}
	}
	
	//Touch up function, makes sure to set material back to dotted.
	void OnMouseUp() {
		// This runs whatever the touch count, so a release always clears the lock and restores the
		// dotted look.
		isTouching = false;
		Plane.renderer.material = dotted;
		halo.transform.GetChild(0).gameObject.renderer.enabled = true;
		(halo.GetComponent ("Halo") as Behaviour).enabled = false;
		print ("Drag ended!");
		
	}
}
