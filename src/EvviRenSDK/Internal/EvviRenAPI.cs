using System.Collections;
using UnityEngine;
using System.Runtime.InteropServices;


namespace EvviRenSDK.Internal
{
	public class EvviRenAPI: IEvviRenAPI
	{
        private IEvviRenDelegate callback;
		
        #if (UNITY_IOS)
        [DllImport ("__Internal", EntryPoint = "_FPLogin")]
        private static extern void _FPLogin ();

        [DllImport ("__Internal", EntryPoint = "_FPShowHubButton")]
        private static extern void _FPShowHubButton (bool bShow);
        
        [DllImport ("__Internal", EntryPoint = "_FPAvatarDescription")]
        private static extern string _FPAvatarDescription ();
		
        [DllImport ("__Internal", EntryPoint = "_FPParentGate")]
        private static extern void _FPParentGate (string jsonData);

        [DllImport ("__Internal", EntryPoint = "_FPReportProgress")]
        private static extern void _FPReportProgress (string progressID, string jsonData);

        [DllImport ("__Internal", EntryPoint = "_FPSendMessage")]
        private static extern void _FPSendMessage (string templateID, string jsonData, bool interactive);
        
        [DllImport ("__Internal", EntryPoint = "_FPOpenHub")]
        private static extern void _FPOpenHub (string mode, string jsonData);

        [DllImport ("__Internal", EntryPoint = "_FPSendMetric")]
        private static extern void _FPSendMetric (string metricID, string jsonData);              

        [DllImport ("__Internal", EntryPoint = "_FPMetricScreen")]
        private static extern void _FPMetricScreen (string screenID);              

        [DllImport ("__Internal", EntryPoint = "_FPSendMove")]
        private static extern void _FPSendMove (string jsonData);

        [DllImport ("__Internal", EntryPoint = "_FPRedeemGUID")]
        private static extern void _FPRedeemGUID (string guid);

        [DllImport ("__Internal", EntryPoint = "_FPAddOwnedItem")]
        private static extern void _FPAddOwnedItem (string itemId, bool bVirtual, string receipt);

        [DllImport ("__Internal", EntryPoint = "_FPAddTrophy")]
        private static extern void _FPAddTrophy (string trophyId);
        
        [DllImport ("__Internal", EntryPoint = "_FPReportScore")]
        private static extern void _FPReportScore (long score);
        
        [DllImport ("__Internal", EntryPoint = "_FPChallenge")]
        private static extern void _FPChallenge ();
       
        [DllImport ("__Internal", EntryPoint = "_FPGetOwnedItems")]
        private static extern string _FPGetOwnedItems ();
        
         [DllImport ("__Internal", EntryPoint = "_FPGetTrophies")]
        private static extern string _FPGetTrophies ();
        
        #endif

        public EvviRenAPI ()
        {
        }

        public void initWithDelegate (IEvviRenDelegate callback)
        {
            Debug.Log ("##$$ EvviRenAPI initWithDelegate()");
            this.callback = callback;
			
            GameObject evviRenObject = new GameObject ();
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
                Debug.Log ("##$$ Initializing DelegateBridge EvviReniOS");
                EvviReniOS ios = evviRenObject.AddComponent<EvviReniOS> ();
                ios.initialise (callback);
            } else if (Application.platform == RuntimePlatform.Android) {
                Debug.Log ("##$$ Initializing DelegateBridge EvviRenAndroid");
                EvviRenAndroid android = evviRenObject.AddComponent<EvviRenAndroid> ();
                android.initialise (callback);
            }
        }

        
        public void login() {
			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
			ajc.Call ("login");
            #elif (UNITY_IOS)
			_FPLogin ();
			#endif
        }

        public void showHubButton (bool bShow)
        {
			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("showHubButton", bShow);
			#elif (UNITY_IOS)
			_FPShowHubButton (bShow);
			#endif
        }

        public void openHub (string mode, Hashtable data)
        {
            string dataString = null;
            if (data != null) {
                dataString = MiniJSON.jsonEncode (data);
            }
			
			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("openHub", mode, dataString);
            #elif (UNITY_IOS)
			_FPOpenHub (mode, dataString);
			#endif
        }

        
        public Hashtable avatarDescription ()
        {
            string avatarDescriptionString = string.Empty;

			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            avatarDescriptionString = ajc.Call<string> ("avatarDescription");
            #elif (UNITY_IOS)
			avatarDescriptionString = _FPAvatarDescription ();
			#endif


            return MiniJsonExtensions.hashtableFromJson (avatarDescriptionString);
        }
        
        
        public void redeemGUID (string guid)
        {
            Debug.Log ("##$$ redeemGUID(string guid): " + guid);
			
			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("redeemGUID", guid);
            #elif (UNITY_IOS)
			_FPRedeemGUID (guid);
			#endif
        }

        public void addOwnedItem (string itemId, bool bVirtual, string receipt)
        {
            Debug.Log ("##$$ addOwnedItem(string itemId): " + itemId);
			
			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("addOwnedItem", itemId, bVirtual, receipt);
            #elif (UNITY_IOS)
			_FPAddOwnedItem (itemId, bVirtual, receipt);
			#endif
        }
        
        
        public void addTrophy (string trophyId)
        {
            Debug.Log ("##$$ addTrophy(trophyId): " + trophyId);
			
			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("addTrophy", trophyId);
            #elif (UNITY_IOS)
			_FPAddTrophy (trophyId);
			#endif
        }
        
        
        public void reportScore (long score)
        {
            Debug.Log ("##$$ reportScore: " + score);
			
			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("reportScore", score);
            #elif (UNITY_IOS)
			_FPReportScore (score);
			#endif
        }
        
        
        public void challenge ()
        {
            Debug.Log ("##$$ challenge: ");
			
			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("challenge");
            #elif (UNITY_IOS)
			_FPChallenge ();
			#endif
        }

        public ArrayList getOwnedItems ()
        {
            string resultData = string.Empty;
			
			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            resultData = ajc.Call<string> ("getOwnedItems");
            #elif (UNITY_IOS)
			resultData = _FPGetOwnedItems ();
			#endif
			
            Debug.Log ("##$$ getOwnedItems: " + resultData);
            return MiniJsonExtensions.arrayListFromJson (resultData);
        }
        
        
        public ArrayList getTrophies ()
        {
            string resultData = string.Empty;
			
			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            resultData = ajc.Call<string> ("getTrophies");
            #elif (UNITY_IOS)
			resultData = _FPGetTrophies ();
			#endif
			
            Debug.Log ("##$$ getTrophies: " + resultData);
            return MiniJsonExtensions.arrayListFromJson (resultData);
        }
		
        public void reportProgress (string templateID, Hashtable data)
        {
            Debug.Log ("##$$ reportProgress with templateID: " + templateID);
            string dataString = null;
            if (data != null) {
                dataString = MiniJSON.jsonEncode (data);
            }

			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("reportProgress", templateID, dataString);
            #elif (UNITY_IOS)
			_FPReportProgress (templateID, dataString);
			#endif
        }
        
        public void sendMessage (string templateID, Hashtable data,  bool bInteractive)
        {
            Debug.Log ("##$$ sendMessage with templateID: " + templateID);
            string dataString = null;
            if (data != null) {
                dataString = MiniJSON.jsonEncode (data);
            }

			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("sendMessage", templateID, dataString, bInteractive);
            #elif (UNITY_IOS)
			_FPSendMessage (templateID, dataString, bInteractive);
			#endif
        }

        public void metric (string metricID, Hashtable data)
        {
            Debug.Log ("##$$ metric with metricID: " + metricID);
            string dataString = null;
            if (data != null) {
                dataString = MiniJSON.jsonEncode (data);
            }

			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("metric", metricID, dataString);
            #elif (UNITY_IOS)
			_FPSendMetric (metricID, dataString);
			#endif
        }

        public void metricScreen (string screenID)
        {
			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("metricScreen", screenID);
            #elif (UNITY_IOS)
			_FPMetricScreen (screenID);
			#endif
        }
        
        public void parentGate (Hashtable details)
        {
            string dataString = null;
            if (details != null) {
                dataString = MiniJSON.jsonEncode (details);
            }

			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("parentGate", dataString);
            #elif (UNITY_IOS)
			_FPParentGate (dataString);
			#endif
        }
		
        public void sendMove (Hashtable move)
        {
            string dataString = null;
            if (move != null) {
                dataString = MiniJSON.jsonEncode (move);
            }

			#if (UNITY_ANDROID)
			AndroidJavaObject ajc = getAndroidInstance ();
            ajc.Call ("sendMove", dataString);
            #elif (UNITY_IOS)
			_FPSendMove (dataString);
			#endif
        }

        private static AndroidJavaObject getAndroidInstance ()
        {
            AndroidJavaClass jc = new AndroidJavaClass ("com.evviren.FingerprintUnity");
            return jc.CallStatic<AndroidJavaObject> ("GetAPI");
        }
	}
}
