/*
 * Empties the InputField on the same object each time it is enabled, so a reopened field starts
 * blank.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Manager
{
    public class ResetInputField : MonoBehaviour
    {
        private InputField inputField;
        private void Awake()
        {
            inputField = GetComponent<InputField>();
        }
        private void OnEnable()
        {
            inputField.text = string.Empty;
        }
    }
}
