/*
 * On each left click, a ray from the main camera through the cursor sets number to 4 on a
 * Player-tagged hit or 0 on an untagged one.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class collision : MonoBehaviour {

	private Ray ray;
	private RaycastHit hit;
	public int number;

	void Start () {
		Debug.Log ("Number is currently: " + number);
	}

	// Update is called once per frame
	void Update () {
		Selection ();
	}

	void Selection(){
		//OnMouse Click Event
		if (Input.GetKeyDown(KeyCode.Mouse0)){
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			Debug.Log ("mouse down ");
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.transform.tag == "Player")
				{
					number = 4;
				}
				
				if(hit.transform.tag == "Untagged")
				{
					number = 0;
				}
				Debug.Log ("Number is currently: " + number);
			}
		}
			// Draws every frame, using the last stored ray and hit.
			Debug.DrawLine (ray.origin,hit.point, Color.red);
	}

}
