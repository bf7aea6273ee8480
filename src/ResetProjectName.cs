/*
 * Each time this object is enabled, its InputField text resets to the default project name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetProjectName : MonoBehaviour {
    InputField inputField;

    void Awake () {
        inputField = GetComponent<InputField>();
    }

    void OnEnable () {
        inputField.text = "项目1";
    }
}
