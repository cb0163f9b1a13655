/*
 * Receives iOS native callbacks as Unity messages, one public method per callback, each taking the
 * single string parameter, converting it with bool.Parse or JSON parsing, and passing the result
 * to the IEvviRenDelegate set by initialise. Unlike the Android bridge, initialise only stores the
 * delegate and starts no native calls.
 */
using System.Collections;
using UnityEngine;
using EvviRenSDK.Internal;

[AddComponentMenu("")]
public class  EvviReniOS : MonoBehaviour
{
    private IEvviRenDelegate callback;
	
	public void Awake ()
	{
		Debug.Log ("##$$ EvviReniOS Awake()");
		// The object is renamed to the class name so messages addressed to that name reach it.
		gameObject.name = this.GetType ().ToString ();
		DontDestroyOnLoad (this);
	}

	public void initialise(IEvviRenDelegate callback) 
    {
        this.callback = callback;
	}
	
	// iOS Callbacks
    public void onLoading (string param)
    {
        // Parsing comes before the null check, so a string other than "true" or "false" (in any
        // case) throws even with no delegate set.
        bool isLoading = bool.Parse (param);
        if (callback == null) {
            Debug.Log ("##$$ EvviReniOS onLoading(), callback object is null");
            return;
        }
        callback.onLoadingEvent (isLoading);
    }

    public void onLoginComplete ()
    {
		if (callback != null) {
			callback.onLoginCompleteEvent();
		}
    }
    
    public void onUIOpen (string param)
    {
		if (callback != null) {
			callback.onUIOpenEvent();
		}
    }

    public void onRedeemGUID (string param)
    {
        Debug.Log ("##$$ EvviReniOS onRedeemGUID(), param: " + param);
		if (callback != null) {
            callback.onRedeemGUIDEvent (param);
		}
    }

    public void onAddOwnedItem (string success)
    {
        Debug.Log ("##$$ EvviReniOS onAddOwnedItem(), success: " + success);
        bool itemAdded =  bool.Parse (success);
		if (callback != null) {
            callback.onAddOwnedItemEvent (itemAdded);
		}
    }

    public void onUIComplete (string param)
    {
		if (callback != null) {
			callback.onUICompleteEvent(param);
		}
    }

    public void onParentGate (string param)
    {
        // Example: {"bIsParent":true} gives isParent true and details null, since the optional
        // "details" key is absent.
        Hashtable paramTable = MiniJsonExtensions.hashtableFromJson(param);
        bool isParent = bool.Parse(paramTable["bIsParent"].ToString());
        Hashtable details = null;
        if (paramTable.ContainsKey("details")) { 
            details = (Hashtable) paramTable["details"];
        }
		if (callback != null) {
            callback.onParentGateEvent(isParent, details);
		}
    }

    public void onGameUpdate (string param)
    {
        Hashtable data = MiniJsonExtensions.hashtableFromJson(param);
		if (callback != null) {
            callback.onGameUpdateEvent(data);
		}
    }
}
