/*
 * Connects the game to the Unibill store and turns its events into game state and menu changes.
 * Start subscribes the handlers and then initialises Unibiller. When the biller is ready, prices
 * go into PlayerPrefs and the penguin and robot product ids are stored on FingerPrintIntegrate for
 * later purchase calls. Purchase, cancel and failure handlers save ownership flags and restore the
 * menu UI. They do this through the "decider" object's branch when that object exists, and
 * otherwise through the iapQ collider, the price text or the Save_Worm component. OnGUI overlays
 * the texture tf while failed is set.
 */
using System;
using UnityEngine;

public class IAP : MonoBehaviour {

    /// <summary>
    /// Filled by savePrices with the full catalogue, so it holds whatever order Unibiller returns.
    /// </summary>
    PurchasableItem[] items;
    public Font font;
    public GameObject iapScreen;
    /// <summary>
    /// While true, OnGUI draws tf and onFailed skips raising another warning; IAP_Window reads and
    /// clears this flag on the IAP attached to the main camera.
    /// </summary>
    public bool failed = false; 
    public bool completed = false;
    GameObject warn;
    public Camera BGCam;
    GameObject save;

    /// <summary>
    /// Evaluated once from the screen size at construction; on a 1920x1080 screen it gives x 192, y
    /// 378, width 1536, height 324.
    /// </summary>
    private Rect windowRect = new Rect((Screen.width * 0.1f), (Screen.height * 0.35f), (Screen.width * 0.8f), (Screen.height * 0.3f));
    public Texture tf;

	public PurchasableItem[] IAPs;
	void Start () {
		// Without the inventory resource the object is deactivated and returns before any handler
		// is attached, so this component never sees store events.
		if(Resources.Load("unibillInventory.json") == null)
		{
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			gameObject.SetActive(false);
			return;
		}

		// Handlers are attached before Initialise is called so the ready and purchase events
		// raised by it reach this component.
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		//load the inventory & all of our item data
		Unibiller.Initialise();
        save = GameObject.FindGameObjectWithTag("save");
    }

    private void onBillerReady(UnibillState state)
	{
        Debug.Log("onBillerReady:" + state);
        // Prices are stored before the id scan, so the PlayerPrefs price keys are set as soon as
        // the catalogue is ready.
        savePrices();
        Unibiller.clearTransactions();
        IAPs = Unibiller.AllPurchasableItems;
        // Ids are matched by substring, with both capitalisations; an id such as "x.robot" sets
        // ROBOT_ID, and because of the else-if an id containing both words is only taken as the
        // robot.
        foreach (PurchasableItem item in IAPs)
        {
            if (item.Id.Contains("robo") || item.Id.Contains("Robo"))
            {
                FingerPrintIntegrate.ROBOT_ID = item.Id;
            }
            else if (item.Id.Contains("penguin") || item.Id.Contains("Penguin"))
            {
                FingerPrintIntegrate.PENGUIN_ID = item.Id;
            }
        }
    }
	private void onTransactionsRestored (bool success) {
		Debug.Log("Transactions restored.");
	}
	private  void onPurchased (PurchaseEvent e)
	{

        Debug.Log("**************** inside IAP.cs***********");
		Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
		Debug.Log ("Receipt: " + e.Receipt);
		Debug.Log(string.Format("{0} has now been purchased {1} times.",
								e.PurchasedItem.name,
								Unibiller.GetPurchaseCount(e.PurchasedItem)));

        // The penguin and robot checks are separate ifs, so an id containing both words runs both
        // blocks.
        if (e.PurchasedItem.Id.Contains("penguin") || e.PurchasedItem.Id.Contains("Penguin"))
        {
            PlayerPrefsX.SetBool("penguinPurchased", true);
            GameObject decider = GameObject.FindGameObjectWithTag("decider");
            // With a decider present the menu scene is restored: the clone is destroyed, Menu
            // flags are reset, the switch buttons show their new textures, the background returns
            // to sppr1 and the IAP screen's parent is hidden.
            if (decider != null) {
                Destroy(GameObject.FindGameObjectWithTag("IAPClone"));
                Camera.main.GetComponent<Menu>().completed = true;
                Camera.main.GetComponent<Menu>().isIapPurchase = false;
                Camera.main.GetComponent<Menu>().penguinPurchased = true;
                Camera.main.GetComponent<Menu>().callNo = 0;
                Camera.main.GetComponent<Menu>().bt4.normal.background = Camera.main.GetComponent<Menu>().penSwitchNew;
                Camera.main.GetComponent<Menu>().bt8.normal.background = Camera.main.GetComponent<Menu>().penSwitchPre;
                GameObject priceText = GameObject.Find("price");
                priceText.GetComponent<TextMesh>().text = "Back";
                GameObject BG = GameObject.FindGameObjectWithTag("BG");
                BG.GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<Menu>().sppr1;
                iapScreen = GameObject.FindGameObjectWithTag("IAP");
                GameObject.FindGameObjectWithTag("iapQ").GetComponent<BoxCollider2D>().enabled = true;
                iapScreen.transform.parent.gameObject.SetActive(false);
            } else {
                GameObject.FindGameObjectWithTag("iapQ").GetComponent<BoxCollider2D>().enabled = true;
                GameObject priceText = GameObject.Find("price");
                priceText.GetComponent<TextMesh>().text = "Back";
            }
        }
        // Mirrors the penguin branch with the robot flag and the bt2 and bt6 buttons.
        if (e.PurchasedItem.Id.Contains("robo") || e.PurchasedItem.Id.Contains("Robo"))
        {
            PlayerPrefsX.SetBool("roboPurchased", true);
            GameObject decider = GameObject.FindGameObjectWithTag("decider");
            if (decider != null) {
                Destroy(GameObject.FindGameObjectWithTag("IAPClone"));
                Camera.main.GetComponent<Menu>().completed = true;
                Camera.main.GetComponent<Menu>().isIapPurchase = false;
                Camera.main.GetComponent<Menu>().roboPurchased = true;
                Camera.main.GetComponent<Menu>().callNo = 0;
                Camera.main.GetComponent<Menu>().bt2.normal.background = Camera.main.GetComponent<Menu>().roboSwitchNew;
                Camera.main.GetComponent<Menu>().bt6.normal.background = Camera.main.GetComponent<Menu>().roboSwitchPre;
                GameObject priceText = GameObject.Find("price");
                priceText.GetComponent<TextMesh>().text = "Back";
                GameObject BG = GameObject.FindGameObjectWithTag("BG");
                BG.GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<Menu>().sppr1;
                GameObject.FindGameObjectWithTag("iapQ").GetComponent<BoxCollider2D>().enabled = true;
                iapScreen = GameObject.FindGameObjectWithTag("IAP");
                iapScreen.transform.parent.gameObject.SetActive(false);
            } else {
                GameObject.FindGameObjectWithTag("iapQ").GetComponent<BoxCollider2D>().enabled = true;
                GameObject priceText = GameObject.Find("price");
                priceText.GetComponent<TextMesh>().text = "Back";
            }
        }
    }

	private void onCancelled (PurchasableItem item)
	{
        Debug.Log("Purchase cancelled: " + item.Id);
        // A cancel gives the same menu reset as a purchase but saves no ownership flag and leaves
        // the switch buttons unchanged.
        GameObject decider = GameObject.FindGameObjectWithTag("decider");
        if (decider != null) {
            Destroy(GameObject.FindGameObjectWithTag("IAPClone"));
            Camera.main.GetComponent<Menu>().completed = true;
            Camera.main.GetComponent<Menu>().isIapPurchase = false;
            Camera.main.GetComponent<Menu>().callNo = 0;
            GameObject BG = GameObject.FindGameObjectWithTag("BG");
            BG.GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<Menu>().sppr1;
            GameObject.FindGameObjectWithTag("iapQ").GetComponent<BoxCollider2D>().enabled = true;
            iapScreen = GameObject.FindGameObjectWithTag("IAP");
            iapScreen.transform.parent.gameObject.SetActive(false);
        } else {
            GameObject.FindGameObjectWithTag("iapQ").GetComponent<BoxCollider2D>().enabled = true;            
        }
	}

	private  void onFailed (PurchasableItem item)
	{
        Debug.Log("Purchase failed:: " + item.Id);
        GameObject decider = GameObject.FindGameObjectWithTag("decider");
        if (decider != null) {
            Debug.Log("isj iap.cs  failed=" + failed);
            // The warning is started only while failed is false, so repeated failures during one
            // warning do not start another.
            if (!failed) {
                Camera.main.GetComponent<Menu>().startWarningWait();
            }
        } else {
            // The save object is looked up again here rather than reusing the reference cached in
            // Start.
            save = GameObject.FindGameObjectWithTag("save");
            if (save.GetComponent<Save_Worm>().failed == false) {
                    save.GetComponent<Save_Worm>().startWarningWait();
            }
        }
    }

   void savePrices()
   {
       
       items = Unibiller.AllPurchasableItems;
        // The first catalogue item's price is stored as the penguin price and the second as the
        // robot price, so the catalogue needs at least two items in that order.
        PlayerPrefs.SetString("penguin_price", items[0].localizedPriceString);
        PlayerPrefs.SetString("robo_price", items[1].localizedPriceString);
    }

    // Update is called once per frame
    public  void Update ()
    {

    }

    void OnGUI()
	{

        // A full-screen-centred texture covering the middle half of each axis, for example 960x540
        // at (480,270) on a 1920x1080 screen.
        if(failed)
		{
		   GUI.DrawTexture( new Rect(Screen.width * 0.25f, Screen.height * 0.25f, Screen.width * 0.5f, Screen.height * 0.5f), tf, ScaleMode.StretchToFill, true );
		}
    }

}
