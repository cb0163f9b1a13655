using UnityEngine;
using RootMotion.FinalIK;
public class bow : MonoBehaviour {
	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("down")){
			// Each press of the down key flips a half turn about local x, and a second press
			// restores it.
			transform.Rotate(180, 0, 0);
			print("down arrow key is held down");
		}
		
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, 100))
				print("Hit something");
				
		}
		
	}

}
