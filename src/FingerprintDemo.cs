using UnityEngine;
using System.Collections;
using EvviRenSDK;

/// <summary>
/// Sample screen: initializes the SDK, subscribes to the parent gate and login events, then
/// requests login, and draws a column of buttons that call the client.
/// </summary>
public class FingerprintDemo : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        Debug.Log ("FingerprintDemo: Start() begins");

        Fingerprint.Initialize ();

        // Handlers are attached before login() so an early onLoginComplete is not missed.
        Fingerprint.onParentGate += onParentGate;
        Fingerprint.onLoginComplete += onLoginComplete;
		
        Fingerprint.login ();

        Debug.Log ("FingerprintDemo: Start() completed");
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (Input.GetKeyDown (KeyCode.Escape)) {
            // The flag is always false here, so Escape always quits the application.
            bool bIgnoreEscapeKeyForConsoleLogging = false;

            // can do something else here instead of go to next level
            if (!bIgnoreEscapeKeyForConsoleLogging) {
                Application.Quit ();
            }
        }
	}

	void OnGUI ()
	{
		GUIStyle styleButton = new GUIStyle ();
		styleButton.fontSize = 50;
		
		// Each button sits 20 pixels below the previous one: 40, 120, 200 and so on for 60-pixel
		// buttons.
		int yPos = 40;
		int buttonWidth = 300;
		int buttonHeight = 60;
			
		if (GUI.Button (new Rect (100, yPos, buttonWidth, buttonHeight), "Open hub")) {
            Fingerprint.openHub(string.Empty, null);
		}

		yPos += (buttonHeight + 20);
		
		if (GUI.Button (new Rect (100, yPos, buttonWidth, buttonHeight), "Show hub button")) {
            Fingerprint.showHubButton(true);
        }
			
		yPos += (buttonHeight + 20);
		
		if (GUI.Button (new Rect (100, yPos, buttonWidth, buttonHeight), "Hide hub button")) {
            Fingerprint.showHubButton(false);
        }

		yPos += (buttonHeight + 20);
		
		if (GUI.Button (new Rect (100, yPos, buttonWidth, buttonHeight), "Avatar Description")) {
            // The avatar is read on demand and can be null when the native side returns nothing
            // parseable.
            System.Collections.Hashtable avatar = Fingerprint.avatarDescription();
            if (avatar != null) {
                string avatarDescription = MiniJSON.jsonEncode(avatar);
                Debug.Log ("FingerprintDemo: AVATAR returned: " + avatarDescription);
				
                Debug.Log("FingerprintDemo: Avatar: name= "+ avatar["name"] + ", bGuest=" + avatar["bGuest"] );

                //NOTE, the avatar.bPremium may done only through the native, there's no trigger back to the game if the avatar.bPremium has changed.
                //  The game should call this to check for the latest value of avatar.bPremium from the native
                //  This could be called when the game next time starts, or when its view comes back from the pause
                bool premium = (bool) avatar["bPremium"];
                Debug.Log("FingerprintDemo: bPremium is set to: " + premium );
            }
            else {
                Debug.Log ("FingerprintDemo: avatarDescription is null");
            }
        }
			
		yPos += (buttonHeight + 20);
		
		if (GUI.Button (new Rect (100, yPos, buttonWidth, buttonHeight), "Parent Gate")) {
            // The parent gate payload carries the product and price as strings; the same details
            // come back in onParentGate.
            string jsonData = "{\"productID\":\"com.evviren.unlock\", \"price\":\"0.99\"}";
            System.Collections.Hashtable hashData = MiniJsonExtensions.hashtableFromJson(jsonData);
            Fingerprint.parentGate(hashData);
        }
			
		yPos += (buttonHeight + 20);
		
		if (GUI.Button (new Rect (100, yPos, buttonWidth, buttonHeight), "Report Progress")) {
            // A null data table is passed to the native side as a null JSON string.
            Fingerprint.reportProgress ("PR_TEST", null);
        }
        
        yPos += (buttonHeight + 20);
		
		if (GUI.Button (new Rect (100, yPos, buttonWidth, buttonHeight), "Redeem GUID")) {
            Fingerprint.redeemGUID ("759e29ba-68c9-405c-a6c8-e9fb76736601");
        }
			
		yPos += (buttonHeight + 20);
		
		if (GUI.Button (new Rect (100, yPos, buttonWidth, buttonHeight), "Add Owned Item")) {
            Fingerprint.addOwnedItem ("My Item", true, "My Receipt");
        }
		
	}

    void onLoginComplete ()
    {
        //called when the EvviRen UI elements are ready to be used
        Debug.Log ("FingerprintDemo: onLoginComplete()");
    }

    /// <summary>
    /// Handler for the parent gate result; details may be null when no purchase was clicked.
    /// </summary>
    void onParentGate (bool bParent, System.Collections.Hashtable details)
    {
        Debug.Log ("FingerprintDemo: Parent Gate Returned: bParent=" + bParent + ", details: " + MiniJSON.jsonEncode(details));

        //if the child exits the parent gate and bParent is true (meaning they are a parent)
        // then they have seen the screen and entered the parent gate requirement (i.e. turned the dial)
        // but they can also have clicked purchase and have the details object pupulated
        //
        // details should be populated if it is a click of a purchase button
        // details = {productID: "productID", price: " price"}
        //
        // if bParent is false then the parent screen was exited without success
    }
}
