/*
 * Turns the model shown on the IAP screen with horizontal drags. Start sizes and places this
 * object's BoxCollider from the IAP screen's renderer bounds. OnMouseDown records the pointer's
 * world point, and each drag compares the new point against it. For a clone whose name starts with
 * "R", go, the pelvis constraint and every IK target are turned together through BipedIK, and the
 * pose is held back when its sphere markers reach the screen's edges. Any other clone just has its
 * Hip_Joint child turned.
 */
using UnityEngine;

public class iapRotate : MonoBehaviour {
	
	private GameObject iapScreen;
	private GameObject iapC;
	private Vector3 oldPosition;
	private Vector3 newPosition;
	public RootMotion.FinalIK.BipedIK bipedIK; 
	public GameObject lfik, rfik, lhik, rhik, hik, spik;
	private Camera iaC;
	private bool isLeftHit, isLeftHitR, isRightHit, isRightHitR;
	public GameObject go;
	// Use this for initialization
	public void Start () {
		iapScreen = GameObject.FindGameObjectWithTag("IAP");
		iaC = GameObject.FindGameObjectWithTag("IAPCam").GetComponent<Camera>();
		// The collider covers 70% of the screen's width and 55% of its height, with a depth of
		// 0.2.
		GetComponent<BoxCollider>().size = new Vector3(iapScreen.renderer.bounds.size.x*0.7f, iapScreen.renderer.bounds.size.y*0.55f, 0.2f);
		// The center is offset 0.7 up and 0.5 along -Z from the screen's position.
		GetComponent<BoxCollider>().center = new Vector3(iapScreen.transform.position.x,iapScreen.transform.position.y + 0.7f,iapScreen.transform.position.z-0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseDown() {
		if(Input.touchCount < 2) {
			// Only the x of this point is used by the drag.
			oldPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			newPosition = oldPosition;		
		}
	}
	
	void OnMouseDrag() {
		// The clone is looked up on every drag event. bipedIK is replaced only for an "R" clone
		// and otherwise keeps its last value.
		iapC = GameObject.FindGameObjectWithTag("IAPClone").transform.FindChild("Hip_Joint").gameObject;
		if(GameObject.FindGameObjectWithTag("IAPClone").name.Substring(0,1)=="R")
			bipedIK = GameObject.FindGameObjectWithTag("IAPClone").GetComponent<RootMotion.FinalIK.BipedIK>();

		if(Input.touchCount < 2) {
			newPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			// Nothing turns unless the new point lies strictly inside the screen's X bounds and
			// has moved more than 0.1 from oldPosition. Smaller moves accumulate, because
			// oldPosition is only advanced once a turn happens.
			if(newPosition.x > iapScreen.renderer.bounds.min.x)
			if(newPosition.x < iapScreen.renderer.bounds.max.x)
			if(Mathf.Abs(newPosition.x - oldPosition.x) > 0.1f)
			{
				if(GameObject.FindGameObjectWithTag("IAPClone").name.Substring(0,1)=="R")
				{
						// Each world unit of drag turns the model 50 degrees, and a leftward drag
						// gives a positive yaw. A 0.2 move to the left turns it by +10.
						go.transform.Rotate(0,(oldPosition.x - newPosition.x)*50,0);
						// Only the yaw of go is kept. It is copied to the pelvis constraint and to
						// each limb's IK rotation, so all the targets face the same way.
						Vector3 cs = go.transform.eulerAngles;
						cs.x=0;cs.z=0;
						bipedIK.solvers.pelvis.rotationConstraint.rotation.eulerAngles = cs;
						
						// Each IK target swings about world up around hik's position by the same
						// angle, so the pose turns as one. Their new positions are then passed to
						// the solvers.
						lfik.transform.RotateAround(hik.transform.position,Vector3.up,(oldPosition.x - newPosition.x)*50);
						rfik.transform.RotateAround(hik.transform.position,Vector3.up,(oldPosition.x - newPosition.x)*50);
						
						lhik.transform.RotateAround(hik.transform.position,Vector3.up,(oldPosition.x - newPosition.x)*50);
						rhik.transform.RotateAround(hik.transform.position,Vector3.up,(oldPosition.x - newPosition.x)*50);
						spik.transform.RotateAround(hik.transform.position,Vector3.up,(oldPosition.x - newPosition.x)*50);

						bipedIK.solvers.rightFoot.IKRotation.eulerAngles = cs;
						bipedIK.solvers.rightFoot.IKPosition = rfik.transform.position;
						
						bipedIK.solvers.leftFoot.IKRotation.eulerAngles = cs;
						bipedIK.solvers.leftFoot.IKPosition = lfik.transform.position;
						
						bipedIK.solvers.rightHand.IKRotation.eulerAngles = cs;
						bipedIK.solvers.rightHand.IKPosition = rhik.transform.position;
						
						bipedIK.solvers.leftHand.IKRotation.eulerAngles = cs;
						bipedIK.solvers.leftHand.IKPosition	= lhik.transform.position;
						bipedIK.solvers.spine.IKPosition = spik.transform.position;

						// Finds the X range of the clone's sphere-tagged descendants. Both ends
						// start at the screen's center X, so the range always contains it.
						float minX = iapScreen.transform.position.x,maxX=minX;
						GameObject[] mc = GameObject.FindGameObjectsWithTag("sphere");
						for(int i=0;i<mc.Length;i++) {
							if(mc[i].transform.IsChildOf(GameObject.FindGameObjectWithTag("IAPClone").transform)) {
								if(minX > mc[i].transform.position.x) 
									minX = mc[i].transform.position.x;
								if(maxX < mc[i].transform.position.x)
									maxX = mc[i].transform.position.x;
							}
						}
						// If a sphere passes 40% of the screen width beyond the center on either
						// side, one flag records that side and the drag direction at first
						// crossing. A set flag blocks new ones, and all flags clear once both ends
						// are back inside.
						if(minX < iapScreen.transform.position.x - iapScreen.renderer.bounds.size.x*0.4f) {
							if(newPosition.x<oldPosition.x && !isLeftHit && !isRightHit && !isLeftHitR && !isRightHitR) {
								isLeftHit = true;
								isRightHit = false;
								isLeftHitR = false;
								isRightHitR = false;
							}
							else if(newPosition.x>oldPosition.x && !isLeftHit && !isRightHit && !isLeftHitR && !isRightHitR) {
								isLeftHit = false;
								isRightHit = false;
								isLeftHitR = true;
								isRightHitR = false;
							}
						}
						else if(maxX > iapScreen.transform.position.x + iapScreen.renderer.bounds.size.x*0.4f) {
							if(newPosition.x<oldPosition.x && !isLeftHit && !isRightHit && !isLeftHitR && !isRightHitR) {
								isLeftHit = false;
								isRightHit = false;
								isLeftHitR = false;
								isRightHitR = true;
							}
							else if(newPosition.x>oldPosition.x && !isLeftHit && !isRightHit && !isLeftHitR && !isRightHitR) {
								isLeftHit = false;
								isRightHit = true;
								isLeftHitR = false;
								isRightHitR = false;
							}
						}
						else {
							isLeftHit = false;
							isRightHit = false;
							isLeftHitR = false;
							isRightHitR = false;
						}



						// Both flags here mean the crossing came with a leftward drag. While
						// either is set, a further leftward drag swaps the points and turns by the
						// opposite angle, undoing this event's turn; rightward drags are not
						// undone.
						if(isLeftHit || isRightHitR) {
							if(newPosition.x<oldPosition.x) {
								Vector3 ro2 = newPosition;
								newPosition = oldPosition;
								oldPosition = ro2;

								go.transform.Rotate(0,(ro2.x - newPosition.x)*50,0);
								cs = go.transform.eulerAngles;
								cs.x=0;cs.z=0;
								bipedIK.solvers.pelvis.rotationConstraint.rotation.eulerAngles = cs;
								
								lfik.transform.RotateAround(hik.transform.position,Vector3.up,(ro2.x - newPosition.x)*50);
								rfik.transform.RotateAround(hik.transform.position,Vector3.up,(ro2.x - newPosition.x)*50);
								
								lhik.transform.RotateAround(hik.transform.position,Vector3.up,(ro2.x - newPosition.x)*50);
								rhik.transform.RotateAround(hik.transform.position,Vector3.up,(ro2.x - newPosition.x)*50);
								spik.transform.RotateAround(hik.transform.position,Vector3.up,(ro2.x - newPosition.x)*50);
								
								bipedIK.solvers.rightFoot.IKRotation.eulerAngles = cs;
								bipedIK.solvers.rightFoot.IKPosition = rfik.transform.position;
								
								bipedIK.solvers.leftFoot.IKRotation.eulerAngles = cs;
								bipedIK.solvers.leftFoot.IKPosition = lfik.transform.position;
								
								bipedIK.solvers.rightHand.IKRotation.eulerAngles = cs;
								bipedIK.solvers.rightHand.IKPosition = rhik.transform.position;
								
								bipedIK.solvers.leftHand.IKRotation.eulerAngles = cs;
								bipedIK.solvers.leftHand.IKPosition	= lhik.transform.position;
								bipedIK.solvers.spine.IKPosition = spik.transform.position;
							}
						}

						// These flags mean a rightward crossing, and a further rightward drag is
						// undone the same way. oldPosition is not swapped here, but newPosition
						// now holds the earlier point.
						if(isRightHit || isLeftHitR) {
							if(newPosition.x>oldPosition.x) {
								Vector3 ro2 = newPosition;
								newPosition = oldPosition;

								go.transform.Rotate(0,(ro2.x - newPosition.x)*50,0);
								cs = go.transform.eulerAngles;
								cs.x=0;cs.z=0;
								bipedIK.solvers.pelvis.rotationConstraint.rotation.eulerAngles = cs;
								
								lfik.transform.RotateAround(hik.transform.position,Vector3.up,(ro2.x - newPosition.x)*50);
								rfik.transform.RotateAround(hik.transform.position,Vector3.up,(ro2.x - newPosition.x)*50);
								
								lhik.transform.RotateAround(hik.transform.position,Vector3.up,(ro2.x - newPosition.x)*50);
								rhik.transform.RotateAround(hik.transform.position,Vector3.up,(ro2.x - newPosition.x)*50);
								spik.transform.RotateAround(hik.transform.position,Vector3.up,(ro2.x - newPosition.x)*50);
								
								bipedIK.solvers.rightFoot.IKRotation.eulerAngles = cs;
								bipedIK.solvers.rightFoot.IKPosition = rfik.transform.position;
								
								bipedIK.solvers.leftFoot.IKRotation.eulerAngles = cs;
								bipedIK.solvers.leftFoot.IKPosition = lfik.transform.position;
								
								bipedIK.solvers.rightHand.IKRotation.eulerAngles = cs;
								bipedIK.solvers.rightHand.IKPosition = rhik.transform.position;
								
								bipedIK.solvers.leftHand.IKRotation.eulerAngles = cs;
								bipedIK.solvers.leftHand.IKPosition	= lhik.transform.position;
								bipedIK.solvers.spine.IKPosition = spik.transform.position;
							}
						}
					}
					else
						iapC.transform.Rotate(0,(oldPosition.x - newPosition.x)*50,0);
					// After an undone turn, this resets oldPosition to its value from before the
					// event. Otherwise the next comparison starts from the latest point.
					oldPosition = newPosition;

			}
		}
	}
}
