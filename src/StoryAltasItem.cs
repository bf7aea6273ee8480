using UnityEngine;

/// <summary>
/// Start and Update are empty, so nothing runs here each frame.
/// </summary>
public class StoryAltasItem : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
