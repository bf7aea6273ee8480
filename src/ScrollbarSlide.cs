using UnityEngine;
using UnityEngine.UI;

public class ScrollbarSlide : MonoBehaviour
{
    private ScrollRect scroRect;
    // Use this for initialization
    void Start ()
    {
        // Needs a ScrollRect on the same object, otherwise scroRect stays null.
        scroRect = GetComponent<ScrollRect>();
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
