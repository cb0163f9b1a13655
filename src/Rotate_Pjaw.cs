/*
 * Switches the jaw (this object's parent) between open and closed on each press and highlights it
 * while pressed. A press sets saveFlag, enables the JawPlane halo, hides its first child and
 * applies glow. Release restores the startup material and shows the halo again.
 */
using UnityEngine;

public class Rotate_Pjaw : MonoBehaviour {
	public GameObject gv;
	public GameObject go;
	public Material glow;
	public Material dotted;
	public GameObject Plane;
	public GameObject halo;
	bool isTouching = false;
	GameObject save;

	// Use this for initialization
	void Start () {
		go=transform.parent.gameObject;
		gv = GameObject.Find ("GlobalVariables1");
		halo = GameObject.Find ("JawPlane");
		dotted = Plane.GetComponent<Renderer>().material;
		glow = (Material)Resources.Load("glow");
		save = GameObject.FindGameObjectWithTag ("save");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnMouseDown(){
		if (Input.touchCount<2) {
			(halo.GetComponent ("Halo") as Behaviour).enabled = true;
			save.GetComponent<Save_Worm>().saveFlag=true;
			Plane.GetComponent<Renderer> ().material = glow;
			(halo.transform.GetChild(0)).gameObject.SetActive (false);	
			// Only an x angle of exactly 0 counts as closed and opens to 50 degrees. Any other
			// angle, even slight drift, snaps back to 0.
			if (go.transform.localRotation.eulerAngles.x==0)
				go.transform.localEulerAngles = new Vector3 (50, 0, 0);
			else
				go.transform.localEulerAngles = new Vector3 (0, 0, 0);
		}
	}
	void OnMouseUp(){
		Plane.GetComponent<Renderer> ().material = dotted;
		(halo.transform.GetChild(0)).gameObject.SetActive (true);
		(halo.GetComponent ("Halo") as Behaviour).enabled = false;
		Debug.Log ("Drag ended!");
	}
}
