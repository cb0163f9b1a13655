/*
 * On each press, moves the neck object two levels up the hierarchy between two local heights 0.2
 * apart, and highlights the jaw controls while the press lasts. A press sets saveFlag, turns on
 * the JawPlane halo, hides the renderers of its first two children and puts the glow material on
 * Plane. Release reverses these visuals.
 */
using UnityEngine;

public class Move_Rjaw : MonoBehaviour {
	public GameObject neck;
	Vector3 temp;
	public Material glow;
	public Material dotted;
	public GameObject Plane;
	GameObject save;
	public GameObject halo;

	// Use this for initialization
	void Start () {
		neck = transform.parent.parent.gameObject;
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
			(halo.transform.GetChild (0)).gameObject.GetComponent <Renderer> ().enabled = false;
			(halo.transform.GetChild (1)).gameObject.GetComponent <Renderer> ().enabled = false;
			save.GetComponent <Save_Worm> ().saveFlag=true;
			temp = neck.transform.localPosition;
			// A positive y moves down by 0.2 and anything else moves up, so from 0 the presses
			// alternate between 0.2 and 0.
			if (temp.y > 0)
				temp.y+=-0.2f;
			else
				temp.y+=0.2f;
			neck.transform.localPosition = temp;
			Plane.GetComponent<Renderer> ().material = glow;
		}
	}
	void OnMouseUp(){
		Plane.GetComponent<Renderer> ().material = dotted;
		(halo.transform.GetChild (0)).gameObject.GetComponent<Renderer> ().enabled = true;
		(halo.transform.GetChild (1)).gameObject.GetComponent <Renderer> ().enabled = true;
		(halo.GetComponent ("Halo") as Behaviour).enabled = false;
		Debug.Log ("Drag ended!");
	}
}
