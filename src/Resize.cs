/*
 * Each frame, sets font sizes for the slotNo and maxSlot texts from the screen's physical diagonal
 * in inches and its dpi. scale enlarges either text for 0.2 seconds.
 */
using System.Collections;
using UnityEngine;

public class Resize : MonoBehaviour
{
  private float currentWidth;
  private float newWidth;
  private float diag;
  private float dpi;
  private GameObject slotNo;
  private GameObject maxSlot;
  public bool one;
  private bool both;

  private void Start()
  {
    slotNo = GameObject.FindGameObjectWithTag("slotNo");
    maxSlot = GameObject.FindGameObjectWithTag("maxSlot");
  }

  private void Update()
  {
    changeText();
  }

  private void getDiag()
  {
    // Screen.dpi is 0 when Unity cannot detect it, so 220 keeps the divisions finite.
    if (Screen.dpi == 0)
      dpi = 220f;
    else
      dpi = Screen.dpi;
    float width = Screen.width / dpi;
    float height = Screen.height / dpi;
    // For example, 2200 by 1100 pixels at 220 dpi is 10 by 5 inches, a diagonal of about 11.18.
    diag = Mathf.Sqrt((float) ((double) width * width + (double) height * height));
    Debug.Log("getDiag called");
  }

  public void scale1(bool slotNo, bool maxNo)
  {
    StartCoroutine(scale(slotNo, maxNo));
  }

  public IEnumerator scale(bool slotNo, bool maxNo)
  {
    // The flags are toggled, not set, so two calls less than 0.2 seconds apart undo each other.
    if (slotNo)
      one = !one;
    if (maxNo)
      both = !both;
    yield return new WaitForSeconds(0.2f);
    if (slotNo)
      one = !one;
    if (maxNo)
      both = !both;
  }

  private void changeText()
  {
    getDiag();
    // With the example, 11.18 * 11 + 220 * 0.045 is about 132.9, which truncates to 132.
    slotNo.GetComponent<GUIText>().fontSize = (int) (diag * 11.0 + dpi * 0.044999999552965164);
    maxSlot.GetComponent<GUIText>().fontSize = (int) (diag * 12.0 + dpi * 0.05000000074505806);
    if (both)
    {
      maxSlot.GetComponent<GUIText>().fontSize = (int) (diag * 13.600000381469727 + dpi * 0.054999999701976776);
    }
    if (!one)
      return;
    slotNo.GetComponent<GUIText>().fontSize = (int) (diag * 12.5 + dpi * 0.05000000074505806);
  }
}
