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
    this.slotNo = GameObject.FindGameObjectWithTag("slotNo");
    this.maxSlot = GameObject.FindGameObjectWithTag("maxSlot");
  }

  /// <summary>
  /// Recomputed every frame so font sizes follow any change in screen size or orientation.
  /// </summary>
  private void Update()
  {
    this.changeText();
  }

  /// <summary>
  /// Uses 220 dpi when the platform reports 0. Gives the diagonal in inches: 1536x2048 at 264 dpi
  /// is 5.82 x 7.76, so diag is about 9.7.
  /// </summary>
  private void getDiag()
  {
    if ((double) Screen.dpi == 0.0)
      this.dpi = 220f;
    else
      this.dpi = Screen.dpi;
    float num1 = (float) Screen.width / this.dpi;
    float num2 = (float) Screen.height / this.dpi;
    this.diag = Mathf.Sqrt((float) ((double) num1 * (double) num1 + (double) num2 * (double) num2));
    Debug.Log((object) "getDiag called");
  }

  public void scale1(bool slotNo, bool maxNo)
  {
    this.StartCoroutine(this.scale(slotNo, maxNo));
  }

  /// <summary>
  /// Swaps the flags for 0.2 s and then swaps them back, briefly enlarging the chosen text.
  /// </summary>
  public IEnumerator scale(bool slotNo, bool maxNo)
  {
    if (slotNo)
      this.one = !this.one;
    if (maxNo)
      this.both = !this.both;
    yield return (object) new WaitForSeconds(0.2f);
    if (slotNo)
      this.one = !this.one;
    if (maxNo)
      this.both = !this.both;
  }

  private void changeText()
  {
    this.getDiag();
    // For example, 9.7 * 11 + 264 * 0.045 = 118.55, which truncates to size 118.
    int num = (int) ((double) this.diag * 11.0 + (double) this.dpi * 0.044999999552965164);
    this.slotNo.GetComponent<GUIText>().fontSize = num;
    int fontSize = (int) ((double) this.diag * 12.0 + (double) this.dpi * 0.05000000074505806);
    this.maxSlot.GetComponent<GUIText>().fontSize = fontSize;
    if (this.both)
    {
      int num1 = (int) ((double) this.diag * 13.600000381469727 + (double) this.dpi * 0.054999999701976776);
      this.maxSlot.GetComponent<GUIText>().fontSize = num1;
    }
    // The enlarged sizes are written after the base sizes, so they win for that frame.
    if (!this.one)
      return;
    int num2 = (int) ((double) this.diag * 12.5 + (double) this.dpi * 0.05000000074505806);
    this.slotNo.GetComponent<GUIText>().fontSize = num2;
  }
}
