using UnityEngine;
using System.Collections;
using EvviRenSDK;


/// <summary>
/// Second sample screen: adds redeem, items, trophies and score buttons in a second column, and
/// listens for redeem results.
/// </summary>
public class FingerprintDemo2 : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        Debug.Log ("FingerprintDemo: Start() begins");

        Fingerprint.Initialize ();

        Fingerprint.onParentGate += onParentGate;
        Fingerprint.onLoginComplete += onLoginComplete;
        // Without this subscription redeem results are raised with no listener and dropped.
        Fingerprint.onRedeemGUID += onRedeemGUID;
		
        Fingerprint.login ();

        Debug.Log ("FingerprintDemo: Start() completed");
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (Input.GetKeyDown (KeyCode.Escape)) {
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
            string jsonData = "{\"productID\":\"com.evviren.unlock\", \"price\":\"0.99\"}";
            System.Collections.Hashtable hashData = MiniJsonExtensions.hashtableFromJson(jsonData);
            Fingerprint.parentGate(hashData);
        }
			
		yPos += (buttonHeight + 20);
		
		if (GUI.Button (new Rect (100, yPos, buttonWidth, buttonHeight), "Report Progress")) {
            Fingerprint.reportProgress ("PR_TEST", null);
        }

        // The second column starts at 420, which is the first column's 100 offset plus its 300
        // width plus a 20 gap.
        int pos2x = 0 + 0 + 120 + buttonWidth;
        // The second column restarts at the top of the screen.
        yPos = 40;

		if (GUI.Button (new Rect (pos2x, yPos, buttonWidth, buttonHeight), "Redeem GUID")) {
            Fingerprint.redeemGUID ("be0be6a9-dadf-4091-9983-a45af58b435f");
        }
			
		yPos += (buttonHeight + 20);
		
		if (GUI.Button (new Rect (pos2x, yPos, buttonWidth, buttonHeight), "Add Owned Item")) {
            Fingerprint.addOwnedItem ("My Item 2", true, "My Receipt");
        }

        yPos += (buttonHeight + 20);
		
        if (GUI.Button(new Rect(pos2x, yPos, buttonWidth, buttonHeight), "Get Items")) 
        {
            // The list is parsed from native JSON and only logged inside the API layer; here it is
            // discarded.
            System.Collections.ArrayList itemList = Fingerprint.getOwnedItems();
        }
        
        yPos += (buttonHeight + 20);
		
		if (GUI.Button (new Rect (pos2x, yPos, buttonWidth, buttonHeight), "Add Trophy")) {
            // Two trophies are added per click, so repeated clicks send duplicate trophy ids to
            // the native side.
            Fingerprint.addTrophy ("trophyid-01");
            Fingerprint.addTrophy ("trophyid-02");
        }
			
		yPos += (buttonHeight + 20);
		
		if (GUI.Button (new Rect (pos2x, yPos, buttonWidth, buttonHeight), "Get Trophies")) {
            System.Collections.ArrayList trophyList = Fingerprint.getTrophies();
        }
		
        yPos += (buttonHeight + 20);
		
		if (GUI.Button (new Rect (pos2x, yPos, buttonWidth, buttonHeight), "Report Score")) {
            // The score widens to long, matching the native reportScore signature.
            Fingerprint.reportScore (1000);
        }

	}



    void onLoginComplete ()
    {
        //called when the EvviRen UI elements are ready to be used
        Debug.Log ("FingerprintDemo: onLoginComplete()");
    }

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

    /// <summary>
    /// The receipt can be null or empty when nothing was redeemed, so both are checked before
    /// logging.
    /// </summary>
    void onRedeemGUID (string receipt)
    {
        if (receipt == null ||receipt.Equals (string.Empty)) {
            Debug.Log ("FingerprintDemo: onRedeemGUID() - NO RECEIPTS");
        } else {
            Debug.Log ("FingerprintDemo: onRedeemGUID(), got receipt: " + receipt);
        }
    }
}
