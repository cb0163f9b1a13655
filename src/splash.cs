using UnityEngine;
using System.Collections;

public class splash : MonoBehaviour {
	public Texture animate;
	private bool change;
	// Use this for initialization
	void Start () {
		change = false;
		// Records the sceneSplash flag through PlayerPrefsX.
		PlayerPrefsX.SetBool("sceneSplash", true);
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI(){
		// Stretched over the whole screen on every GUI pass.
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), animate);
	}
	
	/// <summary>
	/// Sets change two seconds after the coroutine starts.
	/// </summary>
	public IEnumerator Change(){
		yield return new  WaitForSeconds(2.0f);
		change = true;
	}
}
