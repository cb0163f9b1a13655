using UnityEngine;

/// <summary>
/// One flag per body part; each drag script acts only while its flag is true.
/// </summary>
public class GlobalVariables1 : MonoBehaviour {
	public bool Lft_Hand,Lft_Foot,Rght_Hand,Rght_Foot,Head,Neck,Hip,Lft_Knee,Lft_Hand_Joint,Lft_Foot_Joint,Rght_Hand_Joint,Rght_Foot_Joint,Head_Joint,Neck_Joint,Hip_Joint,Lft_Knee_Joint;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
