using UnityEngine;


public class leftarmtouch : MonoBehaviour {
	private GameObject gv;
	private GameObject go;	
	void Start () {
		go = GameObject.Find ("Target");
		gv = GameObject.Find("GlobalVariables");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnMouseDown () {
		Debug.Log ("On Mouse Down Event!!!!!!!!!");
	}
	
	//this function runs when the user is dragging whatever object he has clicked on
	void OnMouseDrag () {
		// The target moves only after collision2 has flagged a tap on the left arm.
		if (gv.GetComponent<GlobalVariables>().leftArm) {
			
			Vector3 pos = Camera.main.ScreenToWorldPoint (
					new Vector3 (
				Input.mousePosition.x,
				Input.mousePosition.y,
				8.3f 
				)
					);
			
			// z is pinned at -2, whatever depth the projection gives.
			go.transform.position = new Vector3 (pos.x, pos.y, -2);
		
		}
		
			Debug.Log ("mouse dragging");
		
	}

	void OnMouseUp () {
		// Release clears the flag, so the next drag needs a new tap on the arm.
		gv.GetComponent<GlobalVariables>().leftArm = false;
		Debug.Log ("Drag ended!");
	}
	
	
}
