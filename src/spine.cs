/*
 * Lets a drag move the spine IK target in X and Y while its halo and a glow material mark it as
 * selected. OnMouseDown sets flag and saveFlag on Save_Worm, lights the halo, hides its two
 * children and records the touch in world space at depth 25. OnMouseUp restores the material and
 * the halo.
 */
using UnityEngine;

public class spine : MonoBehaviour {
	
	public GameObject spine_IK;
	public Material glow;
	public Material dotted;
	public GameObject Plane;
	private float z;
	public GameObject halo;
	public GameObject save;
	private Vector3 p;
	private bool isTouching;
	private Vector3 first_touch;
	void Start () {

		halo = GameObject.Find ("SpinePlane");
		dotted = Plane.renderer.material;
		glow = (Material) Resources.Load("glow");

		z = spine_IK.transform.position.z;
		save = GameObject.FindGameObjectWithTag("save");
	}
	
	void Update () {
		
	}

	void OnMouseDown() {
		if(Input.touchCount < 2) {
			
			
			isTouching = true;
			
			(halo.GetComponent("Halo") as Behaviour).enabled = true;
			Plane.renderer.material = glow;
			
			(halo.transform.GetChild (0).gameObject).renderer.enabled = false;
			(halo.transform.GetChild (1).gameObject).renderer.enabled = false;

			save.GetComponent<Save_Worm> ().flag = true;
			save.GetComponent<Save_Worm> ().saveFlag = true;

			first_touch = Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 25.0f));
		}
	}
	
	void OnMouseDrag() {
		
		if(Input.touchCount < 2 && isTouching) {
		
			p = Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 25.0f));

			// Only the change between successive touch points moves the target, so grabbing it
			// off-center makes no jump. Z is kept from the target's current position.
			Vector3 newPos = p - (first_touch - spine_IK.transform.position);

			spine_IK.transform.position = new Vector3 (newPos.x, newPos.y, spine_IK.transform.position.z);

			// The next event measures from this point.
			first_touch = p;
		}
	}
	
	void OnMouseUp() {
		
		isTouching = false;
		Plane.renderer.material = dotted;
		
		(halo.transform.GetChild (0).gameObject).renderer.enabled = true;
		(halo.transform.GetChild (1).gameObject).renderer.enabled = true;

		(halo.GetComponent("Halo") as Behaviour).enabled = false;
		Debug.Log ("Drag ended!");
	}
}
