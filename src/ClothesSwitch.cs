using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it changes nothing.
/// </summary>
public class ClothesSwitch : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
}
