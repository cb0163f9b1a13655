/*
 * Tilts a foot joint, this object's parent, up and down with a single-pointer drag and highlights
 * it while held. A press with fewer than two touches turns the joint's local angles into signed
 * totals, shows the halo and glow material and flags the save object. Release restores the dotted
 * material and hides the halo. isTouching ties each drag to such a press.
 */
using UnityEngine;

public class Rotate_rFoot : MonoBehaviour 
{
	public GameObject gv;
	public GameObject go;
	public Material glow;
	public Material dotted;
	public GameObject Plane;
	public GameObject halo;
	bool isTouching;
	Vector3 current;
	GameObject save;
	public float hTotal;
	public float vTotal;

	void Start () 
	{
		go = transform.parent.gameObject;
		dotted = Plane.renderer.material;
		glow = (Material)Resources.Load ("glow");
		save = GameObject.FindGameObjectWithTag ("save");
		if(go.name == "Left_Foot_Joint"){
			halo = GameObject.Find ("LFPlane");
		}
		else
			halo = GameObject.Find ("RFPlane");
	}
	
	void Update () 
	{
	}
	void OnMouseDown(){
		if(Input.touchCount<2) {
			isTouching = true;
			(halo.GetComponent("Halo") as Behaviour).enabled = true;
			save.GetComponent<Save_Worm> ().saveFlag = true;
			Plane.renderer.material = glow;
			halo.transform.GetChild(0).gameObject.renderer.enabled = false;
			
			//For 2D - Horizontal Rotation
			//Positive Angles 
			if(go.transform.localEulerAngles.y < 360 && go.transform.localEulerAngles.y > 180)
			{
				// Euler angles read back in 0 to 360, so a value above 180 becomes a positive
				// total and one below becomes negative: y = 350 gives 10 and y = 20 gives -20. At
				// exactly 180 no branch runs and the old total stays.
				hTotal = (360 - go.transform.localEulerAngles.y);
			}
			else if (go.transform.localEulerAngles.y == 360 || go.transform.localEulerAngles.y == 0)
			{	
				hTotal = 0;
			}
			// Negative Angles 
			else if (go.transform.localEulerAngles.y > 0 && go.transform.localEulerAngles.y < 180)
			{
				hTotal = -go.transform.localEulerAngles.y;
			}
			//For 2D - Vertical Rotation
			//Positive Angles 
			if(go.transform.localEulerAngles.x < 360 && go.transform.localEulerAngles.x > 180)
			{
				vTotal = (360 - go.transform.localEulerAngles.x);
			}
			else if (go.transform.localEulerAngles.x == 360 || go.transform.localEulerAngles.x == 0)
			{	
				vTotal = 0;
			}
			// Negative Angles 
			else if (go.transform.localEulerAngles.x > 0 && go.transform.localEulerAngles.x < 180)
			{
				vTotal = -go.transform.localEulerAngles.x;
			}
			
		}
	
	}
	void OnMouseDrag()
	{
		if(Input.touchCount<2 && isTouching) {	
			float speedX = 1.1f;
			float speedY = 1.1f;
			
			float speedAlongX = speedX * Input.GetAxis("Mouse X");
			float speedAlongY = speedY * Input.GetAxis ("Mouse Y");
			
			// The bound is tested with twice the step but one step is added: from vTotal 48, a
			// step of 1.1 tests 50.2 and is refused, keeping the tilt inside about ±50 degrees.
			if((vTotal+2*speedAlongY)>-50 && (vTotal+2*speedAlongY)<50){
				vTotal+=speedAlongY;
				go.transform.Rotate(-speedAlongY,0,0, Space.Self);
			}
			// Zeroes local z after every step so the joint carries no roll.
			var localEulerAngles = go.transform.localEulerAngles;
			localEulerAngles.z = 0;
			go.transform.localEulerAngles = localEulerAngles;
		}
	}
	void OnMouseUp() 
	{
		isTouching = false;
		Plane.renderer.material = dotted;
		halo.transform.GetChild (0).gameObject.renderer.enabled = true;
		(halo.GetComponent ("Halo") as Behaviour).enabled = false;
		Debug.Log ("Drag ended!");
		Debug.Log ("Drag ended!");
	}
}
