using UnityEngine;

/// <summary>
/// Holds no behaviour. Both callbacks are empty.
/// </summary>
public class NewBehaviourScript : MonoBehaviour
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
