using UnityEngine;

/// <summary>
/// No behaviour. The empty Update still runs each frame.
/// </summary>
public class ActionPanelFlag : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
