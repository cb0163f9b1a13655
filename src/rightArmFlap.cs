using UnityEngine;


public class rightArmFlap : MonoBehaviour {
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("right")){
			print("up arrow key is held down");
			print (transform.rotation.eulerAngles.z);
			// This mirrors leftArmFlap: each press turns -20 degrees about local z.
			transform.Rotate(0,0,-20);
		}
	}
}
