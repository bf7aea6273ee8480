using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so this component runs no per-frame work.
/// </summary>
public class NewStoryAltasAdd : MonoBehaviour
{
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
