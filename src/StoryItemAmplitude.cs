using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Holds no state; Start and Update run but do nothing.
/// </summary>
public class StoryItemAmplitude : MonoBehaviour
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
