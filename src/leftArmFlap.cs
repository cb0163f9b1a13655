using UnityEngine;

public class leftArmFlap : MonoBehaviour {
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("left")){
			print("up arrow key is held down");
			// Each left-arrow press turns 20 degrees about local z, so 18 presses make a full
			// turn.
			transform.Rotate(0,0,20);
			 
		}
		
		
	}

}
