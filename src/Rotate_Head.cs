/*
 * Rotates the head (this object's parent) by mouse drag within fixed limits and highlights its
 * control plane. On press, the parent's local Euler angles become signed offsets hTotal and
 * vTotal, glow replaces Plane's materials and the HeadPlane halo children are hidden. Each drag
 * adds the mouse delta to those offsets and rotates only while they stay in range. Release
 * restores the materials captured in Start and shows the halo again.
 */
using UnityEngine;

public class Rotate_Head : MonoBehaviour {

	public GameObject gv;
	public GameObject go;
	Material glow;
	public Material[] dotted;
	public GameObject Plane;
	public GameObject halo;
	Vector3 current;
	public float hTotal;
	public float vTotal;
	bool isTouching=false;
	Material[] m;
	GameObject save;
	// Use this for initialization
	void Start () {
		go = transform.parent.gameObject;
		gv = GameObject.Find ("GlobalVariables1");
		halo = GameObject.Find ("HeadPlane");
		dotted = Plane.GetComponent<Renderer>().materials;
		glow = (Material)Resources.Load("glow");
		save = GameObject.FindGameObjectWithTag ("save");
		hTotal = 0;
		vTotal = 0;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnMouseDown(){
		if (Input.touchCount<2) {
			isTouching = true;
			save.GetComponent<Save_Worm>().saveFlag=true;
			(halo.GetComponent ("Halo") as Behaviour).enabled = true;
			// Maps Unity's 0–360 reading to a signed offset with the sign flipped, so 350 becomes
			// 10, 30 becomes -30, and 0 or 360 becomes 0. Exactly 180 leaves the previous value.
			if (go.transform.localEulerAngles.y < 360 && go.transform.localEulerAngles.y > 180) {
				hTotal = 360 - go.transform.localEulerAngles.y;
			} else if (go.transform.localEulerAngles.y == 360 || go.transform.localEulerAngles.y == 0) {
				hTotal = 0;
			} else if (go.transform.localEulerAngles.y > 0) {
				if (go.transform.localEulerAngles.y < 180)
					hTotal = - go.transform.localEulerAngles.y;
			}
			if (go.transform.localEulerAngles.x < 360 && go.transform.localEulerAngles.x > 180) {
				vTotal = 360 - go.transform.localEulerAngles.x;
			} else if (go.transform.localEulerAngles.x == 360 || go.transform.localEulerAngles.x == 0) {
				vTotal = 0;
			} else if (go.transform.localEulerAngles.x > 0) {
				if (go.transform.localEulerAngles.x < 180)
					vTotal = -go.transform.localEulerAngles.x;
			}
			// Renderer.materials returns a copy of the array, so the copy is edited and then
			// assigned back as a whole.
			m = Plane.GetComponent<Renderer>().materials;
			(halo.transform.GetChild(0)).gameObject.SetActive (false);
			if(halo.transform.childCount>1)
				(halo.transform.GetChild (1)).gameObject.SetActive (false);
			if (Plane.GetComponent<Renderer>().materials.Length > 1) {
				Debug.Log (Plane.GetComponent<Renderer>().materials[1]);
			}
			m [0] = glow;
			if (Plane.GetComponent<Renderer>().materials.Length > 1) {
				m [1] = glow;
			}
			Plane.GetComponent<Renderer>().materials = m;
		}
	}
	void OnMouseDrag(){
		if (Input.touchCount < 2 && isTouching) {
			float coeffHoriz=1.1f;
			float coeffVert = 1.1f;
			float h = coeffHoriz * Input.GetAxis ("Mouse X");
			float v= coeffVert * Input.GetAxis ("Mouse Y");
			// The test adds twice the step as a margin, so rotation stops short of ±60. For
			// example, hTotal 59 with h 1 gives 61, and that step is skipped.
			if (hTotal + 2 * h < 60 && hTotal + 2 * h > -60) {
				hTotal += h;
				// Horizontal mouse movement turns the head around world y with its sign reversed.
				// Vertical movement turns it around world x and is limited to between -27 and 40
				// in the same way.
				RotateHead (0, -h, 0);
			} else {
			}


			if (vTotal + 2 * v > -27 && vTotal + 2 * v < 40) {
				vTotal += v;
				RotateHead (-v, 0, 0);
			} else {
			}
			// Turning about two world axes in turn can add roll, so local z is reset after every
			// drag step.
			Vector3 temp = go.transform.localEulerAngles;
			temp.z = 0f;
			go.transform.localEulerAngles = temp;
		}
	}

	public void RotateHead(float v,float h,float z){
		go.transform.Rotate (v, h, z, Space.World);
	}

	void OnMouseUp(){
		isTouching = false;
		(halo.GetComponent ("Halo") as Behaviour).enabled = false;
		(halo.transform.GetChild(0)).gameObject.SetActive (true);
		if (halo.transform.childCount > 1) {
			(halo.transform.GetChild (1)).gameObject.SetActive (true);
		}
		// dotted was read in Start, so this puts back the materials the plane had at startup.
		Plane.GetComponent<Renderer> ().materials = dotted;
		Debug.Log ("Drag ended!");
	}
}
