/*
 * Gives games one object for the SDK: its methods hand each request straight to an IEvviRenAPI,
 * and, as the IEvviRenDelegate, it receives the platform bridge's callbacks and raises them as C#
 * events. The constructor passes itself to initWithDelegate, so from then on the bridge calls the
 * *Event methods, which log and forward their arguments to whatever handlers are subscribed.
 * Callers get an instance through getInstance or with their own IEvviRenAPI, subscribe to the
 * events they need, then call methods such as login.
 */
using System;
using System.Collections;
using UnityEngine;
using EvviRenSDK.Internal;


namespace EvviRenSDK
{
	/// <summary>
	/// Client facade: forwards calls to an IEvviRenAPI and turns the delegate callbacks
	/// from the native bridge into C# events.
	/// </summary>
	public class EvviRen: IEvviRenDelegate
	{
        public event Action<bool> onLoading;
        public event Action onLoginComplete;
        public event Action onUIOpen;
        public event Action<string> onUIComplete;

        public event Action<string> onRedeemGUID;
        public event Action<bool> onAddOwnedItem;
		
        /// <summary>
        /// The Hashtable carries optional purchase details; it is null when the parent gate reply
        /// has none.
        /// </summary>
        public event Action<bool, Hashtable> onParentGate;
		
		public event Action<int, bool, string> onUploadComplete;
        public event Action<Hashtable> onSendMessageResponse;

        public event Action<Hashtable> onGameUpdate;
        
		/// <summary>
		/// Set once in the constructor; every public request method forwards to it.
		/// </summary>
		private IEvviRenAPI fingerprintImpl;
		
		/// <summary>
		/// Callbacks that arrive before a handler is subscribed find the event null and are
		/// dropped.
		/// </summary>
		public EvviRen(IEvviRenAPI fpapi)
		{
			fingerprintImpl = fpapi;
			
			// init the native component
			fingerprintImpl.initWithDelegate(this);
		}
		
		/// <summary>
		/// Each call builds a new EvviRenAPI, and its initWithDelegate creates another GameObject
		/// with a bridge component.
		/// </summary>
		public static EvviRen getInstance()
		{
			IEvviRenAPI fpapi = apiInstanceHelper();
			return new EvviRen(fpapi);
		}
		
		private static IEvviRenAPI apiInstanceHelper()
		{
			Debug.Log("##$$ EvviRen apiInstanceHelper() 1");
			return new EvviRenAPI();
		}

        public void showHubButton (bool bShow)
        {
            Debug.Log ("##$$ EvviRen showHubButton");
            fingerprintImpl.showHubButton (bShow);
        }
        
        /// <summary>
        /// On Android the bridge's initialise already calls the Java login once, so this makes
        /// another call.
        /// </summary>
        public void login() {
            fingerprintImpl.login ();
        }

        /// <summary>
        /// The API turns data into a JSON string, and a null table is sent as null.
        /// </summary>
        public void openHub (string mode, Hashtable data)
        {
            fingerprintImpl.openHub (mode, data);
        }

        public void redeemGUID (string guid)
        {
            fingerprintImpl.redeemGUID (guid);
        }

        public void addOwnedItem (string itemId, bool bVirtual, string receipt)
        {
            fingerprintImpl.addOwnedItem (itemId, bVirtual, receipt);
        }
        
        public void addTrophy (string trophyId)
        {
            fingerprintImpl.addTrophy (trophyId);
        }
        
        public void reportScore (long score)
        {
            fingerprintImpl.reportScore(score);
        }
        
        public void challenge ()
        {
            fingerprintImpl.challenge ();
        }

        /// <summary>
        /// The list is parsed from a JSON string the native side returns.
        /// </summary>
        public ArrayList getOwnedItems() {
            return fingerprintImpl.getOwnedItems ();
        }
        
        public ArrayList getTrophies() {
            return fingerprintImpl.getTrophies ();
        }
        
        /// <summary>
        /// Read from the native side on each call, so it reflects values changed there since the
        /// last read.
        /// </summary>
        public Hashtable avatarDescription() {
            return fingerprintImpl.avatarDescription ();
        }
        
        public void reportProgress (string templateID, System.Collections.Hashtable data)
        {
            fingerprintImpl.reportProgress (templateID, data);
        }
        
        public void sendMessage (string templateID, System.Collections.Hashtable data, bool bInteractive)
        {
            fingerprintImpl.sendMessage (templateID, data, bInteractive);
        }
        
        public void metric (string metricID, System.Collections.Hashtable data)
        {
            fingerprintImpl.metric (metricID, data);
        }

        public void metricScreen (string screenID)
        {
            fingerprintImpl.metricScreen (screenID);
        }

        public void parentGate (System.Collections.Hashtable data)
        {
            /*
             *data should be 
                {
                    productID: "productIdentifier",
                    price: "price in string",
                    etc:....
                }
             */
            fingerprintImpl.parentGate (data);
        }
        
        public void sendMove (System.Collections.Hashtable move)
        {
            fingerprintImpl.sendMove (move);
        }
        
        /// <summary>
        /// Each *Event method checks for null first because raising an event with no subscribers
        /// would throw NullReferenceException.
        /// </summary>
        public void onLoadingEvent (bool bLoading)
        {
            Debug.Log ("##!! delegate onLoadingEvent called");
            if (onLoading != null) {
                onLoading (bLoading);
            }
        }

        public void onLoginCompleteEvent ()
        {
            Debug.Log ("##!! delegate onLoginCompleteEvent called");
            if (onLoginComplete != null) {
                onLoginComplete ();
            }
        }

        public void onUIOpenEvent ()
        {
            Debug.Log ("##!! onUIOpenEvent called");
            if (onUIOpen != null) {
                onUIOpen ();
            }
        }

        public void onUICompleteEvent (string mode)
        {
            Debug.Log ("##!! onUICompleteEvent called, mode: " + mode);
            if (onUIComplete != null) {
                onUIComplete (mode);
            }
        }

        public void onRedeemGUIDEvent (string guid)
        {
            if (onRedeemGUID != null) {
                onRedeemGUID(guid);
            }
        }

        public void onAddOwnedItemEvent (bool bSuccess)
        {
            Debug.Log ("##!! onAddOwnedItemEvent called, success: ");
            if (onAddOwnedItem != null) {
                onAddOwnedItem (bSuccess);
            }
        }

        public void onParentGateEvent (bool isParent, System.Collections.Hashtable details)
        {
            // A null details table is logged as "no data" and still passed to handlers as null;
            // the Android and iOS bridges pass null when the JSON has no "details" key.
            Debug.Log ("##!! onParentGateEvent called, details: " + (details!=null?MiniJSON.jsonEncode(details):"no data"));
            /*details {
             * productID: "productIdentifier",
             * price: "price in string",
             * etc:....
            }*/
            if (onParentGate != null) {
                onParentGate(isParent, details);
            }
        }
        
		public void onUploadCompleteEvent(int uploadId, bool bSuccess, string url) {
			Debug.Log("##!! onUploadCompleteEvent, url: " + url);

			if (onUploadComplete != null) {
                onUploadComplete(uploadId, bSuccess, url);
			}
		}

        public void onSendMessageResponseEvent (System.Collections.Hashtable data)
        {
            Debug.Log ("##!! onSendMessageResponseEvent, data: " + MiniJSON.jsonEncode(data));

            if (onSendMessageResponse != null) {
                onSendMessageResponse(data);
            }
        }

        /// <summary>
        /// game is the nested "game" table from the Android message or the whole parsed JSON on
        /// iOS.
        /// </summary>
        public void onGameUpdateEvent (System.Collections.Hashtable game)
        {
            Debug.Log ("##!! onGameUpdateEvent, game: " + MiniJSON.jsonEncode(game));

            if (onGameUpdate != null) {
                onGameUpdate(game);
            }
        }
	}
}
