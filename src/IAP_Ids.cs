using UnityEngine;

public class IAP_Ids : MonoBehaviour {

    /// <summary>
    /// Static, so it survives scene loads. Only the first instance persists and any later copy
    /// destroys itself.
    /// </summary>
    private static bool isExist;

	public static string IAP_PREFIX = "com.evviren.animateme";
	
	void Awake() {
        
            if (!isExist)
            {
                DontDestroyOnLoad(transform.gameObject);
                isExist = true;
            }
            else {
                Destroy(gameObject);
            }
    }
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
      
    }
	
}
