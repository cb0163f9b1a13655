/*
 * On each left click, casts a ray up to 100 units from the main camera through the cursor; a hit
 * on one of six named colliders stores the object of that name in go, and a LeftArm hit also sets
 * the leftArm flag on the GlobalVariables object. A miss stores Target instead.
 */
using UnityEngine;

public class collision2 : MonoBehaviour {
	private GameObject go;
	private GameObject go1;	
	private GameObject gv;

	void Start () {
		gv = GameObject.Find("GlobalVariables");
	}

	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if(Physics.Raycast(ray, out hit, 100)){
				Debug.Log("ray cast");
				Debug.Log(hit.collider.name);
				Debug.Log(hit.distance);
				Debug.DrawLine(ray.origin,hit.point);
				if(hit.collider.name == "Spine1"){
					go = GameObject.Find("Spine1");
				}else if(hit.collider.name == "LeftLeg"){
					go = GameObject.Find("LeftLeg");
				}else if(hit.collider.name == "RightLeg"){
					go = GameObject.Find("RightLeg");
				}else if(hit.collider.name == "LeftHand"){
					go = GameObject.Find("LeftHand");
				}else if(hit.collider.name == "LeftArm"){
					go = GameObject.Find("LeftArm");
					// leftarmtouch reads this flag while dragging and clears it on release.
					gv.GetComponent<GlobalVariables>().leftArm = true;
				}else if(hit.collider.name == "Head"){
					go = GameObject.Find("Head");
				}
			}else{
				
				go= GameObject.Find("Target");
				Vector3 pos = camera.ScreenToWorldPoint(
					new Vector3(
						Input.mousePosition.x,
						Input.mousePosition.y,
						8.3f 

						)
					);
				
			}
			
		}
		
		
		
	}
}
