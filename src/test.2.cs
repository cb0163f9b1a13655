/*
 * Pushes a loaded frame array into the SaveOld1 on t. The frame count comes from entry 0, and
 * playback position resets to frame 1.
 */
using UnityEngine;

public class test : MonoBehaviour {
	
	public GameObject t;
	public SaveArray1[] testArray = new SaveArray1[100];


	void Start () {
	
	}
	
	public void load(){

		Debug.Log ("saveno:"+testArray[0].total);
		t.GetComponent<SaveOld1>().saveNo = testArray[0].total;
		t.GetComponent<SaveOld1>().currentSlot = 1;
		t.GetComponent<SaveOld1>().saveArray = testArray;

		Debug.Log (testArray[1].savePositions[1]);
	
	
	
	}
	void OnGUI () {
	}
}
