/*
 * Double-clicking the 2D new-scene button creates a new 2D project with its first scene and
 * switches the UI to 2D editing. When a project is already open (id above 0), the work runs
 * through ApplicationNewPanel's NewPanelBtn callback; otherwise it runs at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneTypeSelect : MonoBehaviour
{
    private DoubleClikeButton doubleBtn_2dEmpty;

    void Start()
    {
        doubleBtn_2dEmpty = transform.Find("NewProjectPanel/Project2DScenePanel/Scroll View_ProjectList/ChooseScenePanel/Viewport/Content/Btn_NewScene").GetComponent<DoubleClikeButton>();

        doubleBtn_2dEmpty.OnDoubleClick.AddListener(() =>
        {
            if (Constant.CURRENT_PROJECTID > 0)
            {
                ApplicationNewPanel.Interfave().NewPanelBtn(() => {
                    on2dScene();
                });
            }
            else
            {
                on2dScene();
            }
        });

    }

    void on2dScene()
    {
        Manager.UIRootManager uiRoot = GameObject.Find("UIRoot").GetComponent<Manager.UIRootManager>();

        if (uiRoot)
        {
            MonoSingleton<Manager.GameManager>.Instance.mDimension = Dimension.TWO;

            // The new project id is one above the largest existing one, for example 7 when the
            // largest is 6.
            Constant.CURRENT_PROJECTID = MonoSingleton<Manager.GameManager>.Instance.GetMaxProjectId() + 1;

            // Nesting orders the steps: once the project exists, items are recycled and panels
            // swapped, then the scene is created, and enterTwoDEdit runs last in the scene's
            // callback.
            uiRoot.NewProject("项目1", () =>
            {
                MonoSingleton<Manager.GameManager>.Instance.RecycleAllItemClearCatch(true);

                uiRoot.RecycleUIElement();
                uiRoot.HideUIPanel(UIPanelType.ReadyPanel);
                uiRoot.ShowUIPanel(UIPanelType.RightPanel);
                uiRoot.ShowUIPanel(UIPanelType.LeftPanel);
                uiRoot.ShowUIPanel(UIPanelType.ProjectPanel);
                gameObject.Hide();

                uiRoot.NewScene("2D 场景", () =>
                {
                    uiRoot.enterTwoDEdit();
                });
            });
        }
    }
}
