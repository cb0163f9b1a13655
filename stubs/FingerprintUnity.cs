// Stand-in for the kids' platform SDK's Java side (com.evviren.FingerprintUnity), reached through
// AndroidJavaClass: a plain sign-in service that answers through UnitySendMessage(delegate object,
// "fingerprintCallback", json). Login completes; the hub opens and completes; the avatar is a
// guest; owned items and trophies are what was added this run; a redeem finds no receipt; the
// parent gate is never passed.
using System.Collections;
using com.unity3d.player;
using UnityEngine;

namespace com.evviren
{
	public class FingerprintUnity
	{
		static FingerprintUnity api;
		readonly ArrayList items = new ArrayList();
		readonly ArrayList trophies = new ArrayList();
		string delegateObject;

		static FingerprintUnity()
		{
			Player.onReset += () => api = null;
		}

		public static FingerprintUnity GetAPI()
		{
			return api ?? (api = new FingerprintUnity());
		}

		void Answer(string method, string key = null, object value = null)
		{
			var message = new Hashtable { { "method", method } };
			if (key != null) message[key] = value;
			UnityPlayer.UnitySendMessage(delegateObject, "fingerprintCallback", MiniJSON.jsonEncode(message));
		}

		static void Note(string what)
		{
			Debug.Log("FingerprintUnity: " + what);
		}

		public void setDelegate(string gameObject) { delegateObject = gameObject; }
		public void login() { Answer("onLoginComplete"); }
		public void showHubButton(bool bShow) { Note(bShow ? "hub button shown" : "hub button hidden"); }

		public void openHub(string mode, string data)
		{
			Answer("onUIOpen");
			Answer("onUIComplete", "mode", mode);
		}

		public string avatarDescription()
		{
			return MiniJSON.jsonEncode(new Hashtable { { "name", "Guest" }, { "bGuest", true }, { "bPremium", false } });
		}

		public void redeemGUID(string guid) { Answer("onRedeemGUID", "receipt", ""); }

		public void addOwnedItem(string itemId, bool bVirtual, string receipt)
		{
			items.Add(itemId);
			Answer("onAddOwnedItem", "bSuccess", true);
		}

		public void addTrophy(string trophyId) { trophies.Add(trophyId); }
		public string getOwnedItems() { return MiniJSON.jsonEncode(items); }
		public string getTrophies() { return MiniJSON.jsonEncode(trophies); }
		public void reportScore(long score) { Note("score " + score + " reported"); }
		public void challenge() { Note("challenge sent"); }
		public void reportProgress(string templateID, string data) { Note("progress " + templateID + " reported"); }
		public void sendMessage(string templateID, string data, bool interactive) { Note("message " + templateID + " sent"); }
		public void metric(string metricID, string data) { Note("metric " + metricID + " sent"); }
		public void metricScreen(string screenID) { Note("screen " + screenID + " sent"); }
		public void sendMove(string data) { Note("move sent"); }
		public void parentGate(string data) { Answer("onParentGate", "bIsParent", false); }
	}
}
