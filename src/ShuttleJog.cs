/*
 * Works as a rotary dial that scrubs through saved frames kept by the Save_Worm on the save-tagged
 * object. A press enlarges the marker dot and swaps the sprite. Unless the touch lands on the
 * inner dot, the press also reads the slot count and current slot and sets d, the degrees per
 * slot. Dragging turns the dial by the angle between the dot and the pointer, derives a slot from
 * the dial's z angle and tells Save_Worm to step or jump. Release restores the dot's look.
 */
using UnityEngine;
using RootMotion.FinalIK;
using System;

public class ShuttleJog : MonoBehaviour
{
	private Vector3 center;
	private Vector3 r;
	public GameObject dot;
	public GameObject innerDot;
	private Vector3 a,b,touch;
	private float angle;
	private Vector3 dir;
	public Material mat;
	public GameObject save;
	private int total;
	private int slotNo;
	private float n;
	public float d;
	private bool rotate=true;
	public int prevSlotNo=1;
	public int prevSlotNo1=1;
	private Material current;
	private Vector3 dotScale;
	public Sprite sj_on;
	public Sprite sj_off;
	private Vector3 positionHolder;
	private bool isTouching=false;
	
	//Use this for initialization
	void Start(){
		save = GameObject.FindGameObjectWithTag ("save");
		center = GetComponent<Renderer>().bounds.center;
		r = GetComponent<Renderer>().bounds.extents;
		dotScale = dot.transform.localScale;
		current = dot.GetComponent<Renderer> ().material;
		sj_off =GetComponent <SpriteRenderer> ().sprite;
		if (!sj_on) {
			sj_on = sj_off;
		}
		// Saved so the drag can put the dial back at this position after every rotation.
		positionHolder = transform.position;
	}

	//Update
	void Update(){
	}
	void OnMouseDown(){
		if (Input.touchCount<2) {
			isTouching = true;
			dot.transform.localScale = new Vector3(dotScale.x * 1.99f, dotScale.y * 1.99f, dotScale.z * 1.99f);
			GetComponent<SpriteRenderer> ().sprite = sj_on;
			a = dot.GetComponent<Renderer> ().bounds.center - GetComponent<Renderer> ().bounds.center;
			a.z=0;
			touch=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
			// z is set to 1 before the bounds test. A press inside the inner dot clears rotate,
			// which turns off rotation for the whole drag.
			touch.z = 1f;
			if (innerDot.GetComponent<Renderer> ().bounds.Contains (touch)) {

				rotate = false;
			} 
			else {
				current=dot.GetComponent<Renderer> ().material;
				dot.GetComponent<Renderer> ().material = mat;
				rotate = true;
				total = save.GetComponent<Save_Worm> ().saveNo;
				slotNo = save.GetComponent<Save_Worm> ().currentSlot;
				// The previous slot wraps around, so slot 1 goes back to the last slot, total.
				if (slotNo != 1) {
					prevSlotNo = slotNo - 1;
				} 
				else {
					prevSlotNo = total;
				}
				prevSlotNo1=prevSlotNo;
				// For example, 8 saved frames give 45 degrees per slot.
				d = 360f / total;
			}
		}
	}

	void OnMouseDrag(){
		if (Input.touchCount<2 && isTouching) {
			a = dot.GetComponent<Renderer> ().bounds.center - GetComponent<Renderer> ().bounds.center;
			a.z=0;
			// Before each step, the previous slot becomes the slot found by the last step.
			prevSlotNo1=slotNo;
			prevSlotNo=slotNo;
			touch =  Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
			touch.z = 1f;
			if(!innerDot.GetComponent<Renderer>().bounds.Contains(touch) && rotate){
				touch.z=0f;
				b = touch - GetComponent<Renderer> ().bounds.center;
				b.z=0;
				// The z sign of the cross product gives the direction of the turn, and
				// Vector3.Angle gives its unsigned size, so together they make a signed angle.
				dir=Vector3.Normalize(Vector3.Cross(b,a));
				angle= Vector3.Angle(b,a);
			if(dir.z==(-1f)){
				angle=-angle;
			}
				this.transform.Rotate (0, 0, -angle);
				transform.position = positionHolder;
				// With d 45 and z 300, (360-300)/45+1 = 2.33, which truncates to slot 2. A z of 0
				// gives 9, one past the last slot.
				n=((360f - this.transform.eulerAngles.z) / d) + 1;
				slotNo =(int)n;
				if(prevSlotNo!=slotNo){
					// A jump of more than one slot, or a move between slots 1 and 2, is sent as a
					// direct jump. Otherwise the cross-product sign chooses one step forward or
					// back.
					if( Math.Abs(slotNo - prevSlotNo1) > 1 || (prevSlotNo == 1 && slotNo == 2) || (prevSlotNo == 2 && slotNo == 1) )
						save.GetComponent<Save_Worm> ().NextFrameDial(slotNo,prevSlotNo1+1); 
					else if (dir.z==1){
						if(slotNo>total){
							slotNo=1;
						}
						save.GetComponent<Save_Worm> ().NextFrameDial (slotNo,0);
					}
					else{
						save.GetComponent<Save_Worm> ().PrevframeDial(slotNo);
					}
				}
			}
			else{
				Debug.Log("inside Circle");
			}


		}
	}
	void OnMouseUp(){
		isTouching = false;
		// Keeps the stored slot within 1..total, and any value out of range falls back to 1.
		if(slotNo>total){
			slotNo=1;
		}
		if(slotNo<1){
			slotNo=1;
		}
		GetComponent<SpriteRenderer> ().sprite =sj_off;
		dot.GetComponent<Renderer> ().material = current;
		dot.transform.localScale = dotScale;
	}
}
