/*
 * Lets a drag move Hip_Joint in X and Y while a halo and a glow material mark it as selected, and
 * scales a shadow by the hip's height on screen. OnMouseDown sets flag and saveFlag on Save_Worm,
 * lights the halo, hides its two children and records the touch in world space at depth 55.
 * OnMouseUp restores the material and the children.
 */
using UnityEngine;

public class move_worm : MonoBehaviour {

	private float maxHeight = Screen.height*0.9f;
	private float minHeight = Screen.height*0.1f;
	public GameObject shadow, hip;
	public float v;
	public Material glow;
	public Material dotted;
	public GameObject Plane;
	public GameObject halo;
	private bool isTouching;
	private float t;
	private Vector3 p;
	private Vector3 p1, s1;
	private Vector3 shadowPt;
	private Color c;
	private Vector3 first_touch;
	public GameObject realHip;
	private GameObject save;
	private Vector3 shadowScale;
	private GameObject sp;
	
	void Start () {
		hip = GameObject.Find ("Spine_Joint_2");
		realHip = GameObject.Find ("Hip_Joint");
		v = 0.0f;
		
		halo = GameObject.Find ("HipPlane");
		dotted = Plane.renderer.material;
		glow = (Material) Resources.Load("glow");
		
		c = new Color(255,255,0,255);
		
		save = GameObject.FindGameObjectWithTag("save");
		shadowScale = shadow.transform.localScale;
		sp = GameObject.Find("shadowPivot");
	}
	
	void Update () {
	
	}
	
	void OnMouseDown() {
		if(Input.touchCount < 2) {
			
			
			isTouching = true;

			save.GetComponent<Save_Worm>().saveFlag = true;
			save.GetComponent<Save_Worm>().flag = true;
			
			(halo.GetComponent("Halo") as Behaviour).enabled = true;
			(halo.transform.GetChild(0).gameObject).renderer.enabled = false;
			(halo.transform.GetChild(1).gameObject).renderer.enabled = false;
			Plane.renderer.material = glow;
			
			first_touch = Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 55.0f));
		}
	}
	
	void OnMouseDrag() {
		
		if(Input.touchCount < 2 && isTouching) {
			MoveHip();
		}
	}

	private void MoveHip() {
		p = Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 55.0f));


		// Moves the hip by the pointer's change since the last event. first_touch is set to p at
		// the end, so each step uses only the newest delta.
		Vector3 newPos = p - (first_touch - realHip.transform.position);

		p1 = Camera.main.WorldToScreenPoint (newPos);
		s1 = Camera.main.WorldToScreenPoint (shadow.transform.position);

		float mov = Input.GetAxis ("Mouse Y") * Time.deltaTime * 10.0f;
		// If the moved hip would sit less than 1% of the screen height above the shadow on screen,
		// its Y is held and only X moves. On a 1000-pixel screen with the shadow at 200, the hip
		// stops below 210.
		if (p1.y < (s1.y + (Screen.height * 0.01f))) {
			newPos.y = realHip.transform.position.y;

		} else {
			shadowPt = Camera.main.WorldToScreenPoint (realHip.transform.position);
			// The scale factor is 1 + (screen fraction - 0.17) * 0.7, taken at the hip's position
			// before this step. At half height this is 1.231, applied to the X and Z scales saved
			// in Start, while Y scale is fixed at 0.2.
			shadowPt.y = ((shadowPt.y/Screen.height) - 0.17f) *0.7f;
			v = v + mov;
			shadow.transform.localScale = new Vector3 ((1 + shadowPt.y) * shadowScale.x, 0.2f, (1 + shadowPt.y) * shadowScale.z);
		}
		realHip.transform.position = new Vector3 (newPos.x, newPos.y, realHip.transform.position.z);
		first_touch = p;


	
	}
	
	void OnMouseUp() {

		isTouching = false;
		Plane.renderer.material = dotted;
		
		(halo.GetComponent("Halo") as Behaviour).enabled = false;
		(halo.transform.GetChild(0).gameObject).renderer.enabled = true;
		(halo.transform.GetChild(1).gameObject).renderer.enabled = true;
	}
}
