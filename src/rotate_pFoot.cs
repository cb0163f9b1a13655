using UnityEngine;

/// <summary>
/// Foot drag: turns the grandparent joint about local y and x within uneven limits, with z held at
/// zero.
/// </summary>
public class Rotate_pFoot : MonoBehaviour {
		public GameObject gv;
		public GameObject go;
		public Material glow;
		public Material dotted;
		public GameObject Plane;
		public GameObject halo;
		private bool isTouching;
		private Vector3 current;
		GameObject save;
		public float hTotal;
		public float vTotal;
		void Start(){		
				go = transform.parent.gameObject.transform.parent.gameObject;
		dotted = Plane.renderer.material;
		glow = (Material) Resources.Load("glow");

				// Any joint not named exactly Left_Foot_Joint_1 is handled as the right foot.
				if (go.name == "Left_Foot_Joint_1") {
						halo = GameObject.Find("LFPlane");
				} else {
						halo = GameObject.Find("RFPlane");
				}

		save = GameObject.FindGameObjectWithTag("save");
		}
		
		void Update(){
		}
		
		void OnMouseDown() {
				if (Input.touchCount < 2) {
						isTouching = true;

						((Behaviour)halo.GetComponent("Halo")).enabled = true;
						save.GetComponent<Save_Worm>().saveFlag = true;
						Plane.renderer.material = glow;
						halo.transform.GetChild(0).gameObject.renderer.enabled = false;

						//ugh setting the limits for global orientation
						//First for the horizontal orientation
						if (go.transform.localEulerAngles.y < 360 && go.transform.localEulerAngles.y > 180) {
								// y is stored with the sign flipped because the drag turns by
								// -ver; a y of 350 gives +10.
								hTotal = 360 - go.transform.localEulerAngles.y;
						} else if (go.transform.localEulerAngles.y == 360 || go.transform.localEulerAngles.y == 0) {
								hTotal = 0;
						} else if (go.transform.localEulerAngles.y > 0 && go.transform.localEulerAngles.y < 180) {
								hTotal = -go.transform.localEulerAngles.y;
						}
		
						//and now for up/down with respect to the local orientation
						if (go.transform.localEulerAngles.x < 360 && go.transform.localEulerAngles.x > 180) {
								// Same sign flip for x, which the drag turns by -hor.
								vTotal = 360 - go.transform.localEulerAngles.x;
						} else if (go.transform.localEulerAngles.x == 360 || go.transform.localEulerAngles.x == 0) {
								vTotal = 0;
						} else if (go.transform.localEulerAngles.x > 0 && go.transform.localEulerAngles.x < 180) {
								vTotal = -go.transform.localEulerAngles.x;
						}

				}
		}
		
		void OnMouseDrag() {
				if(Input.touchCount < 2 && isTouching)
				{
						float xDeg = 1.1f; //Degree per pixel
						float yDeg = 1.1f;	//same thing
						float ver = xDeg*Input.GetAxis("Mouse X");
						float hor = yDeg*Input.GetAxis("Mouse Y");
						
						//the hTotal and vTotal hold the value of initial YXZ orientation when onmousedown happened so
						//all this does is to check the tryout position, and if it's out of bounds, 
						//then it does not rotate to that point and the foot is constrained by the predefined limits
						  
						if (hTotal + 2*ver < 40 && hTotal + 2*ver > -25) {		
								hTotal = hTotal + ver;
								go.transform.Rotate(0,-ver,0,Space.Self);
						} else {
								Debug.Log ("limit reached");
						}
						// Up/down runs from -70 to 45, so one direction gets far more travel.
						if (vTotal + 2*hor > -70 && vTotal + 2*hor < 45) {
								vTotal = vTotal + hor;
								go.transform.Rotate(-hor,0,0,Space.Self);
						}
		
		
						Vector3 ev = go.transform.localEulerAngles;
						// Cleared after both turns so no z twist builds up from them.
						ev.z = 0;	//prevents rotation about the z axis
						go.transform.localEulerAngles = ev;
				}
		}
		
		void OnMouseUp() {
				isTouching = false;
				Plane.renderer.material = dotted;
				halo.transform.GetChild(0).gameObject.renderer.enabled = true;
				((Behaviour)halo.GetComponent("Halo")).enabled = false;
				Debug.Log ("Drag ended!");
		}
		
		
}
