using UnityEngine;

/// <summary>
/// Close button for the purchase and save screens. If a "decider"-tagged object exists, the click
/// is handled through Menu; otherwise it goes through Save_Worm.
/// </summary>
public class PGCross : MonoBehaviour
{
  public GameObject colliderPlane;
  public Sprite sppr;
  private GameObject save;

  private void Start()
  {
    this.save = GameObject.FindGameObjectWithTag("save");
  }

  private void OnMouseDown()
  {
    Debug.Log((object) "click");
    if ((Object) GameObject.FindGameObjectWithTag("decider") != (Object) null)
    {
      // When callNo is 4, the purchase screen is torn down step by step and the Menu flags are
      // reset here, instead of calling closePG.
      if (Camera.main.GetComponent<Menu>().callNo == 4)
      {
        Object.Destroy((Object) GameObject.FindGameObjectWithTag("IAPClone"));
        GameObject.FindGameObjectWithTag("iapQ").GetComponent<IAP_Penguin>().reset();
        GameObject.FindGameObjectWithTag("iapQ").GetComponent<BoxCollider2D>().enabled = true;
        GameObject.FindGameObjectWithTag("IAP").transform.parent.gameObject.SetActive(false);
        this.colliderPlane.SetActive(false);
        GameObject.FindGameObjectWithTag("BG").GetComponent<SpriteRenderer>().sprite = this.sppr;
        Camera.main.GetComponent<Menu>().isIapPurchase = false;
        Camera.main.GetComponent<Menu>().completed = true;
        Camera.main.GetComponent<Menu>().callNo = 0;
      }
      else
        Camera.main.GetComponent<Menu>().closePG();
    }
    else
    {
      // Overwrites the inspector value with the scene object named "colliderPlane".
      this.colliderPlane = GameObject.Find("colliderPlane");
      if (this.save.GetComponent<Save_Worm>().callNo == 4)
      {
        this.save.GetComponent<Save_Worm>().EnablePlanes(true);
        this.colliderPlane.SetActive(false);
      }
      this.save.GetComponent<Save_Worm>().closePG();
    }
  }
}
