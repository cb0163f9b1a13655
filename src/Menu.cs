using UnityEngine;
using System.Collections;

/// <summary>
/// Menu screen state on its main camera (the menu has a "decider" object). The store scripts read
/// and set these fields; a buy tap's parent gate opens here.
/// </summary>
public class Menu : MonoBehaviour {

	public bool completed;
	public bool isIapPurchase;
	public bool penguinPurchased;
	public bool roboPurchased;
	public int callNo;
	public GUIStyle bt2 = new GUIStyle();
	public GUIStyle bt4 = new GUIStyle();
	public GUIStyle bt6 = new GUIStyle();
	public GUIStyle bt8 = new GUIStyle();
	public Texture2D penSwitchNew;
	public Texture2D penSwitchPre;
	public Texture2D roboSwitchNew;
	public Texture2D roboSwitchPre;
	public Sprite sppr1;

	void Update () {
		callNo = Save_Worm.openGate(callNo);
	}

	public void closePG () {
		Save_Worm.closeGate();
		callNo = 0;
	}

	/// <summary>
	/// The store refused: IAP shows its warning while IAP_Penguin's warningWait tears the store
	/// screen down.
	/// </summary>
	public void startWarningWait () {
		StartCoroutine(warningWait());
	}

	IEnumerator warningWait () {
		IAP iap = GetComponent<IAP>();
		iap.failed = true;
		yield return GameObject.FindGameObjectWithTag("iapQ").GetComponent<IAP_Penguin>().StartCoroutine("warningWait");
		iap.failed = false;
	}
}
