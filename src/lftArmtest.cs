using UnityEngine;
using RootMotion.FinalIK;
public class lftArmtest : MonoBehaviour {
	public FullBodyBipedIK ik;
	
	private GameObject Rght_ForeArm_Joint;
	private GameObject go;
	private GameObject Lft_Hand_IK ;
	
	void Start () {

		go = GameObject.Find("Lft_Hand_IK");
		Rght_ForeArm_Joint = GameObject.Find("Rght_ForeArm_Joint");
		Lft_Hand_IK = GameObject.Find ("Lft_Hand_IK");

	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each frame, the left hand effector is set to the first touch projected 8.3 units from the
	/// camera. Frames without a touch leave it.
	/// </summary>
	void LateUpdate() {
		if (Input.touchCount == 0) return;
		Vector3 pos = Camera.main.ScreenToWorldPoint(
			new Vector3(
				Input.GetTouch(0).position.x,
				Input.GetTouch(0).position.y,
				8.3f 
				)
			);
		
		go.transform.position = new Vector3 (pos.x, pos.y, go.transform.position.z);
		
		
		
		
		Rght_ForeArm_Joint.transform.position = new Vector3 (0, 0, 0);
		
		
		
		
		// This is set after the target has moved, so the effector uses this frame's touch.
		ik.solver.leftHandEffector.position = go.transform.position;
		
	}
}
