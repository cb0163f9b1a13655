using UnityEngine;
    
/// <summary>
/// Update and OnGUI also run in the editor, so the strip is laid out outside Play mode.
/// </summary>
[ExecuteInEditMode]
public class GUITouchScroll : MonoBehaviour
{
	public Texture            temp;               // Rows

	public GUISkin            optionsSkin;        // We can make this guiSkin and apply it here with graphics
	public GUIStyle           rowSelectedStyle;   // The style when a row is selected

	public float              inertiaDuration = 0.75f;     
	                                              // How long you want the inertia scrolling to occur
                                  
	public Vector2            scrollPosition;     // Current scroll position, will load at this position when started
	
	public int                numRows;           // Number of rows, so we know the scroll area size
	/// <summary>
	/// numRows * rowSize.x is the content width and sets the end of the scroll range.
	/// </summary>
	public Vector2            rowSize;            // Row size, again so we know the scroll area size
	public Vector2            windowMargin;       // How far is the box from the edges of the screen
	public Vector2            listMargin;         // How far is the scroll area from the edges of the window box
	
	/// <summary>
	/// -1 means no row; cleared whenever the touch count is not exactly one.
	/// </summary>
	private int               selected = -1;      // Index of the current selected row

	private float             scrollVelocity = 0.0f;   
	                                              // How fast the user flicked the screen to get a smooth deceleration
	private float             timeTouchPhaseEnded; 
	                                              // To calculate where we are in the inertia animation.

	private Rect              windowRect;         // The screen area our window takes up
	/// <summary>
	/// Written by OnGUI and read by Update, so Update uses the previous GUI pass's layout.
	/// </summary>
	private Vector2           listSize;           // Size of our scrollable area

	void Update()
	{ 
		// If no touch is down no need to do anything expensive
		if (Input.touchCount != 1)
		{
			selected = -1;
			
			// Apply inertia if neccessary
			if (scrollVelocity != 0.0f)
			{
				// Slow down over time
				float t =  (Time.time - timeTouchPhaseEnded) / inertiaDuration;

				// Bounce back at either end of the list
				if((scrollPosition.x <= 0.0f && scrollVelocity < 0.0f) || (scrollPosition.x >= numRows*rowSize.x - listSize.x && scrollVelocity > 0.0f))
				{
					// At or past either end, e.g. beyond 400 for 10 rows of 100 in a 600-wide
					// list, a velocity that points outward flips.
					scrollVelocity = - scrollVelocity;
				}

				// new lerping magic
				float frameVelocity = Mathf.Lerp (scrollVelocity, 0, t);
				// Lerp clamps t, so with 0.75 s duration and 0.375 s since release the step uses
				// half the fling velocity.
				scrollPosition.x += frameVelocity * Time.deltaTime;
				
				// Stop scrolling if lerp has finished
				if (t >= 1.0f)
					scrollVelocity = 0.0f;
			}
			// With zero or several touches, only inertia runs.
			return;
		}
		
		// Get the straight forward touch structure here.
		Touch touch = Input.touches[0];
		
		// See if touch is within our scroll list
		bool isTouchInsideList = IsTouchInsideList(touch.position);
		
		if (touch.phase == TouchPhase.Began && isTouchInsideList)
		{
			// If we touched a row, determine which
			selected = xTouchToRowIndex(touch.position);
			
			// Stop current scroll if started
			scrollVelocity = 0.0f;
		}
		
		// Cancel touch if it was canceled or we aren't within the bounds.
		else if(touch.phase == TouchPhase.Canceled || !isTouchInsideList)
		{
			selected = -1;
		}
		
		// Handle touch dragging
		else if(touch.phase == TouchPhase.Moved && isTouchInsideList)
		{
			// A drag clears the selection so releasing it does not count as a row click.
			selected = -1;
			
			// Update scroll position by the horizontal drag distance.
			scrollPosition.x += (touch.deltaPosition.x);
		}
		
		// If we're releasing the drag, compute inertia effect
		else if(touch.phase == TouchPhase.Ended)
		{
			// Check for a row click here
			if(selected > -1 && isTouchInsideList)
			{
				// A tap with a selected row logs it and starts no inertia.
				Debug.Log("Player selected row " + selected);
			}
			else
			{
				// Compute fling velocity if the user released after a fast drag
				if (Mathf.Abs(touch.deltaPosition.x) >= 10.0f)
				{
					// Pixels per second from the last frame, truncated: 20 px over 0.016 s gives
					// 1250.
					scrollVelocity = (int)((touch.deltaPosition.x) / touch.deltaTime);
				}
				
				// Remember when the touch was released
				timeTouchPhaseEnded = Time.time;
			}
		}
	}
	
	void OnGUI()
	{
		// Use the options skin for graphics
		GUI.skin = optionsSkin;

		// Always put the window in the lower part of the screen.
		windowRect = new Rect(windowMargin.x, Screen.height - 115, 0.98f * Screen.width - 2*windowMargin.x, 1.75f * rowSize.y);
		
		// Calculate list size
		listSize = new Vector2(windowRect.width - 2*listMargin.x, windowRect.height - 2*listMargin.y);
	
		// Protect graphics, so everything in here will be clipped inside windowRect.
		GUI.Window (0, windowRect, DoWindow, "Timeline");
	}
	
	// We're inside our window, put the list
	void DoWindow (int windowID)
	{
		// Create list area
		Rect listRect = new Rect(listMargin.x, listMargin.y, listSize.x, listSize.y);
		
		// Create list scrollrect
		Rect scrollRect = new Rect(0, 0, numRows*rowSize.x, 1.05f*rowSize.y); // 1.05 so we can slightly scroll past our elements
		
		// Start scrolling view
		scrollPosition = GUI.BeginScrollView (listRect, scrollPosition, scrollRect, false, false);
	
		// We handle drawing only the visible rows of the list, not all out of them.
		// scrollPosition will come from where you left off
		Rect rowRect = new Rect(0, 0, rowSize.x, rowSize.y);
		for(int i = 0; i < numRows; ++i)
		{
			// If current item is visible
			if(rowRect.yMax >= scrollPosition.y && rowRect.yMin <= scrollPosition.y + listRect.height)
			{
				bool click=false;
				
				// Pick current style
				if(i == selected)
					click = GUI.Button(rowRect, temp, rowSelectedStyle);
				else
					click = GUI.Button(rowRect, temp);
	
				// On iPhone, button clicks are not logged, and row taps are logged by Update
				// instead.
				if(click && Application.platform != RuntimePlatform.IPhonePlayer)
				{
					Debug.Log("Player mouse-clicked on row " + i);
				}
			}
			
			// Rows step by rowSize.x + 1, so 100-wide rows start at 0, 101 and 202.
			rowRect.x += (rowSize.x + 1.0f); // Space out our separate controls by a little bit to give us some padding between items
		}
		
		// End scroll area
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// The result can equal numRows.
	/// </summary>
	int TouchToRowIndex(Vector2 touchPos)
	{
		// Touch and mouse are top left, GUI controls are bottom left
		float yPos = Screen.height - touchPos.y;
		yPos += scrollPosition.y;
		yPos -= windowMargin.y;
		yPos -= listMargin.y;
		
		// div
		int index = (int)(yPos / rowSize.y);
		
		// Clamp to maximum of item count, if player clicked at bottom of list in made up space for scrolling to take place
		index = Mathf.Min(index, numRows);
		
		return index;
	}

	/// <summary>
	/// With touch x 700, scroll 50 and margins 10 + 10, this gives 730, so 100-wide rows give
	/// index 7.
	/// </summary>
	int xTouchToRowIndex(Vector2 touchPos)
	{
		// Touch x and GUI x both run from the left
		float xPos = touchPos.x;
		xPos += scrollPosition.x;
		xPos -= windowMargin.x;
		xPos -= listMargin.x;
		
		// div
		int index = (int)(xPos / rowSize.x);
		
		// Clamp to maximum of item count, if player clicked at bottom of list in made up space for scrolling to take place
		index = Mathf.Min(index, numRows);
		
		return index;
	}

	/// <summary>
	/// The hit area is the window origin plus the list margin, sized to listSize.
	/// </summary>
	bool IsTouchInsideList(Vector2 touchPos)
	{
		// Touch and mouse are top left, GUI controls are bottom left
		Vector2 newTouchPos = new Vector2(touchPos.x,  Screen.height - touchPos.y); 

		// See if the user has touched inside the list
		return new Rect( listMargin.x + windowRect.x, listMargin.y + windowRect.y, listSize.x, listSize.y ).Contains( newTouchPos );
	}

	bool xIsTouchInsideList(Vector2 touchPos)
	{
		// Touch and mouse are top left, GUI controls are bottom left
		Vector2 newTouchPos = new Vector2(Screen.width - touchPos.x,  touchPos.y); 
		
		// See if the user has touched inside the list
		return new Rect( listMargin.x + windowRect.x, listMargin.y + windowRect.y, listSize.x, listSize.y ).Contains( newTouchPos );
	}
}
