/*
 * Records the starting pose and restores the IK targets when a GUI button is pressed. Start stores
 * the world position and rotation of each "IK"-tagged object and of each transform under
 * Full_Body_Joint in fixed 50-slot arrays. The Reset button moves the IK objects back to their
 * stored positions, sets the solver target that matches each name, and sets SaveOld1's saveNo and
 * currentSlot to 1. The stored rotations and joint poses are recorded but not applied by the
 * button.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class Reset : MonoBehaviour {

	public GameObject dude;

	private GameObject TheObject;
	private GameObject TheObject1;
	private GameObject so;

	public BipedIK bipedIK;

	private Vector3 t;
	private Quaternion r;

	/// <summary>
	/// Fixed capacity of 50, which limits how many joints and IK objects Start can record.
	/// </summary>
	private Vector3[] positions = new Vector3[50];
	private Quaternion[] rotations = new Quaternion[50];
	private GameObject[] childsG = new GameObject[50];

	private Vector3[] positionsIK = new Vector3[50];
	private Quaternion[] rotationsIK = new Quaternion[50];

	private GameObject[] IKobjects;

	public Object obj;

	private int count = 0;
	private int i;
	private int k;

	// Use this for initialization
	void Start () {

		count = 0;

		TheObject = GameObject.Find ("Basic_Rig_04");
		TheObject1 = GameObject.Find ("Full_Body_Joint");

		so = GameObject.Find ("Save");

		IKobjects = GameObject.FindGameObjectsWithTag ("IK");

		k = 0;

		foreach (GameObject IKo in IKobjects) {

			// k ends as the number of recorded IK objects, and the button loop uses it as its
			// count.
			if(k < IKobjects.Length)
			{
				positionsIK[k] = IKo.transform.position;
				rotationsIK[k] = IKo.transform.rotation;
				k++;
			}
		}

		i = 0;
		// GetComponentsInChildren includes Full_Body_Joint itself, so the count is one more than
		// its descendants.
		Transform[] Childs = TheObject1.GetComponentsInChildren<Transform>();
		
		foreach(Transform child in Childs)
		{
			childsG[i] = child.gameObject;
			i++;
		}

		// Bounds the second loop, because slots past the last transform are still null.
		int maxCout = i;
		i = 0;
		
		foreach(GameObject c in childsG)
		{
			if(i < maxCout)
			{
				positions[i] = c.transform.position;
				rotations[i] = c.transform.rotation;
				i++;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {}

	void OnGUI(){

		// Button 10 px from the left and 170 px above the bottom, sized to 1/7 of the screen width
		// and 1/20 of its height.
		if(GUI.Button(new Rect(10, Screen.height-170, Screen.width/7, Screen.height/20), "Reset"))
		{
			for(int z = 0; z < k; z++){

				GameObject o = IKobjects[z];
				o.transform.position = positionsIK[z];

				if(o.name.Equals("Lft_Foot_IK")){
					bipedIK.solvers.leftFoot.IKPosition = positionsIK[z];
				}
			
				else if(o.name.Equals("Lft_Hand_IK")){
					bipedIK.solvers.leftHand.IKPosition = positionsIK[z];
				}
				
				else if(o.name.Equals("Rght_Foot_IK")){
					bipedIK.solvers.rightFoot.IKPosition = positionsIK[z];
				}
				
				else if(o.name.Equals("Rght_Hand_IK")){
					bipedIK.solvers.rightHand.IKPosition = positionsIK[z];
				}
				
				else if(o.name.Equals("Hip_IK")){
					// The hip handle maps to the pelvis position constraint, not to an IKPosition.
					bipedIK.solvers.pelvis.positionConstraint.position = positionsIK[z];
				}
			
				else if(o.name.Equals("Neck_IK")){
					bipedIK.solvers.spine.IKPosition = positionsIK[z];
				}
			}
			// Sets the save component back to slot 1 after the pose is restored.
			so.GetComponent<SaveOld1>().saveNo = 1;
			so.GetComponent<SaveOld1>().currentSlot = 1;
			// Logs the number of joints recorded in Start.
			Debug.Log (i);

		}
	}
}
