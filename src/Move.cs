/*
 * Lets the user drag one IK handle of a BipedIK character, which `go`'s name selects, with a
 * single finger or the mouse. OnMouseDown records the pointer's world point at depth 25 and swaps
 * cplane to the glow material. OnMouseDrag moves the chosen solver target by how far the pointer
 * moved since the previous step, then stores the current point, so the handle moves relative to
 * the pointer instead of jumping under it. OnMouseUp restores the dotted materials and the halo.
 * Start must run first, because it caches the scene objects and the hip reference height that the
 * drags use.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class Move : MonoBehaviour {
	
	private GameObject gv;
	public GameObject go;
	public GameObject hip;
	public BipedIK bipedIK;
	public GameObject shadow;
	/// <summary>
	/// Filled in Start from every object tagged "plane"; EnablePlanes shows or hides them together.
	/// </summary>
	public GameObject[] planes;
	public Material glow;
	/// <summary>
	/// cplane's materials as they were at Start, put back on every mouse release.
	/// </summary>
	public Material[] dotted;
	/// <summary>
	/// Reset to 0 in Start and increased by the vertical mouse axis during some hip drags; nothing
	/// in this class reads it.
	/// </summary>
	public float v;
	public GameObject cplane;
	public GameObject lfik;
	public GameObject rfik;
	public GameObject lhik;
	public GameObject rhik;
	public GameObject hik;
	public GameObject spik;
	
	public GameObject lookAt_IK;
	public LookAtIK lookAt;
	
	/// <summary>
	/// Set only by a press with fewer than two touches, so a drag that starts as a multi-touch
	/// gesture moves nothing.
	/// </summary>
	private bool isTouching = false;
	
	Vector3 spineDist;
	Material[] m;
	GameObject save;
	
	Vector3 p;
	Vector3 p1;
	Vector3 s1;
	/// <summary>
	/// World point of the pointer at the last processed drag step, always projected at depth 25
	/// from the main camera.
	/// </summary>
	Vector3 first_touch;
	public GameObject realHip;
	/// <summary>
	/// The shadow's scale at Start, which is the base for the x and z rescaling during hip drags.
	/// </summary>
	Vector3 shadowScale;
	Vector3 shadowPt;
	/// <summary>
	/// Reference point below the spine3 object, used as the lowest allowed screen height for hip
	/// drags.
	/// </summary>
	Vector3 hP;
	/// <summary>
	/// Screen position of the handle at Start; foot drags may not move below its screen y.
	/// </summary>
	Vector3 origPos;
	
	public GameObject halo;
	
	// Use this for initialization
	void Start () {
		
		planes = GameObject.FindGameObjectsWithTag("plane");
		
		gv = GameObject.Find("GlobalVariables1");
		bipedIK = GameObject.FindGameObjectWithTag("Player").GetComponent<BipedIK>();
		lookAt = GameObject.FindGameObjectWithTag("Player").GetComponent<LookAtIK>();
		shadow = GameObject.Find("Shadow");
		hip = GameObject.FindGameObjectWithTag("spine3");
		v = 0;
		
		dotted = cplane.renderer.materials;
		glow = (Material)(Resources.Load("glow"));
		save = GameObject.FindGameObjectWithTag("save");
		
		realHip = GameObject.Find("Hip_Joint");
		shadowScale = shadow.transform.localScale;
		
		hP = hip.transform.position;
		// Moves the point 70% of the way down toward the shadow, e.g. hip at y 3 and shadow at y 0
		// gives hP.y = 3 - 0.7*3 = 0.9.
		hP.y = hP.y-(0.7f*(hip.transform.position.y - shadow.transform.position.y));
		
		origPos = Camera.main.WorldToScreenPoint(go.transform.position);
		
	}
	
	
	// Update is called once per frame
	void Update () {}
	
	void OnMouseDown()
	{
		// Only single-finger drags count, or the mouse.
		if(Input.touchCount < 2)
		{
			isTouching = true;
			// Marks the pose as changed for Save_Worm as soon as a drag starts.
			save.GetComponent<Save_Worm>().saveFlag = true;
			(halo.GetComponent("Halo") as Behaviour).enabled = true;
			// The GOD_Collider keeps halo child 0 visible while it is dragged; every other handle
			// hides it.
			if (this.transform.name != "GOD_Collider")
			{
				halo.transform.GetChild(0).gameObject.renderer.enabled = false;
			}
			if(halo.transform.childCount > 1)
				halo.transform.GetChild(1).gameObject.renderer.enabled = false;
			
			cplane.renderer.material = glow;
			// Unity's renderer.materials returns a copy of the array, so the slots are edited here
			// and then written back at the end of this block.
			m = cplane.renderer.materials;
			
			// Depth 25 must match the depth used in OnMouseDrag, or the first delta would include
			// a jump.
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
			Vector3 p2 = p;
			
			if(go.name.Equals("Lft_Foot_IK"))
			{
				// Same as IKPosition + (p - first_touch): e.g. target x 1, previous pointer x 2
				// and current pointer x 2.5 give p2.x = 1.5.
				p2 = p - (first_touch - bipedIK.solvers.leftFoot.IKPosition);
				Vector3 screenPos = Camera.main.WorldToScreenPoint(new Vector3(p2.x, p2.y, go.transform.position.z));
				// Each axis is checked and written separately, so a move that leaves the screen on
				// one axis still applies on the other.
				if(screenPos.x < Screen.width && screenPos.x > 0)
				{
					bipedIK.solvers.leftFoot.IKPosition = new Vector3(p2.x, go.transform.position.y, go.transform.position.z);
					go.transform.position = bipedIK.solvers.leftFoot.IKPosition;
				}
				// The lower bound is origPos.y and not 0, so a foot cannot be dragged below its
				// starting screen height.
				if(screenPos.y < Screen.height && screenPos.y > origPos.y)
				{
					bipedIK.solvers.leftFoot.IKPosition = new Vector3(go.transform.position.x, p2.y, go.transform.position.z);
					go.transform.position = bipedIK.solvers.leftFoot.IKPosition;
				}
			}
			else if(go.name.Equals("Lft_Hand_IK"))
			{
				p2 = p - (first_touch - bipedIK.solvers.leftHand.IKPosition);
				Vector3 screenPos = Camera.main.WorldToScreenPoint(new Vector3(p2.x, p2.y, go.transform.position.z));
				// Hands may go beyond the visible screen, up to 1.25 widths to the right and 1.4
				// heights up.
				if(screenPos.x <= Screen.width*1.25f && screenPos.x >= 0)
				{
					bipedIK.solvers.leftHand.IKPosition = new Vector3(p2.x, go.transform.position.y, go.transform.position.z);
					go.transform.position = bipedIK.solvers.leftHand.IKPosition;
				}
				if(screenPos.y <= Screen.height*1.4f && screenPos.y >= 0)
				{
					bipedIK.solvers.leftHand.IKPosition = new Vector3(go.transform.position.x, p2.y, go.transform.position.z );
					go.transform.position = bipedIK.solvers.leftHand.IKPosition;
				}
			}
			else if(go.name.Equals("Rght_Foot_IK"))
			{
				p2 = p - (first_touch - bipedIK.solvers.rightFoot.IKPosition);
				Vector3 screenPos = Camera.main.WorldToScreenPoint(new Vector3(p2.x, p2.y, go.transform.position.z));
				if(screenPos.x < Screen.width && screenPos.x > 0)
				{
					bipedIK.solvers.rightFoot.IKPosition = new Vector3(p2.x, go.transform.position.y, go.transform.position.z);
					go.transform.position = bipedIK.solvers.rightFoot.IKPosition;
				}
				if(screenPos.y < Screen.height && screenPos.y > origPos.y)
				{
					bipedIK.solvers.rightFoot.IKPosition = new Vector3(go.transform.position.x, p2.y, go.transform.position.z);
					go.transform.position = bipedIK.solvers.rightFoot.IKPosition;
				}
			}
			else if(go.name.Equals("Rght_Hand_IK"))
			{
				p2 = p - (first_touch - bipedIK.solvers.rightHand.IKPosition);
				Vector3 screenPos = Camera.main.WorldToScreenPoint(new Vector3(p2.x, p2.y, go.transform.position.z));
				if(screenPos.x <= Screen.width*1.25f && screenPos.x >= 0)
				{
					bipedIK.solvers.rightHand.IKPosition = new Vector3(p2.x, go.transform.position.y, go.transform.position.z);
					go.transform.position = bipedIK.solvers.rightHand.IKPosition;
				}
				if(screenPos.y <= Screen.height*1.4f && screenPos.y >= 0)
				{
					bipedIK.solvers.rightHand.IKPosition = new Vector3(go.transform.position.x, p2.y, go.transform.position.z
					                                                   );
					go.transform.position = bipedIK.solvers.rightHand.IKPosition;
				}
			}
			else if(go.name.Equals("Hip_IK"))
			{
				// Sets Save_Worm's flag for hip moves only; limb moves set only saveFlag on press.
				save.GetComponent<Save_Worm>().flag = true;
				// Applies the pointer delta to the actual hip joint's position rather than to the
				// handle.
				Vector3 temp = p - (first_touch - realHip.transform.position);
				p1 = Camera.main.WorldToScreenPoint(temp);
				
				Vector3 shadowScreenPos = Camera.main.WorldToScreenPoint(shadow.transform.position);
				s1 = Camera.main.WorldToScreenPoint(hP);
				float mouseY = Input.GetAxis("Mouse Y");
				
				// If the new hip would be nearer the shadow on screen than hP, only the vertical
				// part is cancelled by holding y at the real hip's height, and horizontal movement
				// still applies.
				if(p1.y - shadowScreenPos.y < s1.y - shadowScreenPos.y)
				{
					temp.y = realHip.transform.position.y;
				}
				
				else if(Input.mousePosition.y < Screen.height)
				{
					// Only in the upper part of the screen (mouse y of at least height/1.8) does
					// the shadow rescale with the hip's screen height.
					if(Input.mousePosition.y >= Screen.height/1.8f)
					{
						shadowPt = Camera.main.WorldToScreenPoint(realHip.transform.position);
						// Scale factor is 1 + (y/height - 0.41) * 0.75; e.g. a hip at 81% of
						// screen height gives 1 + 0.4*0.75 = 1.3.
						shadowPt.y = ((shadowPt.y/Screen.height)-0.41f)*.75f;
						v += mouseY;
						shadow.transform.localScale = new Vector3((1+shadowPt.y)*shadowScale.x, 0.6f, (1+shadowPt.y)*shadowScale.z);
						
					}
				}
				// The pelvis offset for this step; it is added to Neck_IK and to the spine target
				// as well, so the upper body moves with the hip.
				spineDist = new Vector3(temp.x, temp.y, realHip.transform.position.z) - bipedIK.solvers.pelvis.positionConstraint.position;
				
				bipedIK.solvers.pelvis.positionConstraint.position = new Vector3(temp.x, temp.y, realHip.transform.position.z);
				
				GameObject.Find("Neck_IK").transform.position += spineDist;
				// Keeps the handle on the pelvis target, which keeps the realHip.z depth.
				go.transform.position = bipedIK.solvers.pelvis.positionConstraint.position;
				bipedIK.solvers.spine.IKPosition += spineDist;
				first_touch = p;
				
				// The shadow follows the hip horizontally only; its height stays where it is.
				Vector3 shadowPos = shadow.transform.position;
				shadowPos.x = hip.transform.position.x;
				shadow.transform.position = shadowPos;
				
			}
			
			else if(go.name.Equals("Neck_IK"))
			{
				save.GetComponent<Save_Worm>().flag = true;
				p2 = p - (first_touch - bipedIK.solvers.spine.IKPosition);
				// Same relative scheme as the limbs, bounded by the visible screen on both axes.
				Vector3 screenPos = Camera.main.WorldToScreenPoint(new Vector3(p2.x, p2.y, go.transform.position.z));
				if(screenPos.x < Screen.width && screenPos.x > 0)
				{
					bipedIK.solvers.spine.IKPosition = new Vector3(p2.x, go.transform.position.y, go.transform.position.z);
					go.transform.position = bipedIK.solvers.spine.IKPosition;
				}
				if(screenPos.y < Screen.height && screenPos.y > 0)
				{
					bipedIK.solvers.spine.IKPosition = new Vector3(go.transform.position.x, p2.y, go.transform.position.z);
					go.transform.position = bipedIK.solvers.spine.IKPosition;
				}
			}
			else if(go.name.Equals("GOD")){
				float rotSpeed = 0.9f;
				float rotX = rotSpeed * Input.GetAxis ("Mouse X");
				go.transform.Rotate(0, -rotX, 0);
				Vector3 gazeangle = go.transform.eulerAngles;
				// Keeps only the yaw, so pelvis, feet and hands turn without tilting.
				gazeangle.x = 0; gazeangle.z = 0;
				bipedIK.solvers.pelvis.rotationConstraint.rotation.eulerAngles = gazeangle;
				
				// Each limb handle orbits the hik position by the same angle, and the solver
				// targets are then copied from the handles so that both stay in step.
				lfik.transform.RotateAround(hik.transform.position,  Vector3.up, -rotX);
				rfik.transform.RotateAround(hik.transform.position,  Vector3.up, -rotX);
				lhik.transform.RotateAround(hik.transform.position,  Vector3.up, -rotX);
				rhik.transform.RotateAround(hik.transform.position,  Vector3.up, -rotX);
				spik.transform.RotateAround(hik.transform.position,  Vector3.up, -rotX);
				
				bipedIK.solvers.rightFoot.IKRotation.eulerAngles = gazeangle;
				bipedIK.solvers.rightFoot.IKPosition = rfik.transform.position;
				
				bipedIK.solvers.leftFoot.IKRotation.eulerAngles = gazeangle;
				bipedIK.solvers.leftFoot.IKPosition = lfik.transform.position;
				
				bipedIK.solvers.rightHand.IKRotation.eulerAngles = gazeangle;
				bipedIK.solvers.rightHand.IKPosition = rhik.transform.position;
				
				bipedIK.solvers.leftHand.IKRotation.eulerAngles = gazeangle;
				bipedIK.solvers.leftHand.IKPosition = lhik.transform.position;
				
				bipedIK.solvers.spine.IKPosition = spik.transform.position;
			}
			// Runs after every branch, so the next step measures its delta from this point.
			first_touch = p;
		}
	}
	
	void OnMouseUp()
	{
		isTouching = false;
		//check whether we dragged on to the plane and update new IK positions!
		
		if(go.name.Equals("GOD"))
		{
			// After a GOD rotation, the solver targets are synced once more from the orbited
			// handles.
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
		
		// Puts back the materials saved in Start, which undoes the glow set on press.
		cplane.renderer.materials = dotted;
		Debug.Log("Drag ended!");
	}
	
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
