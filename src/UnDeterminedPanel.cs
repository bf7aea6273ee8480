using UnityEngine;

/// <summary>
/// Has no state and no behaviour.
/// </summary>
public class UnDeterminedPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
