using UnityEngine;
using RootMotion.FinalIK;
public class LftArmBipedIKTest : MonoBehaviour {
	public FullBodyBipedIK ik;
	public BipedIK bik; 
	private GameObject gv;
	private GameObject go;
	private GameObject Lft_Hand_IK ;
	void Start () {
		
		go = GameObject.Find("Lft_Hand_IK");
		Lft_Hand_IK = GameObject.Find ("Lft_Hand_IK");
		

	}
	
	// Update is called once per frame
	void Update () {
	
		
	}
	
	
	
	/// <summary>
	/// Each frame, the hand target follows the first touch. Frames without a touch leave it.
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
		
		// 8.3 is the distance from the camera used for the projection. The target keeps its own z.
		go.transform.position = new Vector3 (pos.x, pos.y, go.transform.position.z);
		bik.solvers.leftHand.IKPosition = go.transform.position;
		
		
				
	}
}
