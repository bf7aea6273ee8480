/*
 * Buttons of the 3D item context menu: InitViews finds each button under ActionType by path, and
 * InitListener routes every click to the matching ControllerManager.rightClickCommon operation.
 */
using UnityEngine;
using MVCS;
using UnityEngine.UI;
public class RightClickPanel : UIPanel
{
    private Button m_CopyBtn;
    private Button m_PasteBtn;
    private Button m_LockBtn;
    private Button m_UnLockBtn;
    private Button m_BindingBtn;
    private Button m_UnBindingBtn;
    private Button btnDelete;
    private ControllerManager controller;

    protected override void InitViews()
    {
        controller = ControllerManager.Instance;
        // transform.Find returns null for a wrong path, and the chained GetComponent then throws,
        // so these paths must match the hierarchy.
        m_CopyBtn = transform.Find("ActionType/Copy").GetComponent<Button>();
        m_PasteBtn = transform.Find("ActionType/Paste").GetComponent<Button>();
        m_LockBtn = transform.Find("ActionType/Lock").GetComponent<Button>();
        m_UnLockBtn = transform.Find("ActionType/UnLock").GetComponent<Button>();
        m_BindingBtn = transform.Find("ActionType/Binding").GetComponent<Button>();
        m_UnBindingBtn = transform.Find("ActionType/UnBinding").GetComponent<Button>();
        btnDelete = transform.Find("ActionType/Delete").GetComponent<Button>();
    }

    protected override void InitListener()
    {
        // These fields must already be set by InitViews or AddListener throws; the lambdas read
        // controller only when a button is clicked.
        this.m_CopyBtn.onClick.AddListener(() => { controller.rightClickCommon.CopySelectItem(); });
        this.m_PasteBtn.onClick.AddListener(() => { controller.rightClickCommon.PasteSelectItem(); });
        this.m_LockBtn.onClick.AddListener(() => { controller.rightClickCommon.LockSelectItem(); });
        this.m_UnLockBtn.onClick.AddListener(() => { controller.rightClickCommon.UnLockSelectItem(); });
        this.m_BindingBtn.onClick.AddListener(() => { controller.rightClickCommon.BindingSelectItem(); });
        this.m_UnBindingBtn.onClick.AddListener(() => { controller.rightClickCommon.UnBindingSelectItem(); });
        // Delete is the only button that hides the menu itself, and it does so before
        // allItemControl.DelItem runs.
        this.btnDelete.onClick.AddListener(() => { controller.rightClickCommon.RightClickPanelHide(); controller.allItemControl.DelItem(); });
    }
}
