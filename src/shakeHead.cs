using UnityEngine;
using RootMotion.FinalIK;
public class shakeHead : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("up")){
			print("up arrow key is held down");
			// Each up press turns 20 degrees about local y, so 18 presses make a full turn.
			transform.Rotate(0,20,0);

		}

	}
}
