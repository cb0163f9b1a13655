/*
 * Toggles a jaw joint, the parent of this object, between local x rotations of 0 and 20 degrees on
 * each press. While the press lasts, a plane shows the glow material and a halo is lit; release
 * puts back the plane's cached material and the halo's children. A press also sets the save flag
 * on the object tagged save.
 */
using UnityEngine;
public class Rotate_Wjaw : MonoBehaviour {
		public GameObject gv;
		public GameObject go;
		public Material glow;
		public Material dotted;
		public GameObject Plane;
		public GameObject halo;
		private GameObject save;
		
		void Start(){		
				go = transform.parent.gameObject;
				gv = GameObject.Find("GlobalVariables1");
				halo = GameObject.Find("JawPlane");
				dotted = Plane.renderer.material;
				glow = (Material) Resources.Load("glow");
				save = GameObject.FindGameObjectWithTag("save");
		}
		
	void Update(){
		}
		
		void OnMouseDown() {
				if (Input.touchCount < 2) {
						((Behaviour)halo.GetComponent("Halo")).enabled = true;
						save.GetComponent<Save_Worm>().saveFlag = true;
						Plane.renderer.material = glow;
						halo.transform.GetChild(0).gameObject.SetActive(false);
						halo.transform.GetChild(1).gameObject.SetActive(false);
						// The comparison is exact, so any x other than 0, including 20, sends the
						// joint back to 0.
						if (go.transform.localRotation.eulerAngles.x == 0) {
								go.transform.localEulerAngles = new Vector3(20,0,0);
						} else {
								go.transform.localEulerAngles = new Vector3(0,0,0);
						}
						
				}
		}
		

		
		void OnMouseUp() {

				Plane.renderer.material = dotted;
				halo.transform.GetChild(0).gameObject.SetActive(true);
				halo.transform.GetChild(1).gameObject.SetActive(true);
				((Behaviour)halo.GetComponent("Halo")).enabled = false;
				Debug.Log ("Drag ended!");
		}

}
