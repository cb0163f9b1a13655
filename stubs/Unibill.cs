// Stand-in for the Unibill billing plug-in: Initialise reads the inventory
// (Resources/unibillInventory.json.txt) and reports ready; every purchase is answered unpaid
// (onPurchaseFailed). Only a test's own call to CompletePurchasesForTest makes purchases complete.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum UnibillState
{
	SUCCESS,
	CRITICAL_ERROR
}

public class PurchasableItem
{
	public string Id { get; private set; }
	public string name { get; private set; }
	public string localizedPriceString { get; private set; }

	internal PurchasableItem(string id, string name, string price)
	{
		Id = id;
		this.name = name;
		localizedPriceString = price;
	}
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem { get; private set; }
	public string Receipt { get; private set; }

	internal PurchaseEvent(PurchasableItem item, string receipt)
	{
		PurchasedItem = item;
		Receipt = receipt;
	}
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<bool> onTransactionsRestored;
	public static event Action<PurchasableItem> onPurchaseCancelled;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

	static PurchasableItem[] items = new PurchasableItem[0];
	static readonly Dictionary<string, int> counts = new Dictionary<string, int>();
	static bool ready;
	static bool paying;

	// The store goes with the scene.
	static Unibiller()
	{
		Player.onReset += () => {
			onBillerReady = null; onTransactionsRestored = null; onPurchaseCancelled = null;
			onPurchaseFailed = null; onPurchaseCompleteEvent = null;
			items = new PurchasableItem[0];
			counts.Clear();
			ready = paying = false;
		};
	}

	// For tests only: from now on purchases complete, as if paid.
	public static void CompletePurchasesForTest()
	{
		paying = true;
	}

	public static void Initialise()
	{
		var inventory = (TextAsset)Resources.Load("unibillInventory.json");
		var list = (ArrayList)((Hashtable)MiniJSON.jsonDecode(inventory.text))["items"];
		items = list.Cast<Hashtable>().Select(i => new PurchasableItem(IAP_Ids.IAP_PREFIX + "." + i["id"], (string)i["name"], (string)i["price"])).ToArray();
		ready = true;
		if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static bool IsUnibillerReady()
	{
		return ready;
	}

	public static PurchasableItem[] AllPurchasableItems
	{
		get { return (PurchasableItem[])items.Clone(); }
	}

	public static void clearTransactions()
	{
		counts.Clear();
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		int n;
		return counts.TryGetValue(item.Id, out n) ? n : 0;
	}

	public static void initiatePurchase(string id)
	{
		PurchasableItem item = items.FirstOrDefault(i => i.Id == id);
		if (item == null) {
			Debug.LogError("Unibiller: unknown item " + id);
			return;
		}
		if (!paying) {
			if (onPurchaseFailed != null) onPurchaseFailed(item);
			return;
		}
		counts[id] = GetPurchaseCount(item) + 1;
		// The receipt is a made-up string, not a store receipt as Unibill passes on.
		if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent(item, "receipt-" + id + "-" + counts[id]));
	}
}
