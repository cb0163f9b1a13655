using UnityEngine;

public class PreLoad : MonoBehaviour
{
  public GameObject t;
  public int ij;
  public SaveArray1[] testArray = new SaveArray1[100];

  private void Start()
  {
  }

  /// <summary>
  /// Entry 0's total becomes saveNo. The array is shared with Save_Worm, not copied, and slot 1 is
  /// then loaded.
  /// </summary>
  public void load()
  {
    Debug.Log((object) ("saveno:" + (object) this.testArray[0].total));
    this.t.GetComponent<Save_Worm>().saveNo = this.testArray[0].total;
    this.t.GetComponent<Save_Worm>().currentSlot = 1;
    this.t.GetComponent<Save_Worm>().saveArray = this.testArray;
    this.t.GetComponent<Save_Worm>().load(1);
    Debug.Log((object) this.testArray[1].savePositions[1]);
  }

  private void OnGUI()
  {
  }
}
