/*
 * Uses the same relative drag scheme as Move, but a step applies only while the pointer, projected
 * through the camera tagged "IAPCam", lies inside a box sized from the bounds of the "IAP"-tagged
 * object's renderer. Limb and neck targets follow both axes at once with no screen limits. A hip
 * step that carries the hip handle outside a tighter box around the same object is rolled back.
 * The GOD branch does nothing during a drag, yet OnMouseUp still copies the handle positions into
 * the solver. Start looks up only the IAP objects and cplane's materials, so the other references
 * are used as they are set on the component.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class Move1 : MonoBehaviour {
	
	private GameObject gv;
	public GameObject go;
	public GameObject hip;
	public BipedIK bipedIK;
	public GameObject shadow;
	public GameObject[] planes;
	public Material glow;
	public Material[] dotted;
	public float v;
	public GameObject cplane;
	private float t;
	public GameObject lfik;
	public GameObject rfik;
	public GameObject lhik;
	public GameObject rhik;
	public GameObject hik;
	public GameObject spik;
	
	public GameObject lookAt_IK;
	public LookAtIK lookAt;
	
	private bool isTouching = false;
	
	Vector3 spineDist;
	Material[] m;

	Vector3 p;
	/// <summary>
	/// Last hip-accepted pointer point, used to roll back a hip step that leaves the allowed box.
	/// </summary>
	Vector3 oldP;
	Vector3 newP;
	Vector3 p1;
	Vector3 s1;
	Vector3 first_touch;
	public GameObject realHip;
	Vector3 shadowScale;
	Vector3 shadowPt;
	Vector3 hP;
	GameObject iapScreen;
	Camera iaC;
	
	public GameObject halo;
	
	// Use this for initialization
	void Start () {

		iaC = GameObject.FindGameObjectWithTag("IAPCam").GetComponent<Camera>();
		gv = GameObject.Find("GlobalVariables1");
		iapScreen = GameObject.FindGameObjectWithTag("IAP");
		v = 0;
		dotted = cplane.renderer.materials;
	}
	
	
	// Update is called once per frame
	void Update () {}
	
	void OnMouseDown()
	{
		if(Input.touchCount < 2)
		{
			p = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, 25));
			// Both start at the press point, so a rollback before any hip step returns to it.
			oldP = p;
			newP = p;
			isTouching = true;
			(halo.GetComponent("Halo") as Behaviour).enabled = true;
			if (this.transform.name != "GOD_Collider")
			{
				halo.transform.GetChild(0).gameObject.renderer.enabled = false;
			}
			if(halo.transform.childCount > 1)
				halo.transform.GetChild(1).gameObject.renderer.enabled = false;
			
			cplane.renderer.material = glow;
			m = cplane.renderer.materials;
			
			first_touch = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, 25));
			
			if(cplane.renderer.materials.Length > 1)
			{
				Debug.Log( cplane.renderer.materials[1]);
				
			}
			m[0] = glow;
			if(cplane.renderer.materials.Length > 1)
			{	
				m[1] = glow;
			}
			cplane.renderer.materials = m;
		}
	}
	
	void OnMouseDrag()
	{
		if(Input.touchCount < 2 && isTouching == true)
		{
			p = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, 25));
			// Same screen point at the same depth, but seen through the IAP camera, so it can be
			// compared with the IAP object's world bounds.
			Vector3 iP = iaC.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, 25));
			
			// Accepted box: y from 10% of the bounds height below the object's position to 38%
			// above it, and x from 37.5% of the width to the left to 35% to the right; e.g. centre
			// x 0 and width 10 give x in (-3.75, 3.5).
			if( iP.y > iapScreen.transform.position.y - iapScreen.renderer.bounds.size.y*0.1f)
			{
				if( iP.y < iapScreen.transform.position.y + iapScreen.renderer.bounds.size.y*0.38f)
				{
					if( iP.x > iapScreen.transform.position.x - iapScreen.renderer.bounds.size.x*0.75f*.5f)
					{
						if( iP.x < iapScreen.transform.position.x + iapScreen.renderer.bounds.size.x*0.7f*.5f)
						{
							// Steps outside the box skip everything, including the first_touch
							// update, so the first step back inside carries all the movement made
							// outside.
							Vector3 p2 = p;
							
							if(go.name.Equals("Lft_Foot_IK"))
							{
								p2 = p - (first_touch - bipedIK.solvers.leftFoot.IKPosition);
								// Both axes come from p2 in one write, with z kept from the
								// handle.
								bipedIK.solvers.leftFoot.IKPosition = new Vector3(p2.x, p2.y, go.transform.position.z);
								go.transform.position = bipedIK.solvers.leftFoot.IKPosition;
								
							}
							else if(go.name.Equals("Lft_Hand_IK"))
							{
								p2 = p - (first_touch - bipedIK.solvers.leftHand.IKPosition);
								bipedIK.solvers.leftHand.IKPosition = new Vector3(p2.x, p2.y, go.transform.position.z);
								go.transform.position = bipedIK.solvers.leftHand.IKPosition;
								
							}
							else if(go.name.Equals("Rght_Foot_IK"))
							{
								p2 = p - (first_touch - bipedIK.solvers.rightFoot.IKPosition);
								bipedIK.solvers.rightFoot.IKPosition = new Vector3(p2.x, p2.y, go.transform.position.z);
								go.transform.position = bipedIK.solvers.rightFoot.IKPosition;
							}
							else if(go.name.Equals("Rght_Hand_IK"))
							{
								p2 = p - (first_touch - bipedIK.solvers.rightHand.IKPosition);
								bipedIK.solvers.rightHand.IKPosition = new Vector3(p2.x, p2.y, go.transform.position.z);
								go.transform.position = bipedIK.solvers.rightHand.IKPosition;
							}
							else if(go.name.Equals("Hip_IK"))
							{
								Vector3 temp = p - (first_touch - realHip.transform.position);
								p1 = Camera.main.WorldToScreenPoint(temp);
								
								float mouseY = Input.GetAxis("Mouse Y");
								
								if(Input.mousePosition.y < Screen.height)
								{
									// Only accumulates v here; this class does no shadow work.
									if(Input.mousePosition.y >= Screen.height/1.8f)
									{
										v += mouseY;
									}
								}
								spineDist = new Vector3(temp.x, temp.y, realHip.transform.position.z) - bipedIK.solvers.pelvis.positionConstraint.position;
								
								bipedIK.solvers.pelvis.positionConstraint.position = new Vector3(temp.x, temp.y, realHip.transform.position.z);
								
								GameObject.Find("Neck_IK").transform.position += spineDist;
								go.transform.position = bipedIK.solvers.pelvis.positionConstraint.position;
								bipedIK.solvers.spine.IKPosition += spineDist;
								
								// Tighter box for the hip handle itself: y from 0.1% below to 23%
								// above, and x from 23% left to 27% right of the bounds size.
								if(go.transform.position.y < iapScreen.transform.position.y - iapScreen.renderer.bounds.size.y*.001f || 
									go.transform.position.y > iapScreen.transform.position.y + iapScreen.renderer.bounds.size.y*.23f ||
									go.transform.position.x < iapScreen.transform.position.x - iapScreen.renderer.bounds.size.x*0.23f ||
									go.transform.position.x > iapScreen.transform.position.x + iapScreen.renderer.bounds.size.x*0.27f)
								{
									p = oldP;
									
									// Within a hip drag first_touch equals oldP after each step,
									// so this puts the pelvis target at realHip's current position
									// and moves the neck and spine back by the same difference.
									temp = p - (first_touch - realHip.transform.position);
									
									spineDist = new Vector3(temp.x, temp.y, realHip.transform.position.z) - bipedIK.solvers.pelvis.positionConstraint.position;
									
									bipedIK.solvers.pelvis.positionConstraint.position = new Vector3(temp.x, temp.y, realHip.transform.position.z);
									
									GameObject.Find("Neck_IK").transform.position += spineDist;
									go.transform.position = bipedIK.solvers.pelvis.positionConstraint.position;
									bipedIK.solvers.spine.IKPosition += spineDist;
									
								}
								
								// Both are updated even after a rollback, which makes the current
								// pointer point the base for the next step.
								first_touch = p;
								oldP = p;
							}
							
							else if(go.name.Equals("Neck_IK"))
							{
								p2 = p - (first_touch - bipedIK.solvers.spine.IKPosition);
								bipedIK.solvers.spine.IKPosition = new Vector3(p2.x, p2.y, go.transform.position.z);
								
								go.transform.position = bipedIK.solvers.spine.IKPosition;
							}
							else if(go.name.Equals("GOD"))
							{
							}
							// Updated for every branch inside the box, including the empty GOD
							// branch.
							first_touch = p;
						}
					}
				}
			}
		}
	}
	
	void OnMouseUp()
	{
		isTouching = false;
		//check whether we dragged on to the plane and update new IK positions!
		
		if(go.name.Equals("GOD"))
		{
			// GOD drags do nothing in this class, so this only copies whatever the handles hold
			// into the solver.
			bipedIK.solvers.leftFoot.IKPosition = lfik.transform.position;
			bipedIK.solvers.rightFoot.IKPosition = rfik.transform.position;
			bipedIK.solvers.rightHand.IKPosition = rhik.transform.position;
			bipedIK.solvers.leftHand.IKPosition = lhik.transform.position;
		}
		(halo.GetComponent("Halo") as Behaviour).enabled = false;
		if(transform.name != "GOD_Collider")
		{
			halo.transform.GetChild(0).gameObject.renderer.enabled = true;
		}
		if(halo.transform.childCount > 1)
			halo.transform.GetChild(1).gameObject.renderer.enabled = true;
		
		// Restores the materials cached in Start after the glow from OnMouseDown.
		cplane.renderer.materials = dotted;
		Debug.Log("Drag ended!");
	}
	
	/// <summary>
	/// Start does not fill planes here, so this toggles the array as it is set on the component.
	/// </summary>
	public void EnablePlanes(bool c)
	{
		if(c == true)
		{
			foreach(GameObject x in planes)
			{
				x.SetActive(true);
			}
		}
		else
		{
			foreach(GameObject x in planes)
			{
				x.SetActive(false);
			}
		}
	}
	
}
