/*
 * Bridges callbacks from the Java side on Android to an IEvviRenDelegate. initialise registers the
 * object's name with the Java API through setDelegate, calls login, then stores the delegate.
 * fingerprintCallback later takes a JSON string, reads its "method" field and calls the matching
 * delegate method with fields pulled from the same table. Each Java call fetches the API object
 * anew through the static GetAPI.
 */
using System.Collections;
using UnityEngine;
using EvviRenSDK.Internal;

[AddComponentMenu("")]
public class  EvviRenAndroid : MonoBehaviour
{
    /// <summary>
    /// Null until initialise assigns it; fingerprintCallback logs and drops any message that
    /// arrives while it is null.
    /// </summary>
    private IEvviRenDelegate callback;
	
	public void Awake ()
	{
		Debug.Log ("##$$ EvviRenAndroid Awake()");
		// The object is renamed to the class name so native messages addressed to
		// "EvviRenAndroid" reach it.
		gameObject.name = this.GetType ().ToString ();
		// Keeps the bridge alive across scene loads so callbacks still find it.
		DontDestroyOnLoad (this);
	}

	public void initialise(IEvviRenDelegate callback) 
    {
		// This string is the name Awake gives the object.
		setDelegate("EvviRenAndroid");
        login();
        Debug.Log("EvviRenAndroid.initialise() called");
        this.callback = callback;
	}
	
	private static AndroidJavaObject getInstance() {
		AndroidJavaClass jc = new AndroidJavaClass("com.evviren.FingerprintUnity");
        if (jc == null) {
            Debug.Log("EvviRenAndroid: Java Class com.evviren.FingerprintUnity not found");
        }

		return jc.CallStatic<AndroidJavaObject>("GetAPI");
	}

	private static void setDelegate(string gameObject) {
		AndroidJavaObject ajc = getInstance();
		ajc.Call("setDelegate", gameObject);
	}

	private static void login() {
		AndroidJavaObject ajc = getInstance();
		ajc.Call("login");
	}
    
    public void fingerprintCallback(string param) 
    {
		if (callback == null) {
			Debug.LogWarning ("##$$ EvviRenAndroid fingerprintCallback(), callback object is null");
			return;
		}

        Debug.Log ("##$$ EvviRenAndroid fingerprintCallback() with param:  "+param);

        // Example: {"method":"onLoading","bLoading":true} calls onLoadingEvent(true); a method
        // name not listed below matches no branch and nothing is called.
        Hashtable paramTable = MiniJsonExtensions.hashtableFromJson(param);
        string method = paramTable["method"].ToString();
        if (method == "onLoginComplete") {
            callback.onLoginCompleteEvent();
        } 
		else if (method == "onLoading") {
			// A direct cast needs a JSON boolean here, whereas the bool.Parse branches below also
			// accept the string "true".
			bool bLoading = (bool) paramTable["bLoading"];
			callback.onLoadingEvent (bLoading);
		} 
		else if (method == "onUIOpen") {
			callback.onUIOpenEvent ();
		}
        else if (method == "onRedeemGUID") {
            string receipt = paramTable ["receipt"].ToString ();
            callback.onRedeemGUIDEvent (receipt);
		}
        else if (method == "onAddOwnedItem") {
            bool itemAdded = bool.Parse (paramTable ["bSuccess"].ToString ());
            callback.onAddOwnedItemEvent (itemAdded);
		}
		else if (method == "onUIComplete") {
            string mode = paramTable["mode"].ToString();
            callback.onUICompleteEvent (mode);
        }
        else if (method == "onGameUpdate") {
			Hashtable gameData = (Hashtable) paramTable["game"];
            callback.onGameUpdateEvent (gameData);
        }
        else if (method == "onParentGate") {
            bool isParent = bool.Parse(paramTable["bIsParent"].ToString());
            Hashtable details = null;
            if (paramTable.ContainsKey("details")) {
                details = (Hashtable)paramTable["details"];
            }
            callback.onParentGateEvent(isParent, details);
        }
    }
}
