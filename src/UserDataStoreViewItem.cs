/*
 * Shows one named list entry, passes right-clicks to mouseRightClickCallback, and offers in-place
 * renaming through an optional child InputField. ShowEditInput records an option id, fills and
 * shows the field, and turns on PublicAttribute.SetMask. When editing ends, OnEndEdit passes the
 * new text and that id to endEditCallback, hides the field and clears the mask 0.3 seconds later.
 * Start must have run first, because it is what finds the field.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(UIClickEvent))]
public class UserDataStoreViewItem : MonoBehaviour
{
    /// <summary>
    /// Receives the edited text and the id given to the most recent ShowEditInput call.
    /// </summary>
    public Action<string, int> endEditCallback;

    public Action mouseRightClickCallback;

    private string _name;

    private UIClickEvent clickEvent;

    private InputField _inputField;

    private Text _textName;

    private int optionId;

    public string Name
    {
        get
        {
            return this._name;
        }
        set
        {
            this._name = value;
            // The Text child is looked up on first use, so Name can be set before Start has run.
            if (this._textName == null)
            {
                this._textName = base.transform.Find("Text").GetComponent<Text>();
            }
            this._textName.text = value;
        }
    }

    private void Start()
    {
        this.clickEvent = base.gameObject.GetComponent<UIClickEvent>();
        if (this.clickEvent == null)
        {
            this.clickEvent = base.gameObject.AddComponent<UIClickEvent>();
        }
        this.clickEvent.onClick.AddListener(delegate (MouseType mouseType, PointerEventData eventData)
        {
            this.OnClick(mouseType, eventData);
        });
        // The InputField child is optional; without it _inputField stays null and ShowEditInput
        // does nothing.
        if (base.transform.Find("InputField"))
        {
            this._inputField = base.transform.Find("InputField").GetComponent<InputField>();
            if (this._inputField != null)
            {
                this._inputField.onEndEdit.AddListener(delegate (string val)
                {
                    this.OnEndEdit(val);
                });
            }
        }
    }

    private void OnClick(MouseType mouseType, PointerEventData eventData)
    {
        if (mouseType == MouseType.Right && this.mouseRightClickCallback != null)
        {
            this.mouseRightClickCallback();
        }
    }

    private void OnEndEdit(string val)
    {
        if (this.endEditCallback != null)
        {
            this.endEditCallback(val, this.optionId);
        }
        this._inputField.gameObject.Hide();
        // The mask stays on for 0.3 seconds after the field is hidden, and only then is it
        // cleared.
        ToolsCommon.DelayedTime(0.3f, delegate
       {
           PublicAttribute.SetMask = false;
       });
    }

    public void ShowEditInput(int id)
    {
        // Stored so OnEndEdit can report which option was being renamed.
        this.optionId = id;
        if (this._inputField)
        {
            this._inputField.text = this._name;
            this._inputField.gameObject.Show();
            this._inputField.ActivateInputField();
            PublicAttribute.SetMask = true;
        }
    }

}
