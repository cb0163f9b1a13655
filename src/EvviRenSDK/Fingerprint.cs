using System;
using System.Collections;

namespace EvviRenSDK
{
	/// <summary>
	/// Static front of the SDK for the game's screens: Initialize makes the one client, and the
	/// calls and events go to it.
	/// </summary>
	public static class Fingerprint
	{
		/// <summary>
		/// Null until Initialize. Every call and event subscription below goes through it, so each
		/// throws NullReferenceException before then.
		/// </summary>
		private static EvviRen instance;

		public static void Initialize ()
		{
			instance = EvviRen.getInstance ();
		}

		/// <summary>
		/// Subscriptions are kept by the instance, not here. Calling Initialize again leaves them
		/// on the old instance, unless getInstance returns the same one.
		/// </summary>
		public static event Action<bool, Hashtable> onParentGate {
			add { instance.onParentGate += value; }
			remove { instance.onParentGate -= value; }
		}

		public static event Action onLoginComplete {
			add { instance.onLoginComplete += value; }
			remove { instance.onLoginComplete -= value; }
		}

		public static event Action<string> onRedeemGUID {
			add { instance.onRedeemGUID += value; }
			remove { instance.onRedeemGUID -= value; }
		}

		public static void login () { instance.login (); }
		public static void openHub (string mode, Hashtable data) { instance.openHub (mode, data); }
		public static void showHubButton (bool bShow) { instance.showHubButton (bShow); }
		public static Hashtable avatarDescription () { return instance.avatarDescription (); }
		public static void parentGate (Hashtable data) { instance.parentGate (data); }
		public static void reportProgress (string templateID, Hashtable data) { instance.reportProgress (templateID, data); }
		public static void redeemGUID (string guid) { instance.redeemGUID (guid); }
		public static void addOwnedItem (string itemId, bool bVirtual, string receipt) { instance.addOwnedItem (itemId, bVirtual, receipt); }
		public static ArrayList getOwnedItems () { return instance.getOwnedItems (); }
		public static void addTrophy (string trophyId) { instance.addTrophy (trophyId); }
		public static ArrayList getTrophies () { return instance.getTrophies (); }
		public static void reportScore (long score) { instance.reportScore (score); }
	}
}
