using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// No behaviour. The empty Update still runs each frame.
/// </summary>
public class NewItemOnDrag : MonoBehaviour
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
