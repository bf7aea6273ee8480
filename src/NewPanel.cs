using MVCS;
using UnityEngine;

/// <summary>
/// The "new project / new scene" panel as the legacy UIRootManager stack sees it (a
/// Manager.UIPanel in its panel table). It hands on to the two classes that do the work: the
/// NewPanelCanvas (scene list and its selection) and ReadyCommon (new project flow).
/// </summary>
public class NewPanel : Manager.UIPanel
{
    private NewPanelCanvas PanelCanvas
    {
        get
        {
            NewPanelCanvas canvas = GetComponent<NewPanelCanvas>();
            return canvas != null ? canvas : ControllerManager.Instance.view.newPanel;
        }
    }

    /// <summary>
    /// The chosen sample or new-scene item, shared with the NewPanelCanvas.
    /// </summary>
    public GameObject mCurrentSelectSceneItme
    {
        get { return PanelCanvas.mCurrentSelectSceneItme; }
        set { PanelCanvas.mCurrentSelectSceneItme = value; }
    }

    protected override void InitViews()
    {
    }

    protected override void InitListener()
    {
    }

    public void ShowScenePanel()
    {
        PanelCanvas.ShowScenePanel();
    }

    public void ShowProjectPanel()
    {
        ControllerManager.Instance.ready.ShowProjectPanel();
    }

    public void NewEstablishProject()
    {
        ControllerManager.Instance.ready.NewEstablishProject();
    }

    public void ChooseCommonSampleNewProjectSceneData(SceneType sceneType)
    {
        ControllerManager.Instance.ready.ChooseCommonSampleNewProjectSceneData(
            sceneType == SceneType.Inside ? EnumController.SceneType.Inside : EnumController.SceneType.OutSide);
    }
}
