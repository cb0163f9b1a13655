/*
 * Closes an open panel when this object is clicked. If a "decider"-tagged object exists, it works
 * through the Menu component on the main camera; otherwise it works through Save_Worm on the
 * "save"-tagged object, which Start caches.
 */
using UnityEngine;

public class PGCross : MonoBehaviour
{
  public GameObject colliderPlane;
  public Sprite sppr;
  private GameObject save;

  private void Start()
  {
    save = GameObject.FindGameObjectWithTag("save");
  }

  private void OnMouseDown()
  {
    Debug.Log("click");
    if (GameObject.FindGameObjectWithTag("decider") != null)
    {
      // For callNo 4, this method closes the panel itself instead of calling closePG: it removes
      // the IAP clone, resets iapQ and makes it clickable again, hides the IAP group, swaps the
      // background, and clears Menu's flags.
      if (Camera.main.GetComponent<Menu>().callNo == 4)
      {
        Destroy(GameObject.FindGameObjectWithTag("IAPClone"));
        GameObject.FindGameObjectWithTag("iapQ").GetComponent<IAP_Penguin>().reset();
        GameObject.FindGameObjectWithTag("iapQ").GetComponent<BoxCollider2D>().enabled = true;
        GameObject.FindGameObjectWithTag("IAP").transform.parent.gameObject.SetActive(false);
        colliderPlane.SetActive(false);
        GameObject.FindGameObjectWithTag("BG").GetComponent<SpriteRenderer>().sprite = sppr;
        Camera.main.GetComponent<Menu>().isIapPurchase = false;
        Camera.main.GetComponent<Menu>().completed = true;
        Camera.main.GetComponent<Menu>().callNo = 0;
      }
      else
        Camera.main.GetComponent<Menu>().closePG();
    }
    else
    {
      // GameObject.Find returns only active objects, so this lookup replaces the inspector
      // reference.
      colliderPlane = GameObject.Find("colliderPlane");
      if (save.GetComponent<Save_Worm>().callNo == 4)
      {
        save.GetComponent<Save_Worm>().EnablePlanes(true);
        colliderPlane.SetActive(false);
      }
      save.GetComponent<Save_Worm>().closePG();
    }
  }
}
