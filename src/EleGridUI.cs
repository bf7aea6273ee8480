/*
 * Start and Update are both empty, so this component does nothing.
 */
using UnityEngine;
using LitJson;

public class EleGridUI : MonoBehaviour {

    void Start () {
    }

    void Update () {
    }
}
