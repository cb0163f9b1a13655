/*
 * Draws a 1000-pixel-wide scroll view over a 2000-pixel content strip that holds a row of buttons.
 * Only the first button reacts, by logging when clicked.
 */
using UnityEngine;

public class Timeline : MonoBehaviour {
	public Texture temp;
	public Vector2 scrollPosition = Vector2.zero;
	private GameObject[] timeline = new GameObject[20]; 
	void Start () {
	
	}

	
	void OnGUI () {
		scrollPosition = GUI.BeginScrollView(new Rect(10, 330, 1000, 91),scrollPosition, new Rect(0, 0, 2000, 90));
		
		if(GUI.Button(new Rect(0,0,100,100),temp)){
			Debug.Log ("BP");
		}
		GUI.Button(new Rect(120, 0, 100, 20), temp);
		GUI.Button(new Rect(220, 0, 100, 20), "Top-right1");
		GUI.Button(new Rect(320, 0, 100, 20), "Top-right2");
		
		
		
		GUI.EndScrollView();
		
	}
}
