/*
 * Does the same bounded spine bending as the other spine scripts, driving the grandparent of this
 * object and the halo plane found by name in Start. A press seeds signed totals from the current
 * local Euler angles and swaps up to the first two plane materials to glow. Each drag frame
 * rotates the segment by the mouse deltas, and release restores the cached materials and halo
 * children and disables the halo.
 */
using UnityEngine;
public class Rotate_Spine2 : MonoBehaviour {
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
		Material[] m;
		GameObject save;
		
		void Start(){		
				// Two levels up: the mouse events arrive on this object, but the rotation is
				// applied to its grandparent.
				go = transform.parent.gameObject.transform.parent.gameObject;
				gv = GameObject.Find("GlobalVariables1");
				halo = GameObject.Find("SpinePlane1");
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

						m = Plane.renderer.materials;

						halo.transform.GetChild(0).gameObject.renderer.enabled = false;
						halo.transform.GetChild(1).gameObject.renderer.enabled = false;

						if (Plane.renderer.materials.Length > 1) {
								Debug.Log (Plane.renderer.materials[1]);
						}
						
						m[0] = glow; 
						
						// With a single material, only slot 0 is replaced.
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
						// Horizontal mouse motion tilts about local z and vertical motion tilts
						// about local x, both scaled by 1.1.
						float ver = xDeg*Input.GetAxis("Mouse X");
						float hor = yDeg*Input.GetAxis("Mouse Y");

						if (hTotal + 2*ver < 30 && hTotal + 2*ver > -30) {		//keeps horizontal up and down motions at 30 degrees below the neutral pose OR 30 degrees above
								hTotal = hTotal + ver;
								RotateHead (0, 0, ver);
						}
						// Uses the same doubled-step lookahead with a ±40 window: vTotal 38 with
						// hor 1.5 tests 41 and is rejected.
						if (vTotal + 2*hor > -40 && vTotal + 2*hor < 40) {
								vTotal = vTotal + hor;
								RotateHead (-hor, 0, 0);
						}


						// Zeroing y after each frame's rotations discards any twist about local y
						// picked up by composing the z and x turns.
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
				Debug.Log ("Drag ended!");
		}
}
