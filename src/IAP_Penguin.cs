/*
 * Runs the purchase button for the penguin and robot items and a swipe gesture that must be passed
 * before a purchase starts. A click sets the BuyWhat preference or shows a failure overlay,
 * depending on ownership and whether Unibiller is ready. Update starts a purchase when BuyWhat
 * holds 3 or 4 and then resets it to 0. genPG shows one of four direction prompts picked at
 * random. Update then watches two-finger touches, and verifyPG checks the swipe direction and
 * distance before buying the item chosen by callNo. Failure coroutines draw the tf overlay for
 * 0.55 seconds, then close the gate or restore the menu.
 */
using UnityEngine;
using System.Collections;

public class IAP_Penguin : MonoBehaviour {

    public Camera BGCam;
    public GameObject iapScreen;
    private Rect windowRect;
    GameObject warn;
    public Texture tf;
    public bool failed;
    GameObject colliderPlane;
    GameObject PG;
    /// <summary>
    /// Indexed by the parsed child names of the PG object, so its four children must be named "0"
    /// to "3".
    /// </summary>
    GameObject[] PGs = new GameObject[4];
    bool  PGflag, PGcleared;
    Vector3 startPosition, finishPosition;
    bool isFinished;
    int ch;
    /// <summary>
    /// Chooses what a passed swipe buys: 1 the penguin, 2 the robot, any other value nothing.
    /// </summary>
    public int callNo;
    GameObject save;

    // Use this for initialization
    void Start()
    {
        failed = false;
        colliderPlane = GameObject.Find("colliderPlane");
        PG = GameObject.FindGameObjectWithTag("PG");
        for (int i = 0; i < 4; i++) {
            // A child name that is not an integer from 0 to 3 makes Parse or the array store throw
            // here.
            PGs[int.Parse(PG.transform.GetChild(i).name)] = PG.transform.GetChild(i).gameObject;
        }
        save = GameObject.FindGameObjectWithTag("save");
    }
    void Update()
    {
        // Only values 3 and 4 start a purchase; the 1 and 2 written by OnMouseDown do not trigger
        // buyIAP.
        if (PlayerPrefs.GetInt("BuyWhat") > 2)
        {
            buyIAP();
        }
        if (PGflag) {
            // Positions are recorded only while exactly two touches are active, and they are read
            // from Input.mousePosition, not from the touch itself.
            if (Input.touchCount == 2) {
                foreach (Touch touch in Input.touches) {
                    if (touch.phase == TouchPhase.Ended) {
                        finishPosition = Input.mousePosition;
                        isFinished = true;
                    }
                    else if (touch.phase == TouchPhase.Began) {
                        startPosition = Input.mousePosition;
                    }
                }
            }
            // The flag is cleared before checking, so one ended touch gives one verification.
            if (isFinished)
            {
                isFinished = false;
                verifyPG();
            }
        }
    }

    /// <summary>
    /// Hides the current prompt and stops watching touches; ch keeps its last value.
    /// </summary>
    public void reset() {
        PGs[ch].SetActive(false);
        PGflag = false;
    }

    public void genPG() {
        PGflag = true;
        PGcleared = false;
        // The integer Random.Range excludes its upper bound, so ch is 0 to 3 and matches a PGs
        // slot.
        ch = Random.Range(0, 4);
        PGs[ch].SetActive(true);
    }

    void verifyPG() {
        switch(ch) {
            case 0:
                // Case 0 needs a downward swipe longer than 40% of the screen width; on a
                // 1080-wide screen start y 900 and finish y 400 differ by 500, more than 432, so
                // it passes.
                if (finishPosition.y < startPosition.y && Mathf.Abs(startPosition.y - finishPosition.y) > (0.4f * Screen.width)) {
                    PGcleared = true;
                }
                break;
            case 1:
                // Case 1 needs a leftward swipe and case 2 a rightward swipe, each longer than 40%
                // of the screen height.
                if (finishPosition.x < startPosition.x && Mathf.Abs(startPosition.x - finishPosition.x) > (0.4f * Screen.height))
                {
                    PGcleared = true;
                }
                break;
            case 2:
                if (finishPosition.x > startPosition.x && Mathf.Abs(startPosition.x - finishPosition.x) > (0.4f * Screen.height))
                {
                    PGcleared = true;
                }
                break;
            case 3:
                if (finishPosition.y > startPosition.y && Mathf.Abs(startPosition.y - finishPosition.y) > (0.4f * Screen.width))
                {
                    PGcleared = true;
                }
                break;
        }
        // A failed check leaves the prompt shown and PGflag set, so the player can swipe again.
        if (PGcleared)
        {
            PGflag = false;
            PGs[ch].SetActive(false);
            if (callNo == 1)
            {
                Unibiller.initiatePurchase(FingerPrintIntegrate.PENGUIN_ID);
            }
            else if (callNo == 2)
            {
                Unibiller.initiatePurchase(FingerPrintIntegrate.ROBOT_ID);
            }
        }
    }

    public void buyIAP()
    {
        if (PlayerPrefs.GetInt("BuyWhat") == 3)
        {
            Unibiller.initiatePurchase (FingerPrintIntegrate.PENGUIN_ID);
            Debug.Log("BUYING A PENGUIN...........");
            // Resetting to 0 stops Update from starting the same purchase again next frame.
            PlayerPrefs.SetInt("BuyWhat", 0);
        }
        else if (PlayerPrefs.GetInt("BuyWhat") == 4)
        {
            Unibiller.initiatePurchase(FingerPrintIntegrate.ROBOT_ID);
            Debug.Log("BUYING A ROBOT...........");
            PlayerPrefs.SetInt("BuyWhat", 0);
        }
    }


	void OnMouseDown()
	{
        Debug.Log("mouse down");
        // The collider stays disabled until the item is owned, a purchase ends, or the window is
        // closed.
        GetComponent<BoxCollider2D>().enabled = false;
        GameObject decider = GameObject.FindGameObjectWithTag("decider");
        // The first letter of the IAPClone object's name picks the item: "P" for penguin and "R"
        // for robot.
        if (GameObject.FindGameObjectWithTag("IAPClone").name.Substring(0, 1) == "P") {
            // If the item is already owned, the clone is removed and the window closed; without a
            // decider the Save_Worm planes are re-enabled.
            if (PlayerPrefsX.GetBool("penguinPurchased"))
            {
                Destroy(GameObject.FindGameObjectWithTag("IAPClone"));
                GetComponent<BoxCollider2D>().enabled = true;
                transform.parent.parent.gameObject.SetActive(false);
                colliderPlane.SetActive(false);
                if (decider == null)
                {
                    save.GetComponent<Save_Worm>().EnablePlanes(true);
                }
            }
            else if (Unibiller.IsUnibillerReady ())
            {
                // Records which item was requested and raises the parentGate flag.
                PlayerPrefs.SetInt("BuyWhat", 1);
                PlayerPrefsX.SetBool("parentGate",true);
            }
            else {
                // Setting failed shows the tf overlay until the coroutine clears it.
                failed = true;
                Debug.Log("isj iap_penguin  failed=" + failed);
                if (decider == null) { 
                    StartCoroutine(warningWait2());
                }
                else { 
                    StartCoroutine(warningWait());
                }
            }
        }
        else if (GameObject.FindGameObjectWithTag("IAPClone").name.Substring(0, 1) == "R") {
            if (PlayerPrefsX.GetBool("roboPurchased"))
            {
                Destroy(GameObject.FindGameObjectWithTag("IAPClone"));
                GetComponent<BoxCollider2D>().enabled = true;
                transform.parent.parent.gameObject.SetActive(false);
                colliderPlane.SetActive(false);
                if (decider == null)
                {
                    save.GetComponent<Save_Worm>().EnablePlanes(true);
                }
            }
            else if (Unibiller.IsUnibillerReady ())
            {
                PlayerPrefs.SetInt("BuyWhat", 2);
                PlayerPrefsX.SetBool("parentGate",true);
            }
            else {
                failed = true;
                Debug.Log("isj iap_penguin  failed=" + failed);
                if (decider == null)
                {
                    StartCoroutine(warningWait2());
                }
                else
                {
                    StartCoroutine(warningWait());
                }

            }
        }
	}

    /// <summary>
    /// After 0.55 seconds it closes the gate on Save_Worm and removes the overlay.
    /// </summary>
    IEnumerator warningWait2() {
        yield return new WaitForSeconds(0.55f);
        save.GetComponent<Save_Worm>().closePG();
        failed = false;
    }

    IEnumerator warningWait() {
        Debug.Log("isj  inside warn wait=" + failed);
        // The clone and Menu state are reset at once, while the background, iapQ collider and IAP
        // screen change only after the 0.55 second wait.
        Destroy(GameObject.FindGameObjectWithTag("IAPClone"));
        Camera.main.GetComponent<Menu>().completed = true;
        Camera.main.GetComponent<Menu>().callNo = 0;
        GameObject BG = GameObject.FindGameObjectWithTag("BG");
        yield return new WaitForSeconds(0.55f);
        BG.GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<Menu>().sppr1;
        Camera.main.GetComponent<Menu>().isIapPurchase = false;
        GameObject.FindGameObjectWithTag("iapQ").GetComponent<BoxCollider2D>().enabled = true;
        iapScreen = GameObject.FindGameObjectWithTag("IAP");
        iapScreen.transform.parent.gameObject.SetActive(false);
        Debug.Log("isj  inside warn wait=" + Camera.main.GetComponent<Menu>().completed);
        failed = false;
    }

    void OnGUI()
	{

        if(failed)
		{
		   GUI.DrawTexture( new Rect(Screen.width * 0.25f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.5f), tf, ScaleMode.StretchToFill, true );
		}

    }

    /// <summary>
    /// Window body for GUI.Window: a "Connection Error" label and an OK button that clears failed,
    /// sized from windowRect.
    /// </summary>
    void DoMyWindow(int windowID)
    {
        GUI.Label(
            new Rect(windowRect.width * 0.05f, windowRect.height * 0.15f, windowRect.width * 0.9f, windowRect.width * 0.55f),
            "Connection Error");

        if (GUI.Button(new Rect((windowRect.width * 0.35f), (windowRect.height * 0.6f), (windowRect.width * 0.3f), (windowRect.width * 0.2f)), "OK"))
        {
            failed = false;
        }
    }

	void OnMouseUp()
	{
		
	}
}
