/*
 * Each frame, casts a ray up to 100 units along world left from this object and logs the hit
 * collider and distance, or none.
 */
using UnityEngine;

public class collision1 : MonoBehaviour {
	private Ray ray;
	private RaycastHit hit = new RaycastHit();
	private Transform capsTrans;

	// Use this for initialization
	void Awake () {
		capsTrans = GetComponent<Transform>();
		
	}
	
	void Start () {
	
	}

	void Update () {
		Debug.Log ("update");
		ray = new Ray(capsTrans.position, Vector3.left);
		// Uses last frame's hit, as the raycast runs after.
		Debug.DrawLine (ray.origin,hit.point, Color.red);

		if(Physics.Raycast(ray.origin, ray.direction, out hit, 100))
		{
			Debug.Log(hit.collider.name);
			Debug.Log (hit.distance);
		}else{
			Debug.Log ("none");
		}
	}
	
}
