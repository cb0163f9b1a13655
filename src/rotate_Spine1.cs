/*
 * Lets a press-and-drag with fewer than two touches bend a spine segment, the grandparent of this
 * object, about its local z and x axes within fixed limits. OnMouseDown seeds the running totals
 * hTotal and vTotal from the segment's current Euler angles, lights the halo and swaps the plane's
 * materials to glow. OnMouseDrag turns mouse deltas into bounded rotations, and OnMouseUp restores
 * the materials cached in Start and the halo children.
 */
using UnityEngine;
public class Rotate_Spine1 : MonoBehaviour {
		public GameObject gv;
		public GameObject go;
		Material glow;
		public Material[] dotted;
		public GameObject Plane;
		public GameObject halo;
		private Vector3 current;
		public float hTotal;
		public float vTotal;
		private bool isTouching;
		GameObject save;
		Material[] m;

		void Start(){		
				go = transform.parent.gameObject.transform.parent.gameObject;
				gv = GameObject.Find("GlobalVariables1");
				halo = GameObject.Find("SpinePlane12");
				// Cached once so OnMouseUp can put the original material array back after a press
				// swaps in glow.
				dotted = Plane.renderer.materials;
				glow = (Material) Resources.Load("glow");
				save = GameObject.FindGameObjectWithTag("save");
				hTotal = 0;
				vTotal = 0;
		}

		void Update(){
		}

		void OnMouseDown() {
				if (Input.touchCount < 2) {
						isTouching = true;
						((Behaviour)halo.GetComponent("Halo")).enabled = true;
						save.GetComponent<Save_Worm>().saveFlag = true;

						//ugh setting the limits for global orientation
						//First for the up/down orientation
						if (go.transform.localEulerAngles.z < 360 && go.transform.localEulerAngles.z > 180) {
								hTotal = go.transform.localEulerAngles.z - 360;
						} else if (go.transform.localEulerAngles.z == 360 || go.transform.localEulerAngles.z == 0) {
								hTotal = 0;
						} else if (go.transform.localEulerAngles.z > 0 && go.transform.localEulerAngles.z < 180) {
								hTotal = go.transform.localEulerAngles.z;
						}
		
						//and now for left/right with respect to the local orientation
						if (go.transform.localEulerAngles.x < 360 && go.transform.localEulerAngles.x > 180) {
								vTotal = 360 - go.transform.localEulerAngles.x;
						} else if (go.transform.localEulerAngles.x == 360 || go.transform.localEulerAngles.x == 0) {
								vTotal = 0;
						} else if (go.transform.localEulerAngles.x > 0 && go.transform.localEulerAngles.x < 180) {
								vTotal = -go.transform.localEulerAngles.x;
						}

						// Renderer.materials hands back a copy, so the edits to m show only after
						// it is assigned back below.
						m = Plane.renderer.materials;

						halo.transform.GetChild(0).gameObject.renderer.enabled = false;
						halo.transform.GetChild(1).gameObject.renderer.enabled = false;

						if (Plane.renderer.materials.Length > 1) {
								Debug.Log (Plane.renderer.materials[1]);
						}
						
						m[0] = glow; 
						
						if (Plane.renderer.materials.Length > 1) {
								m[1] = glow;
						}
						
						Plane.renderer.materials = m;
			  
				}
		}


		void OnMouseDrag() {
				if(Input.touchCount < 2 && isTouching)
				{
						float xDeg = 1.1f; //Degree per pixel
						float yDeg = 1.1f;	//same thing
						float ver = xDeg*Input.GetAxis("Mouse X");
						float hor = yDeg*Input.GetAxis("Mouse Y");

						// The test uses twice the step but adds only one step, so motion halts
						// short of the bound. With hTotal at 29, a ver of 1 tests 31 and is
						// skipped.
						if (hTotal + 2*ver < 30 && hTotal + 2*ver > -30) {		//keeps horizontal up and down motions at 30 degrees below the neutral pose OR 30 degrees above
								hTotal = hTotal + ver;
								RotateHead (0, 0, ver);
						}
						if (vTotal + 2*hor > -40 && vTotal + 2*hor < 40) {
								vTotal = vTotal + hor;
								RotateHead (-hor, 0, 0);
						}
		
		
						Vector3 ev = go.transform.localEulerAngles;
						ev.y = 0;	//prevents rotation about the vertical axis since it's impossible on the human spine / would look weird
						go.transform.localEulerAngles = ev;
				}
		}


		public void RotateHead(float v, float h, float z) {
				go.transform.Rotate(v,h,z,Space.Self);
		}
		

		void OnMouseUp() {
				isTouching = false;
				((Behaviour)halo.GetComponent("Halo")).enabled = false;
				halo.transform.GetChild(0).gameObject.renderer.enabled = true;
				halo.transform.GetChild(1).gameObject.renderer.enabled = true;
				Plane.renderer.materials = dotted;
		}

}
