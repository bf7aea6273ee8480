/*
 * Switches the parent InputField between plain and password display whenever this Toggle changes,
 * then selects the field again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PwdVisible : MonoBehaviour
{
    InputField input_Pwd;
    Toggle toggle_Visible;
	// Use this for initialization
	void Start ()
    {
        input_Pwd = transform.parent.GetComponent<InputField>();
        toggle_Visible = GetComponent<Toggle>();
        toggle_Visible.onValueChanged.AddListener(status =>
        {
            input_Pwd.contentType = status ? InputField.ContentType.Standard : InputField.ContentType.Password;
            input_Pwd.Select();
        });
    }
	
}
