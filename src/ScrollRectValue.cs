/*
 * Every frame, logs the assigned scroll view's normalized position to the console.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectValue : MonoBehaviour {
    public ScrollRect m_ScrollRect;

    void Start () {
    }
    void Update () {
        Debug.Log (m_ScrollRect.normalizedPosition);
    }
}
