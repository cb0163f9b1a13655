/*
 * Lets the user drag a sprite handle to steer where the LookAtIK solver on the Player-tagged
 * object aims. Start caches that solver and the save-tagged object, keeps the current sprite as
 * the idle look and first aims at the handle's own position. Pressing sets the Save_Worm saveFlag
 * and swaps the sprite. Dragging moves the target, and releasing restores the idle sprite.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class LookAt : MonoBehaviour {

	public GameObject lookAt_IK;
	public LookAtIK lookAt;
	public BipedIK bik;
	private GameObject save;
	public Sprite sj_on;
	public Sprite sj_off;
	private bool isTouching=false;
	public Vector3 ikpos;

	// Use this for initialization
	void Start () {
		lookAt = GameObject.FindGameObjectWithTag ("Player").GetComponent <LookAtIK> ();
		save = GameObject.FindGameObjectWithTag ("save");
		sj_off = GetComponent <SpriteRenderer> ().sprite;
		if (!sj_on) {
			sj_on = sj_off;
		}
		setPos (transform.position);
	}
	void Update() {
		// Copies the solver's current target into the public field each frame.
		ikpos = lookAt.solver.IKPosition;
	}

	void OnMouseDrag(){ 
		if (Input.touchCount<2 && isTouching) {
			// The depth of 25 sets how far in front of the camera the screen point is projected.
			Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3 (Input.mousePosition.x, Input.mousePosition.y,25f));
			setPos (p);
		}
	}

	void OnMouseDown(){
		if (Input.touchCount<2) {
			isTouching = true;
			save.GetComponent<Save_Worm> ().saveFlag = true;
			GetComponent <SpriteRenderer> ().sprite = sj_on;
			GetComponent <SpriteRenderer> ().color = new Color (135f/255f, 236f/255f, 14f/255f, 137f/255f);
		}
	}
	void OnMouseUp(){
		isTouching = false;
		GetComponent <SpriteRenderer> ().sprite = sj_off;
		GetComponent <SpriteRenderer> ().color = new Color (1f, 2f, 13f, 137f);
	}

	public void setPos(Vector3 p){
		// Only x and y follow the input while the target keeps its own z, and the solver then aims
		// one unit below the target.
		lookAt_IK.transform.position = new Vector3 (p.x,p.y,lookAt_IK.transform.position.z);
		lookAt.solver.IKPosition = lookAt_IK.transform.position;
		lookAt.solver.IKPosition.y--;
		Debug.Log ("setting pos");
	}
}
