/*
 * Draws an on-screen button that opens a tutorial web page when clicked.
 */
using UnityEngine;

public class SeeTutorial : MonoBehaviour {

	void OnGUI() {
		if (GUI.Button (new Rect (20,20,200,60),"-- See Tutorial --\nLearn how to use Simple IK")) {
			Application.OpenURL ("http://www.takohi.com/use-simple-ik-on-unity/");
		}
	}
}
