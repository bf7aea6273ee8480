/*
 * Drives an export-scope toggle group that writes All or Range into the shared
 * PublicAttribute.mExportAllorRange and makes the Min and Max input fields editable only for
 * Range. Enabling the object turns the first toggle on. Disabling clears every toggle, blanks and
 * locks both fields and resets the shared value to All, so each opening starts from the same
 * state.
 */
#define USE_DOTWEEN_PRO
#define GENERATE_CODE_MODE
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



public class ExpAllOrRange : ToggleGroups {
    private InputField mMinSelect;
    private InputField mMaxSelect;
    void OnEnable() {
        toggles[0].isOn = true;
    }

    void OnDisable()
    {
        for (int t = 0; t < toggles.Length; t++)
        {
            toggles[t].isOn = false;
        }

        mMinSelect.interactable = false;
        mMaxSelect.interactable = false;
        mMinSelect.text = string.Empty;
        mMaxSelect.text = string.Empty;
        PublicAttribute.mExportAllorRange = EnumController.ExportAllorRange.All;
    }


    public static bool isSelectExAllorRange = false;
    /// <summary>
    /// Must run before OnDisable or OnToggleClick, since both dereference the two fields found here
    /// by the child names Min and Max.
    /// </summary>
    protected override void Init ()
    {
        mMinSelect = transform.Find("Min").GetComponent<InputField>();
        mMaxSelect = transform.Find("Max").GetComponent<InputField>();
    }

    void Update ()
    {
      
    }

    protected override void OnToggleClick(Toggle toggle)
    {
        switch (toggle.name)
        {
            case "All":
                PublicAttribute.mExportAllorRange = EnumController.ExportAllorRange.All;
                mMinSelect.interactable = false;
                mMaxSelect.interactable = false;
                mMinSelect.text = string.Empty;
                mMaxSelect.text = string.Empty;
                break;
            case "Range":
                PublicAttribute.mExportAllorRange = EnumController.ExportAllorRange.Range;
                mMinSelect.interactable = true;
                mMaxSelect.interactable = true;
                break;
            default:
                break;
        }
    }
}
