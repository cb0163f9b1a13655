/*
 * Holds one pose of the BodyPart-tagged objects in memory: Save records each one's world position
 * and rotation in the order Start found them, and Load writes them back. i counts the stored
 * entries and is reset at every save, so each save replaces the last; before any save Load moves
 * nothing. The arrays hold 10 entries, so at most 10 BodyPart objects fit.
 */
using UnityEngine;

public class Save1 : MonoBehaviour {
	
	private GameObject[] objects;
	private GameObject[] objects1;
	private GameObject[] objects2;
	private GameObject[] objects3;
	private GameObject[] objects4;
	private GameObject TheObject;
	private GameObject TheObject1;
	public Object obj;
	
	private Vector3[] positions = new Vector3[10];
	private Quaternion[] rotations = new Quaternion[10];
	
	private Vector3[] positions1 = new Vector3[10];
	private Quaternion[] rotations1 = new Quaternion[10];
	
	
	private Vector3[] positions2 = new Vector3[10];
	private Quaternion[] rotations2 = new Quaternion[10];
	
	private Vector3[] positions3 = new Vector3[10];
	private Quaternion[] rotations3 = new Quaternion[10];
	
	private Vector3[] positions4 = new Vector3[10];
	private Quaternion[] rotations4 = new Quaternion[10];
	private int count;
	private int i;
	
	
	
	// Use this for initialization
	void Start () {
		
		count = 0;
		
		TheObject = GameObject.Find ("Basic_Rig_04");
		
		TheObject1 = GameObject.Find ("Full_Body_Joint");
		objects = GameObject.FindGameObjectsWithTag("BodyPart");
		objects1 = GameObject.FindGameObjectsWithTag("BodyPart1");
		objects2 = GameObject.FindGameObjectsWithTag("BodyPart2");
		objects3 = GameObject.FindGameObjectsWithTag("BodyPart3");
		objects4 = GameObject.FindGameObjectsWithTag("Spine");
		
		i = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI () {
		if(GUI.Button(new Rect(10,10,Screen.width/8,Screen.height/25),"Save"))
		{
			i=0;
			// objects holds the "BodyPart" objects found in Start.
			foreach (GameObject o in objects)
			{   
				
				Debug.Log(o);
				positions[i]= o.transform.position;
				rotations[i]= o.transform.rotation;
				i++;	
			}
			Debug.Log(i);
			
		}
		
		
		
		
		if(GUI.Button(new Rect(10,75,Screen.width/8,Screen.height/20),"Load"))
		{   
			Debug.Log(i);
			
			// The BipedIK component on Basic_Rig_04 is disabled before the pose is written and
			// stays disabled after Load.
			TheObject.GetComponent<RootMotion.FinalIK.BipedIK>().enabled = false;
			for(int g=0; g<i; g++)
			{
				GameObject o = objects[g];
				
				
				o.transform.position = positions[g];
				o.transform.rotation = rotations[g];
				Debug.Log(g);
				Debug.Log(objects[g]);
				Debug.Log(positions[g]);
				Debug.Log(rotations[g]);
				
			}
			
			// This loop and the next apply the same stored pose again with the same values.
			for(int b=0; b<i; b++)
			{
				GameObject o1 = objects[b];
				
				o1.transform.position = positions[b];
				o1.transform.rotation = rotations[b];
				
			}
			for(int a=0; a<i; a++)
			{
				GameObject o2 = objects[a];
				o2.transform.position = positions[a];
				o2.transform.rotation = rotations[a];
				
			}
		}
		
	}
}
