/*
 * Closes the purchase window when it is clicked. It destroys the IAPClone, resets the IAPQ gate
 * and hides the window and colliderPlane, then restores Menu state or Save_Worm planes, depending
 * on whether a "decider" object exists.
 */
using UnityEngine;

public class IAP_Window : MonoBehaviour {

    GameObject colliderPlane;
    public Sprite sppr;
    GameObject save;

	// Use this for initialization
	void Start () {
        colliderPlane = GameObject.Find("colliderPlane");
        save = GameObject.FindGameObjectWithTag("save");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        GameObject decider = GameObject.FindGameObjectWithTag("decider");
        // In the menu scene the window stays open while the IAP on the main camera has failed set.
        if (decider != null && Camera.main.GetComponent<IAP>().failed == true)
        {
            Debug.Log("not closing");
        }
        else
        {
            Destroy(GameObject.FindGameObjectWithTag("IAPClone"));
            // The iapQ reset runs only while the parent window is active, which re-enables its
            // collider and hides any swipe prompt.
            if (transform.parent.gameObject.activeSelf)
            {
                GameObject iapQ = GameObject.FindGameObjectWithTag("iapQ");
                IAP_Penguin iapp = iapQ.GetComponent<IAP_Penguin>();
                iapp.reset();
                iapQ.GetComponent<BoxCollider2D>().enabled = true;
                iapp.failed = false;
                transform.parent.gameObject.SetActive(false);
            }
            colliderPlane.SetActive(false);
            // With a decider, the background becomes sppr and the Menu flags are reset; otherwise
            // Save_Worm gets its planes back and its failed flag cleared.
            if (decider != null)
            {
                GameObject BG = GameObject.FindGameObjectWithTag("BG");
                BG.GetComponent<SpriteRenderer>().sprite = sppr;
                Camera.main.GetComponent<IAP>().failed = false;
                Debug.Log(Camera.main.GetComponent<IAP>().failed);
                Camera.main.GetComponent<Menu>().isIapPurchase = false;
                Camera.main.GetComponent<Menu>().completed = true;
                Debug.Log(Camera.main.GetComponent<IAP>().completed);
                Camera.main.GetComponent<Menu>().callNo = 0;
            }
            else
            {
                save.GetComponent<Save_Worm>().EnablePlanes(true);
	            save.GetComponent<Save_Worm>().failed = false;
            }
        }
    }
}
