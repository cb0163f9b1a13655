/*
 * Makes the Player's eyes glance now and then by moving its LookAtIK target and moving it back,
 * choosing one of four moves at random. A glance starts only when none is running, the mouse is
 * up, and Save_Worm.play is false. Once any left click is seen, touch stays true and no further
 * glances start.
 */
using UnityEngine;
using System.Collections;

public class blink : MonoBehaviour {
	public RootMotion.FinalIK.LookAtIK lookAt;
	private bool flag;
	private GameObject theObject;
	public GameObject save;
	private bool touch;
	// Use this for initialization
	void Start () {
		theObject = GameObject.FindGameObjectWithTag("Player");
		lookAt = GameObject.FindGameObjectWithTag("Player").GetComponent<RootMotion.FinalIK.LookAtIK>();
		flag = true;
		save = GameObject.FindGameObjectWithTag("save");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0))
			touch = true;
		if(!Input.GetMouseButton(0) && flag && !save.GetComponent<Save_Worm>().play && !touch)
		StartCoroutine(blinkEye(Random.Range(0,4)));
	}

	public IEnumerator blinkEye(int c) {
		// flag is cleared at once, so only one glance coroutine runs at a time. The integer
		// Random.Range call excludes 4, giving 0 to 3.
		flag = false;
		yield return new WaitForSeconds(0.55f);
		// Case 1 lowers the target by 1.7 for 0.22 s. Cases 0 and 2 both shift it by -1.55 in x,
		// and case 3 shifts it by +1.55, so the -x glance is twice as likely. Each offset is
		// undone exactly.
		if(c == 1) {
			lookAt.solver.IKPosition -= new Vector3(0,1.7f,0);
			yield return new WaitForSeconds(0.22f);
			lookAt.solver.IKPosition += new Vector3(0,1.7f,0);
		} 
		else if(c==0) {
			lookAt.solver.IKPosition -= new Vector3(1.55f,0,0);
			yield return new WaitForSeconds(0.45f);
			lookAt.solver.IKPosition += new Vector3(1.55f,0,0);
		}
		else if(c==2) {
			lookAt.solver.IKPosition -= new Vector3(1.55f,0,0);
			yield return new WaitForSeconds(0.45f);
			lookAt.solver.IKPosition += new Vector3(1.55f,0,0);
		}
		else if(c==3) {
			lookAt.solver.IKPosition += new Vector3(1.55f,0,0);
			yield return new WaitForSeconds(0.45f);
			lookAt.solver.IKPosition -= new Vector3(1.55f,0,0);
		}
		// Counting the 0.55 s lead-in, glance starts are about 2 s apart.
		yield return new WaitForSeconds(1.2f);
		flag = true;
	}


}
