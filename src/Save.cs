/*
 * Keeps a timeline of up to 20 saved poses of the IK-tagged objects, each with a screen thumbnail,
 * and lets the user pick, overwrite, scrub and play them. Saving stores each IK object's position
 * and rotation into saveArray at a slot and starts a coroutine that captures the screen into
 * snapshotArray at the same index. A mouse click in the thumbnail window, a touch, or the slider
 * sets currentSlot and, for a saved slot, load puts the objects and the BipedIK goals back. Save
 * and load both walk IKobjects, so stored entries line up with objects only by that shared order.
 */
using UnityEngine;
using System.Collections;

public class Save : MonoBehaviour {
    private Texture2D snapshot;
   
	/// <summary>
	/// Frame record indexed in IKobjects order; the parameterless constructor, used for all 20
	/// slots, swaps in eight zero positions and six all-zero quaternions.
	/// </summary>
	public class SaveArray {
		public string name;
		public Vector3[] savePositions = new Vector3[10];
		public Quaternion[] saveRotations = new Quaternion[10];
		public SaveArray(string n, Vector3 p,Quaternion r)
		{
			name  = n;
			savePositions[0] = p;
			saveRotations[0] = r;
		}
		public SaveArray()
		{
			name = string.Empty;
			savePositions = new [] { new Vector3(0f,0f,0f), new Vector3(0f,0f,0f), new Vector3(0f,0f,0f), new Vector3(0f,0f,0f),
				new Vector3(0f,0f,0f), new Vector3(0f,0f,0f), new Vector3(0f,0f,0f), new Vector3(0f,0f,0f)};
			
			saveRotations = new [] { new Quaternion(0,0,0,0), new Quaternion(0,0,0,0), new Quaternion(0,0,0,0), new Quaternion(0,0,0,0),
				new Quaternion(0,0,0,0), new Quaternion(0,0,0,0)};
		}
	};
	private GameObject[] objects;
	private GameObject TheObject;
	private GameObject TheObject1;
	private GameObject slotNo;
	private GameObject maxSlot;
    public Texture tt;
	public Texture temp;
	public Object obj;
	/// <summary>
	/// Fixed at 20 frames, matching snapshotArray and timeline; Save stops at 20.
	/// </summary>
	public SaveArray[] saveArray = new SaveArray[20];
    

	
	private int count;//not being used
	private int i;
	private int k;//not being used
	private int u;//not being used
	private int currentSlot;//current position of the pointer on timeline
	public float hSliderValue;
	public float myhSliderValue;
	private float temps;//not being used
	public RootMotion.FinalIK.BipedIK bipedIK;
	private GameObject[] IKobjects;

	/// <summary>
	/// Read by DoWindow as thumbnails; Start fills each slot with temp until a snapshot replaces
	/// it.
	/// </summary>
	private Texture[] snapshotArray = new Texture2D[20];
	private Vector3[] positions = new Vector3[50];
	private Quaternion[] rotations = new Quaternion[50];
	private GameObject[] timeline = new GameObject[20];
	private GameObject[] childsG = new GameObject[50];
	private Vector3[] positionsIK = new Vector3[50];
	private Quaternion[] rotationsIK = new Quaternion[50];

	/// <summary>
	/// Frames 0 to saveNo - 1 hold data, and saveNo is where the next append lands.
	/// </summary>
	private int saveNo;//actual number of saves
	private int test;//not being used
	private bool drag;

	public GUISkin skin;
	public GUISkin optionsSkin;
	public GUIStyle rowSelectedStyle;

	/// <summary>
	/// Signed pixels per second of a horizontal fling, set when a touch ends and decayed in Update.
	/// </summary>
	private float scrollVelocity = 0f;
	public float inertiaDuration = 0.75f;
	private float timeTouchPhaseEnded;
	
	public Vector2 scrollPosition;
	public int numRows;	// total number of item rows in list
	public Vector2 rowSize;
	public Vector2 windowMargin;
	public Vector2 listMargin;
	
	private Rect windowRect;
	private Vector2 listSize;
	
	/// <summary>
	/// Row under a touch that began in the list, or -1; DoWindow draws it with rowSelectedStyle.
	/// </summary>
	private int selected = -1;
	
	void Start () 
	{
		// Styles are looked up by name; OnGUI draws the frame slider with Slider3 and
		// Slider3Thumb.
		skin.customStyles = new GUIStyle[] 
		{
			new GUIStyle(skin.horizontalSlider) {name = "Slider1", fixedHeight = 16},
			new GUIStyle(skin.horizontalSliderThumb) {name = "Slider1Thumb", fixedHeight = 16, fixedWidth = 16},
			new GUIStyle(skin.horizontalSlider) {name = "Slider2", fixedHeight = 32},
			new GUIStyle(skin.horizontalSliderThumb) {name = "Slider2Thumb", fixedHeight = 32, fixedWidth = 32},
			new GUIStyle(skin.horizontalSlider) {name = "Slider3", fixedHeight = 0, fixedWidth = 1},
			new GUIStyle(skin.horizontalSliderThumb) {name = "Slider3Thumb", fixedHeight = 44, fixedWidth = 10}
		};

		count = -1;
		hSliderValue = 0f;
		myhSliderValue = 0f;
		TheObject = GameObject.Find ("Basic_Rig_04");
		objects = GameObject.FindGameObjectsWithTag("BodyPart");
		TheObject1 = GameObject.Find ("Full_Body_Joint");
		slotNo = GameObject.Find("slotNo");
		maxSlot = GameObject.Find("maxSlot");
		currentSlot = -1;
		i = 0;
		drag = false;
		IKobjects = GameObject.FindGameObjectsWithTag ("IK");
		u = 0;
		k = 0;
		saveNo = 0;
		test = 0;
        

		for (int j = 0; j < 20; j++) 
		{
			saveArray[j] = new SaveArray();
		}
		for(int j =0; j<20; j++){
			snapshotArray[j]=temp;  
		}

		for(int j=0; j<20; j++)
		{
			timeline[j]= new GameObject(j.ToString()); //making snapshot objects
			timeline[j].AddComponent("GUITexture");
			// Viewport units: slot j sits at x = 0.02 + 0.15j, so slot 2 is at 0.32.
			float pos = 0.02f + j*0.15f;
			timeline[j].transform.position= new Vector3(pos,0.01f,0);
			timeline[j].transform.localScale= new Vector3(-0.15f,0.05f,1f);
			timeline[j].guiTexture.pixelInset = new Rect (-50, 0, 140, 70);
			
		}

	}
	
	//on every frame
	void Update () {

		// With no single touch, any fling keeps gliding and slows to zero over inertiaDuration. At
		// the ends a velocity that points outward flips, which makes it bounce back.
		if (Input.touchCount != 1) 
		{
			selected = -1;
			if (scrollVelocity != 0f)
			{	
				// t runs from 0 at release to 1 after inertiaDuration: with a fling of 800 and
				// 0.75 seconds, 0.375 seconds later the list moves at 400 pixels per second.
				float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
				if ((scrollPosition.x <= 0 && scrollVelocity < 0) || (scrollPosition.x >= (numRows * rowSize.x - listSize.x) && scrollVelocity > 0))
					scrollVelocity = -scrollVelocity;
				
				float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
				scrollPosition.x += frameVelocity * Time.deltaTime;
				
				if (t >= 1.0f) 
					scrollVelocity = 0f;
			}
			return;
		}		

		Touch touch = Input.touches[0];
		// Only a touch inside the list rectangle selects, scrolls or picks; leaving it clears the
		// selection.
		bool isFingerDown = IsTouchInsideList(touch.position);
		
		if (touch.phase == TouchPhase.Began && isFingerDown)
		{
			// Maps x to a row; the result is capped at numRows, not numRows - 1.
			selected = xTouchToRowIndex(touch.position);
			scrollVelocity = 0f;
			
		}else if (touch.phase == TouchPhase.Canceled || !isFingerDown)
		{
			selected = -1;
			
		}else if (touch.phase == TouchPhase.Moved && isFingerDown){
			selected = -1;
			scrollPosition.x += touch.deltaPosition.x;
			
		}else if (touch.phase == TouchPhase.Ended)
		{
			// A release over the list with the row still selected, meaning the touch did not move,
			// picks that slot; slots at or past saveNo only move the pointer.
			if (selected > -1 && isFingerDown)
			{
				Debug.Log ("Player selected row " + selected);
				currentSlot = selected;
				slotNo.guiText.text = "Current Frame:" + currentSlot.ToString();
				if (currentSlot < saveNo) {
					load (selected);
				}
				Debug.Log("*****************Im HIT" + selected);
			}
			else{
				// Otherwise the last movement sets the fling when it is at least 10 pixels: 20
				// pixels over 0.016 seconds gives 1250.
				if (Mathf.Abs(touch.deltaPosition.x) >= 10)
					scrollVelocity = (int)(touch.deltaPosition.x / touch.deltaTime);
				timeTouchPhaseEnded = Time.time;
			}
		}
	}
	
	/// <summary>
	/// Copies the screen area starting at (100, 70) with the given size into a new texture for slot
	/// savePos. It resumes only at end of frame, so the thumbnail arrives after SaveToTimeline has
	/// stored the pose.
	/// </summary>
	public IEnumerator TakeSnapshot(int width, int height, int savePos)
	{
		
	    // We should only read the screen after all rendering is complete
	    yield return new WaitForEndOfFrame();

	    // Create a texture the size of the screen, RGB24 format
	    
	    var texture = new Texture2D(width, height, TextureFormat.RGB24, true);
	    // Read screen contents into the texture
	    texture.ReadPixels(new Rect(100f, 70f, width, height), 0, 0);
	    texture.Apply();
	
	    snapshotArray[savePos]= texture;
	}

	void OnGUI ()
	{	
		// The window sits 84 pixels above the bottom, and listSize, which Update and
		// IsTouchInsideList use, is refreshed on every GUI pass.
		GUI.skin = optionsSkin;
		//display the timeline
		windowRect = new Rect(windowMargin.x, Screen.height - 84, (0.98f*Screen.width)-(2 * windowMargin.x), (1.81f * rowSize.y));
		listSize = new Vector2(windowRect.width - (2 * listMargin.x), windowRect.height - (2 * listMargin.y));
		GUI.Window(0, windowRect, DoWindow, "Timeline");

		//Integrated with temp slider
		float d = Mathf.Max(saveNo - 1, 0);
		GUI.skin = skin; 
		// The range is 0 to saveNo - 1, or 0 with no saves; values are cut to whole frames and
		// only a change loads, so with three saves dragging to 1.6 loads frame 1.
		hSliderValue = GUI.HorizontalSlider(new Rect(14, Screen.height - 110, 550, 30), myhSliderValue, 0.0f, d, "Slider3", "Slider3Thumb");
		hSliderValue = (int)hSliderValue;
		myhSliderValue = (int)myhSliderValue;
		if(hSliderValue != myhSliderValue)
		{
			myhSliderValue = hSliderValue;
			
			currentSlot = (int)myhSliderValue;
			load(currentSlot);
			slotNo.guiText.text = "Current Frame:" + currentSlot.ToString();
		}
		//save button
		if(GUI.Button(new Rect(10,10,(Screen.width/7), (Screen.height/20)),"Save"))
		{
			// Saving at or past the end, or before any pick, appends a frame and moves the pointer
			// one past it. Otherwise it overwrites the frame at the pointer. A full timeline of 20
			// takes no more.
			if((currentSlot >= saveNo || currentSlot == -1) && saveNo < saveArray.Length) 
			{
				// From an empty timeline slot 0 is written, saveNo becomes 1 and currentSlot 1, so
				// the next press appends at 1.
				SaveToTimeline (saveNo);
				saveNo++;
				currentSlot = saveNo;
				slotNo.guiText.text = "Current Frame:" + currentSlot.ToString();
				maxSlot.guiText.text = "Total Frames:" + saveNo.ToString();
			}else if(currentSlot < saveNo){
				// After a pick of an earlier slot, its pose and thumbnail are replaced and saveNo
				// stays.
				SaveToTimeline (currentSlot);
			}
			Debug.Log(saveNo);
                Debug.Log("what the fuck");
		}
		
		// temp follows the last thumbnail while the pointer is at the end or unset, else the
		// pointed one; with no saves it is left as is.
		if(saveNo != 0 && (currentSlot == -1 || currentSlot == saveNo))
		{
			temp = snapshotArray[saveNo-1];
		}
		else if(currentSlot != -1 && currentSlot < saveNo)
		{
			temp = snapshotArray[currentSlot];
		}
		
		if(GUI.Button(new Rect(Screen.width-90,Screen.height-170,(Screen.width/7),(Screen.height/20)),"Play"))
		{
			StartCoroutine (Play());
		}
		
	}
	
	/// <summary>
	/// Moves each IK object to its stored position by index and sets the BipedIK goal chosen by
	/// object name; the hip drives the pelvis position constraint and the neck the spine. Only
	/// positions are applied, and savePos must lie in 0 to 19.
	/// </summary>
	public void load(int savePos)
	{
		Debug.Log ("Inside load:" + savePos);
		int k = 0;
		
		foreach (GameObject g in IKobjects) 
		{		
			Debug.Log (g.name);
			g.transform.position = saveArray[savePos].savePositions[k];
			
			if (g.name == "Lft_Foot_IK")
			{
				bipedIK.solvers.leftFoot.IKPosition = saveArray[savePos].savePositions[k];
				Debug.Log("lft foot ik:" + saveArray[savePos].savePositions[k]);
			}

			else if(g.name == "Lft_Hand_IK")
			{
				bipedIK.solvers.leftHand.IKPosition = saveArray[savePos].savePositions[k];
			}
			
			else if(g.name == "Rght_Foot_IK")
			{
				bipedIK.solvers.rightFoot.IKPosition = saveArray[savePos].savePositions[k];
			}

			else if(g.name == "Rght_Hand_IK")
			{
				bipedIK.solvers.rightHand.IKPosition = saveArray[savePos].savePositions[k];
			}

			else if(g.name == "Hip_IK")
			{
				bipedIK.solvers.pelvis.positionConstraint.position = saveArray[savePos].savePositions[k];
			}

			else if(g.name == "Neck_IK")
			{
				bipedIK.solvers.spine.IKPosition = saveArray[savePos].savePositions[k];
			}
			
			k++;
		}
		
	}
	/// <summary>
	/// Writes each IK object's world position and rotation in IKobjects order. The record's name
	/// takes the current saveNo, so overwriting slot 0 after three saves names it 3.
	/// </summary>
	public void SaveToTimeline (int savePos)
	{
			StartCoroutine(TakeSnapshot(Screen.width - 200, Screen.height - 70,savePos));
		
		int z = 0;
		
		foreach (GameObject g in IKobjects)           //IK saves
		{	
			if(z<IKobjects.Length)
			{
			Debug.Log (g.name);
			saveArray[savePos].savePositions[z] = g.transform.position;
			if (g.name == "Lft_Foot_IK")
			{
				Debug.Log("lft foot ik::" + saveArray[savePos].savePositions[z]);
			}
			saveArray[savePos].saveRotations[z] = g.transform.rotation;

			saveArray[savePos].name = saveNo.ToString();
			z++;
			}
		}
	}
	
	/// <summary>
	/// Loads each saved frame in turn, 0.08 seconds apart, sliding the thumbnails left by 0.17 per
	/// frame, so at frame 1 slot 0 sits at -0.15; afterwards they return to the Start layout.
	/// </summary>
	IEnumerator Play()
	{
		
		for (int i=0; i<saveNo; i++) 
		{
			//starts rendering from left
			for(int j=0; j<20; j++)
			{
				float pos = 0.02f + j*0.15f-i*0.17f;
				timeline[j].transform.position= new Vector3(pos,0.01f,0);
				
			}
			load (i);
			yield return new WaitForSeconds (0.08f);
		}
		for(int j=0; j<20; j++)
		{
			float pos = 0.02f + j*0.15f;
			timeline[j].transform.position = new Vector3(pos,0.01f,0);
		}
	}
	
	/// <summary>
	/// Draws numRows thumbnails side by side, each rowSize.x + 1 pixels after the last, in a
	/// horizontal scroll view; numRows must not exceed the 20 thumbnails. Clicks act here except on
	/// iPhone, where the touch path in Update picks instead.
	/// </summary>
	void DoWindow(int windowID)
	{
		Rect scrollViewRect = new Rect(listMargin.x, listMargin.y, listSize.x, 1.4f * rowSize.y);
		Rect scrollViewContentRect = new Rect(0, 0, numRows * rowSize.x, rowSize.y);

		scrollPosition = GUI.BeginScrollView(scrollViewRect, scrollPosition, scrollViewContentRect, false, false);
		Rect buttonRect =  new Rect(0, 0, rowSize.x, rowSize.y);
		
		for (int i=0; i<numRows; i++)
		{
			// Every button has y = 0, so this test compares only against the vertical scroll.
			if (buttonRect.yMax >= scrollPosition.y &&
				buttonRect.yMin <= (scrollPosition.y + scrollViewRect.height))
			{
				
				bool isClicked = false;
				if (i == selected)
				{
					isClicked = GUI.Button(buttonRect, snapshotArray[i] , rowSelectedStyle);       
				}
				else
				{
					isClicked = GUI.Button(buttonRect,  snapshotArray[i], "label"); 
				} 
				if (isClicked && Application.platform != RuntimePlatform.IPhonePlayer)
				{	
					currentSlot = i;
					slotNo.guiText.text = "Current Frame:" + currentSlot.ToString();
					if (currentSlot < saveNo) {
						load (i);
					}
					Debug.Log("1*******Im HIT" + i);
					Debug.Log("Player mouse-clicked on row " + i);
				}
			}
			buttonRect.x += rowSize.x + 1;
		}
		GUI.EndScrollView();
	}

	/// <summary>
	/// Flips touch y to GUI coordinates, adds the scroll, removes both margins and divides by row
	/// height.
	/// </summary>
	int TouchToRowIndex (Vector2 touchPos)
	{
		float rowPos = Screen.height - touchPos.y;
		rowPos += scrollPosition.y;
		rowPos -= windowMargin.y;
		rowPos -= listMargin.y;
		
		int rowIndex = (int)(rowPos / rowSize.y);
		rowIndex = Mathf.Min(rowIndex, numRows);
		
		return rowIndex;
	}
	int xTouchToRowIndex (Vector2 touchPos)
	{
		
		// Example: touch x 250, no scroll, margins 10 and 15, rows 100 wide gives (250 - 10 - 15)
		// / 100 = 2.25, row 2.
		float rowPos = touchPos.x;
		rowPos += scrollPosition.x;
		rowPos -= windowMargin.x;
		rowPos -= listMargin.x;
		
		
		int rowIndex = (int)(rowPos / rowSize.x);
		rowIndex = Mathf.Min(rowIndex, numRows);
		
		return rowIndex;
	}
	
	bool IsTouchInsideList(Vector2 touchPos)
	{
		// Touch y counts from the bottom and GUI y from the top, so y is flipped before testing
		// the list area inside the window.
		Vector2 adjTouchPos = new Vector2(touchPos.x, Screen.height - touchPos.y);
		Rect listRect = new Rect(listMargin.x + windowRect.x, listMargin.y + windowRect.y, listSize.x, listSize.y);
		return listRect.Contains(adjTouchPos);
	}

	bool xIsTouchInsideList(Vector2 touchPos)
	{
		Vector2 adjTouchPos = new Vector2(Screen.width - touchPos.x, touchPos.y);
		Rect listRect = new Rect(listMargin.x + windowRect.x, listMargin.y + windowRect.y, listSize.x, listSize.y);
		return listRect.Contains(adjTouchPos);
	}
}
