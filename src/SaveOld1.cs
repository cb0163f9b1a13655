/*
 * Records and replays poses of an IK-rigged character as numbered frames. Start finds the objects
 * tagged IK once. SaveToTimeline copies their positions and rotations into saveArray[frame], and
 * load writes stored positions back to both those objects and the BipedIK solvers. OnGUI drives
 * the rest: Next either appends a frame when on the last one (saving the pose and spawning a
 * translucent clone) or loads the next frame, Prev loads the previous frame, and Play steps
 * through frames 1 to saveNo. currentSlot is the frame shown and saveNo the frame count, and both
 * are 1-based.
 */
using UnityEngine;
using System.Collections;


public class SaveOld1 : MonoBehaviour {
	
	/// <summary>
	/// Frames sit at indexes 1 to saveNo, and this class never writes index 0. Start replaces every
	/// entry, and test.load can swap in a whole new array.
	/// </summary>
	public SaveArray[]	saveArray = new SaveArray[100]; 
	private Shader shader2;
	private float pixels;
	private Texture2D snapshot;
	/// <summary>
	/// TakeSnapshot stores here, so savePos must be 0 to 19.
	/// </summary>
	private Texture2D[] snapshotArray = new Texture2D[20]; 
	public Vector2 scrollPosition = Vector2.zero;
	private Vector3[] positions = new Vector3[50];
	private Quaternion[] rotations = new Quaternion[50];
	private GameObject[] timeline = new GameObject[20]; 
	private GameObject[] childsG = new GameObject[50];
	private GameObject[] objects;
	private GameObject TheObject;
	private GameObject TheObject1;
	private GameObject slotNo;
	private GameObject maxSlot;
	public Texture tt;
	public Texture temp;
	public Object obj;
	private int count;
	private int i;
	private int k;
	private int u;
	/// <summary>
	/// The frame shown now, 1-based. The Prev and Next handlers keep it between 1 and saveNo.
	/// </summary>
	public int currentSlot = 1;
	public float hSliderValue;
	private float temps;
	private Vector3[] positionsIK = new Vector3[50];
	private Quaternion[] rotationsIK = new Quaternion[50];

	public RootMotion.FinalIK.BipedIK bipedIK;
	private GameObject[] IKobjects;
	/// <summary>
	/// The frame count and highest valid frame index. Start sets it to 1, Next raises it when
	/// appending, and test.load overwrites it.
	/// </summary>
	public int saveNo ;
	private int test;
	private bool drag;
	/// <summary>
	/// Clones indexed by frame. Next creates them in order starting at 2, so the entries from 2 up
	/// to saveNo are filled and the hide loops can stop at the first null.
	/// </summary>
	private GameObject[] shadowObj = new GameObject[100];
	/// <summary>
	/// Pressed flags for play (0), prev (1) and next (2). wait flips them so OnGUI draws the *_on
	/// texture briefly.
	/// </summary>
	private bool[] toggle = new bool[5];
	public Texture next_on;
	public Texture next_off;
	public Texture prev_on;
	public Texture prev_off;
	public Texture reset_on;
	public Texture reset_off;
	public Texture play_on;
	public Texture play_off;

	void Start(){
		count = -1;
		pixels = (float)Screen.height/(float)Screen.width;
		hSliderValue = 1.0f;
		TheObject = GameObject.FindWithTag ("Player");
		objects = GameObject.FindGameObjectsWithTag ("BodyPart");
		TheObject1 = GameObject.Find ("Full_Body_Joint");
		slotNo = GameObject.Find ("slotNo");
		maxSlot = GameObject.Find ("maxSlot");
		currentSlot = 1;
		i = 0;
		drag = false;
		// Found once. The order of this array is the index that both SaveToTimeline and load use,
		// so within a session each stored slot pairs with the same object.
		IKobjects = GameObject.FindGameObjectsWithTag("IK"); 
		u = 0;
		Debug.Log(IKobjects.Length);
		k = 0;
		saveNo = 1;
		test = 0;
		for (var a = 0; a < 4; a++) {
			toggle[a] = false;
		}
		// Every slot starts filled, and frame 1 holds the starting pose.
		for (var p = 0; p < 100; p++) { 
			saveArray[p] = new SaveArray();
		} 
		// Must follow the fill loop and the IKobjects lookup, because SaveToTimeline writes into
		// saveArray[1]'s arrays for each IK object.
		SaveToTimeline(1);
	}

	void Update(){
		// Recomputed every frame so the button layout follows changes in resolution or
		// orientation.
		pixels = (float)Screen.height/(float)Screen.width;
	}
	

	public System.Collections.IEnumerator TakeSnapshot(int width, int height,int savePos)  {

		// Waits until the frame is rendered so that ReadPixels captures the finished screen, from
		// pixel (100,70) for width by height.
		yield return new WaitForEndOfFrame();    
		Texture2D texture = new Texture2D(width, height,TextureFormat.ARGB32, true);
		texture.ReadPixels(new Rect(100, 70, width, height),0, 0);
		texture.Apply();
		
		snapshotArray[savePos] = texture;
	}

	/// <summary>
	/// Each call flips the flag twice, 0.14 s apart, so overlapping presses still leave it where it
	/// started.
	/// </summary>
	public System.Collections.IEnumerator wait(int i){
		toggle[i] = !toggle[i];
		yield return new WaitForSeconds(0.14f);
		toggle[i] = !toggle[i];
	}


	void OnGUI(){ 
		if (GUI.Button (new Rect (-100, -100 , Screen.width/7, Screen.height/20), "Save")) {
			// Both branches record into the current frame, because in the first branch currentSlot
			// already equals saveNo.
			if (currentSlot == saveNo) {
				SaveToTimeline(saveNo);
				currentSlot = saveNo;
				slotNo.guiText.text = "Current Frame:" + currentSlot.ToString();
				maxSlot.guiText.text = "Total Frames:" + saveNo.ToString();
			} else {
				SaveToTimeline(currentSlot);
			}
			Debug.Log(saveNo);
			Debug.Log ("what the fuck");
		}


		// Scales x by 1/pixels and y by pixels. At 1920x1080, pixels is 0.5625, so the play button
		// is 222 by 70 pixels with x = 1920 - 213 = 1707. The "label" style draws only the
		// texture.
		if(GUI.Button(new Rect (Screen.width-120*(1/pixels),Screen.height-80*pixels,125*(1/pixels),125*pixels),toggle[0] ?play_on:play_off,"label")){
			StartCoroutine(wait(0));
			StartCoroutine(Play());
		}
		


		if (GUI.Button (new Rect ( 10*(1/pixels) , Screen.height/2-50*pixels ,110*(1/pixels),110*pixels),toggle[1]?prev_on:prev_off,"label")) {
			StartCoroutine(wait(1));
			// Hides shadows from frame 2 up to the first null, which is saveNo+1 at most.
			for (var g = 2; g <= saveNo ; g++) {
				if(shadowObj[g]!= null){
					shadowObj[g].SetActive(false);
				}else{
					break;
				}
			}
			// Frame 1 is the floor. For example, going from frame 3 to frame 2 loads frame 2 and
			// shows shadows 4 and 2 if they exist.
			if (currentSlot != 1) {
				currentSlot--;
				load (currentSlot);
				if(currentSlot < saveNo){
					if(shadowObj[currentSlot+2]!=null){
						shadowObj[currentSlot+2].SetActive(true);
					}
				}
				if(shadowObj[currentSlot] != null){
					shadowObj[currentSlot].SetActive(true);
				}
			}
		}
		
		if (GUI.Button (new Rect (Screen.width-65*pixels, Screen.height/2-50*pixels,110*(1/pixels),110*pixels),toggle[2]?next_on:next_off,"label")) {
			StartCoroutine(wait(2));
			
			for(var h = 2; h <=saveNo ;h++){
				if(shadowObj[h]!=null){
					shadowObj[h].SetActive(false);
				}else{
					break;
				}
			}

			// Example: with currentSlot 3 and saveNo 3, saveNo becomes 4, currentSlot becomes 4,
			// and save() records the current pose as frame 4. With currentSlot 2 and saveNo 4,
			// currentSlot becomes 3 and frame 3 is loaded instead.
			bool appended = currentSlot == saveNo;
			if(appended){
				saveNo++;
			}
			if(currentSlot <= saveNo){
				currentSlot++;
			}

			if(appended){
				save();
			}
			else{
				load(currentSlot);
				if(shadowObj[currentSlot+2]!=null){
					shadowObj[currentSlot+2].SetActive(true);
				}
			}
			if(shadowObj[currentSlot]!=null){
				shadowObj[currentSlot].SetActive(true);
			}
			// Runs on the first append (saveNo 2) and on each later append, so each clone is made
			// once per frame number and copies the character's current pose.
			if(saveNo >=2 && shadowObj[saveNo] == null){
				shadowObj[saveNo] = (GameObject)Instantiate(TheObject,TheObject.transform.position,TheObject.transform.rotation);
				shadowObj[saveNo].name = "Shadow"+saveNo;
				shader2 = Shader.Find("Sprites/Diffuse");
				// This loop reaches only direct children, skipping Full_Body_Joint. The layer
				// change below uses GetComponentsInChildren, which covers every descendant and the
				// root, so raycasts skip the whole clone.
				foreach (Transform child in shadowObj[saveNo].transform) 
				{ 
					if(child.name !="Full_Body_Joint"){
						var color = child.renderer.material.color;
						color.a = 0.2f;
						child.renderer.material.color = color;
						child.renderer.material.shader = shader2;
					}
				}
				Transform[] childs = shadowObj[saveNo].GetComponentsInChildren<Transform>();
				foreach(Transform k in childs){
					k.gameObject.layer =LayerMask.NameToLayer("Ignore Raycast");
				}
			}
		}
		slotNo.guiText.text = "Current Frame:" + currentSlot.ToString();
		maxSlot.guiText.text = "Total Frames:" + saveNo.ToString();
	}
	/// <summary>
	/// Matches entries by their order in IKobjects. Each stored position moves the target object
	/// and, for the six named targets, also the matching solver goal. The pelvis uses its position
	/// constraint rather than IKPosition.
	/// </summary>
	public void load(int savePos)  
	{	
		Debug.Log ("Inside load:"+savePos);
		int ikno = 0;
		for(var p =0 ;p < IKobjects.Length; p++){
			GameObject child = IKobjects[p];
			Debug.Log (child.name);
			child.transform.position = saveArray[savePos].savePositions[ikno];
			if(child.name.Equals("Lft_Foot_IK")){
				bipedIK.solvers.leftFoot.IKPosition = saveArray[savePos].savePositions[ikno];
				Debug.Log ("lft foot ik:"+saveArray[savePos].savePositions[ikno]);
			}else if(child.name.Equals("Lft_Hand_IK")){
				bipedIK.solvers.leftHand.IKPosition = saveArray[savePos].savePositions[ikno];
			}else if(child.name.Equals("Rght_Foot_IK")){
				bipedIK.solvers.rightFoot.IKPosition = saveArray[savePos].savePositions[ikno];
			}else if(child.name.Equals("Rght_Hand_IK")){
				bipedIK.solvers.rightHand.IKPosition = saveArray[savePos].savePositions[ikno];
			}else if(child.name.Equals("Hip_IK")){
				bipedIK.solvers.pelvis.positionConstraint.position = saveArray[savePos].savePositions[ikno];
			}else if(child.name.Equals("Neck_IK")){
				bipedIK.solvers.spine.IKPosition = saveArray[savePos].savePositions[ikno];
			}
			ikno++;
		}

	}


	public void save(){
		if (currentSlot == saveNo) {
				SaveToTimeline (saveNo);
			currentSlot = saveNo;
			slotNo.guiText.text = "Current Frame:" + currentSlot.ToString();
			maxSlot.guiText.text = "Total Frames:" + saveNo.ToString();
		} else {
				SaveToTimeline (currentSlot);
			}
	}

	/// <summary>
	/// Overwrites the slot at savePos. name receives the frame count saveNo, not savePos.
	/// </summary>
	public void SaveToTimeline(int savePos){
		Debug.Log ("******************");
		int p =0;
		foreach(GameObject child in IKobjects){
			if(p < IKobjects.Length){
				Debug.Log (child.name);
				saveArray[savePos].savePositions[p] = child.transform.position;
				if(child.name.Equals("Lft_Foot_IK")){
					Debug.Log ("lft foot ik::"+saveArray[savePos].savePositions[p]);
				}
				saveArray[savePos].saveRotations[p] = child.transform.rotation;
				saveArray[savePos].name = saveNo.ToString();
				p++;
			}
		}
	}
	
	/// <summary>
	/// Writes the same fields into the same slot as SaveToTimeline.
	/// </summary>
	public void SaveCloneToTimeline(int savePos){
		Debug.Log ("******************");
		int p =0;
		foreach(GameObject child in IKobjects){
			if(p < IKobjects.Length){
				Debug.Log (child.name);
				saveArray[savePos].savePositions[p] = child.transform.position;
				if(child.name.Equals("Lft_Foot_IK")){
					Debug.Log ("lft foot ik::"+saveArray[savePos].savePositions[p]);
				}
				
				saveArray[savePos].saveRotations[p] = child.transform.rotation;
				saveArray[savePos].name = saveNo.ToString();
				p++;
			}
		}
	}
	/// <summary>
	/// Hides all shadows first so the playback shows only the character.
	/// </summary>
	private IEnumerator Play(){
		
		for(var h =2;h <=saveNo;h++){
			if(shadowObj[h]!=null){
				shadowObj[h].SetActive(false);
			}else{
				break;
			}
		}
		// Loads each frame 0.074 s apart, so 5 frames take about 0.37 s. currentSlot ends at
		// saveNo, and OnGUI updates the labels as it changes.
		for (var m = 1; m <=saveNo; m++) {
			currentSlot = m;
			load(m);
			yield return new WaitForSeconds(0.074f);
			
		}
	}
	
	/// <summary>
	/// One frame's stored pose, one entry per IK object index.
	/// </summary>
	public class SaveArray{
		public string name;
		public Vector3[] savePositions = new Vector3[10];
		public Vector3[] clone1 = new Vector3[10];
		public Vector3[] clone2 = new Vector3[10];
		public Quaternion[] saveRotations = new Quaternion[10];
		
		/// <summary>
		/// Keeps the 10-length arrays from the field initializers and fills only slot 0.
		/// </summary>
		public SaveArray(string n, Vector3 p, Quaternion r){
			name = n; 
			savePositions[0] = p; 
			saveRotations[0] = r; 
		} 
		
		/// <summary>
		/// Replaces the arrays with 8 positions and 6 rotations, all zero, so the IK object indexes
		/// written into a slot must stay below those lengths.
		/// </summary>
		public SaveArray (){
			name = string.Empty; 
			savePositions = new Vector3[]{new Vector3 (0.0f, 0.0f, 0.0f), new Vector3 (0.0f, 0.0f, 0.0f), new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f)}; 
			saveRotations =  new Quaternion[]{new Quaternion (0.0f, 0.0f, 0.0f, 0.0f), new Quaternion (0.0f, 0.0f, 0.0f, 0.0f),new Quaternion (0.0f, 0.0f, 0.0f, 0.0f),new Quaternion (0.0f, 0.0f, 0.0f, 0.0f),new Quaternion (0.0f, 0.0f, 0.0f, 0.0f),new Quaternion (0.0f, 0.0f, 0.0f, 0.0f)}; 
			clone1 = new Vector3[]{new Vector3 (0.0f, 0.0f, 0.0f), new Vector3 (0.0f, 0.0f, 0.0f), new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f)};
			clone2 = new Vector3[]{new Vector3 (0.0f, 0.0f, 0.0f), new Vector3 (0.0f, 0.0f, 0.0f), new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f),new Vector3 (0.0f, 0.0f, 0.0f)};

		} 
	}



}
