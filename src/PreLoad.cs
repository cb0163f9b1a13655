/*
 * Gives the inspector-filled slot array to Save_Worm on t and loads slot 1.
 */
using UnityEngine;

public class PreLoad : MonoBehaviour
{
  public GameObject t;
  public int ij;
  public SaveArray1[] testArray = new SaveArray1[100];

  private void Start()
  {
  }

  public void load()
  {
    Debug.Log("saveno:" + testArray[0].total);
    // Element 0 holds the save count, so it must be set.
    t.GetComponent<Save_Worm>().saveNo = testArray[0].total;
    t.GetComponent<Save_Worm>().currentSlot = 1;
    t.GetComponent<Save_Worm>().saveArray = testArray;
    t.GetComponent<Save_Worm>().load(1);
    Debug.Log(testArray[1].savePositions[1]);
  }

  private void OnGUI()
  {
  }
}
