using UnityEngine;

/// <summary>
/// Both callbacks are empty; Tab handling here does nothing per frame.
/// </summary>
public class TabSwitch : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
