using UnityEngine;

/// <summary>
/// This script casts a ray from the touch point; when nothing is hit, dragging rotates the plane and the hip with it
/// </summary>
public class Collision : MonoBehaviour {
	private GameObject gob;
	private GameObject go1;
	private GameObject gv;
	public bool rayCast;
	private GameObject TheObject;
	public SaveOld1 so;
	public GameObject hip;
	public float v;
	public Material glow;
	public Material dotted;
	public GameObject Plane;
	public GameObject temp;
	// Use this for initialization
	void Start () {

		v = 0;
		// Kept so the plane can be given back its starting material when a rotation drag ends.
		dotted = Plane.renderer.material;
		glow = (Material) Resources.Load("glow");
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0)){
			Debug.Log("Mouse pressed");
			// The ray starts at the first touch; hits beyond 200 units count as a miss and start a
			// rotation.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			//Screen point to ray is used to create a ray that starts on the camera and travels towards the detected touch point on the screen.

			RaycastHit hit;
			//RaycastHit is a structure which holds information about the thing that's been hit by the ray
			//Fires the ray
			if(Physics.Raycast(ray,out hit,200)){
				//If the ray is successfully cast
				//Get the gameobject that the ray collider
				temp = hit.collider.gameObject;
				// rayCast lasts until the next press, so it decides whether holding and releasing
				// rotate the plane.
				rayCast = true;
				Debug.Log("ray cast");
				Debug.Log(hit.collider.name);
				Debug.Log(hit.distance);
				Debug.DrawLine(ray.origin,hit.point);

			}
			else{
				rayCast = false;
				Plane.renderer.material = glow;
			}

		}
		// Rotating the hip
		if(Input.GetMouseButton(0)&&(rayCast==false)){
			Debug.Log("Rotating");
			float speed = 0.9f;
			
			float horizontal = speed*Input.GetAxis("Mouse X");
			
			// About 0.9 degrees per unit of horizontal pointer movement, turning opposite to the
			// drag.
			Plane.transform.Rotate(0, -horizontal, 0);
			Vector3 angles = Plane.transform.eulerAngles;
			// Only the plane's yaw reaches the hip, so the hip's x and z rotation is reset to
			// zero.
			angles.x = 0; angles.z = 0;
			hip.transform.eulerAngles = angles;
			}

		if(Input.GetMouseButtonUp(0)&&(rayCast==false)){			 
						Plane.renderer.material = dotted;
		}
		
	}
}
