using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RootMotion.FinalIK;

/// <summary>
/// Pose timeline of the posing screen (worm, penguin, robot), on the object tagged "save". Frames
/// are numbered from 1; saveNo is the frame total and currentSlot the frame on screen. A pose is
/// the local position and rotation of every Transform under the "Player" figure, then the targets
/// of its BipedIK or LookAtIK. The pose at Start is the rest pose and frame 1.
/// </summary>
public class Save_Worm : MonoBehaviour {

	public SaveArray1[] saveArray = new SaveArray1[100];
	public int saveNo;
	public int currentSlot;
	// A press changed the pose: leaving the frame stores the live pose into it first.
	public bool saveFlag;
	public bool flag;
	public bool play;
	public bool failed;
	public int callNo;
	public Texture tf;

	private Transform[] parts;
	private BipedIK bipedIK;
	private LookAtIK lookAt;
	private SaveArray1 rest;
	private GameObject slotNo;
	private GameObject maxSlot;
	private Resize resize;
	private GameObject[] planes;
	private bool hidden;
	private int shownSlot;
	private int shownMax;

	void Start(){
		GameObject TheObject = GameObject.FindWithTag ("Player");
		parts = TheObject.GetComponentsInChildren<Transform>();
		bipedIK = TheObject.GetComponent<BipedIK>();
		lookAt = TheObject.GetComponent<LookAtIK>();
		slotNo = GameObject.Find ("slotNo");
		maxSlot = GameObject.Find ("maxSlot");
		resize = GetComponent<Resize>();
		planes = GameObject.FindGameObjectsWithTag("plane");
		saveNo = 1;
		currentSlot = 1;
		shownSlot = 1;
		shownMax = 1;
		rest = Capture();
		store(1);
	}

	void Update(){
		callNo = openGate(callNo);
	}

	/// <summary>
	/// A buy tap sets the "parentGate" pref; the gate then opens for the item in "BuyWhat", which
	/// becomes the call number. Menu's gate opens the same way.
	/// </summary>
	public static int openGate(int callNo){
		if (!PlayerPrefsX.GetBool("parentGate")) {
			return callNo;
		}
		PlayerPrefsX.SetBool("parentGate", false);
		IAP_Penguin iapp = GameObject.FindGameObjectWithTag("iapQ").GetComponent<IAP_Penguin>();
		iapp.callNo = PlayerPrefs.GetInt("BuyWhat");
		iapp.genPG();
		return iapp.callNo;
	}

	void OnGUI(){
		float pixels = (float)Screen.height/(float)Screen.width;
		if(GUI.Button(new Rect(Screen.width-120*(1/pixels),Screen.height-80*pixels,125*(1/pixels),125*pixels),"Play")){
			StartCoroutine(Play());
		}
		// At the last frame, Next appends a frame holding the live pose; otherwise it moves on
		// and loads the next frame.
		if(GUI.Button(new Rect(Screen.width-65*pixels, Screen.height/2-50*pixels,110*(1/pixels),110*pixels),"Next")){
			leave();
			currentSlot++;
			if(currentSlot > saveNo){
				saveNo = currentSlot;
				store(currentSlot);
			}else{
				load(currentSlot);
			}
		}
		if(failed){
			GUI.DrawTexture(new Rect(Screen.width * 0.25f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.5f), tf, ScaleMode.StretchToFill, true);
		}
		slotNo.guiText.text = "Current Frame:" + currentSlot.ToString();
		maxSlot.guiText.text = "Total Frames:" + saveNo.ToString();
		if(currentSlot != shownSlot || saveNo != shownMax){
			resize.scale1(currentSlot != shownSlot, saveNo != shownMax);
			shownSlot = currentSlot;
			shownMax = saveNo;
		}
	}

	/// <summary>
	/// Loads frames 1..saveNo every 0.074 s; currentSlot ends at saveNo.
	/// </summary>
	private IEnumerator Play(){
		leave();
		play = true;
		for (var m = 1; m <= saveNo; m++) {
			currentSlot = m;
			load(m);
			yield return new WaitForSeconds(0.074f);
		}
		play = false;
	}

	/// <summary>
	/// Puts frame savePos's pose on the figure. A preset from PreLoad uses the same layout.
	/// </summary>
	public void load(int savePos){
		Apply(saveArray[savePos]);
	}

	/// <summary>
	/// The dial shows frame slot; one past the last frame wraps to frame 1.
	/// </summary>
	public void NextFrameDial(int slot, int from){
		if (slot > saveNo) {
			slot = 1;
		}
		show(slot);
	}

	public void PrevframeDial(int slot){
		NextFrameDial(slot, 0);
	}

	/// <summary>
	/// One frame left, the figure at rest. stored says whether that is stored into the frame at
	/// once or left to saveFlag.
	/// </summary>
	public void reset(bool stored){
		saveNo = 1;
		currentSlot = 1;
		resetPose(stored);
	}

	/// <summary>
	/// The figure at rest in the current frame.
	/// </summary>
	public void resetPose(bool stored){
		Apply(rest);
		if (stored) {
			store(currentSlot);
		} else {
			saveFlag = true;
		}
	}

	public void EnablePlanes(bool c){
		foreach (GameObject x in planes) {
			x.SetActive(c);
		}
	}

	public void hideSprites(){
		hidden = !hidden;
		EnablePlanes(!hidden);
	}

	public void closePG(){
		closeGate();
		callNo = 0;
	}

	public static void closeGate(){
		GameObject iapQ = GameObject.FindGameObjectWithTag("iapQ");
		iapQ.GetComponent<IAP_Penguin>().reset();
		iapQ.GetComponent<BoxCollider2D>().enabled = true;
	}

	/// <summary>
	/// The store refused: the warning shows for 0.55 s, then the gate closes.
	/// </summary>
	public void startWarningWait(){
		failed = true;
		StartCoroutine(warningWait());
	}

	private IEnumerator warningWait(){
		yield return new WaitForSeconds(0.55f);
		closePG();
		failed = false;
	}

	private void show(int slot){
		leave();
		currentSlot = slot;
		load(slot);
	}

	private void leave(){
		if (saveFlag) {
			store(currentSlot);
		}
	}

	private void store(int savePos){
		saveArray[savePos] = Capture();
		saveFlag = false;
	}

	private SaveArray1 Capture(){
		List<Vector3> positions = new List<Vector3>();
		List<Quaternion> rotations = new List<Quaternion>();
		foreach (Transform t in parts) {
			positions.Add(t.localPosition);
			rotations.Add(t.localRotation);
		}
		if (bipedIK != null) {
			BipedIKSolvers s = bipedIK.solvers;
			positions.AddRange(new Vector3[] { s.leftFoot.IKPosition, s.rightFoot.IKPosition, s.leftHand.IKPosition, s.rightHand.IKPosition, s.spine.IKPosition, s.pelvis.positionConstraint.position });
			rotations.AddRange(new Quaternion[] { s.leftFoot.IKRotation, s.rightFoot.IKRotation, s.leftHand.IKRotation, s.rightHand.IKRotation, s.pelvis.rotationConstraint.rotation });
		}
		if (lookAt != null) {
			positions.Add(lookAt.solver.IKPosition);
		}
		SaveArray1 frame = new SaveArray1();
		frame.name = saveNo.ToString();
		frame.savePositions = positions.ToArray();
		frame.saveRotations = rotations.ToArray();
		return frame;
	}

	private void Apply(SaveArray1 frame){
		int p = 0;
		int r = 0;
		foreach (Transform t in parts) {
			t.localPosition = frame.savePositions[p++];
			t.localRotation = frame.saveRotations[r++];
		}
		if (bipedIK != null) {
			BipedIKSolvers s = bipedIK.solvers;
			s.leftFoot.IKPosition = frame.savePositions[p++];
			s.rightFoot.IKPosition = frame.savePositions[p++];
			s.leftHand.IKPosition = frame.savePositions[p++];
			s.rightHand.IKPosition = frame.savePositions[p++];
			s.spine.IKPosition = frame.savePositions[p++];
			s.pelvis.positionConstraint.position = frame.savePositions[p++];
			s.leftFoot.IKRotation = frame.saveRotations[r++];
			s.rightFoot.IKRotation = frame.saveRotations[r++];
			s.leftHand.IKRotation = frame.saveRotations[r++];
			s.rightHand.IKRotation = frame.saveRotations[r++];
			s.pelvis.rotationConstraint.rotation = frame.saveRotations[r++];
		}
		if (lookAt != null) {
			lookAt.solver.IKPosition = frame.savePositions[p++];
		}
	}
}
