/*
 * Declares timer, panel and Canvas fields, but Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Windows.Forms;

public class RightMouseClick : MonoBehaviour {
    float t = 0;
    float t1 = 0;
    public GameObject m_rightClickPanel;
    Canvas cav;
    void Start () {

    }
    void Update () {

    }
}
