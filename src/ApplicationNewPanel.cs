using System;
using MVCS;

/// <summary>
/// Before a new or another project is opened: when the open project has unsaved changes, asks
/// whether to save it (saving it first on yes), then goes on.
/// </summary>
public class ApplicationNewPanel
{
    private static ApplicationNewPanel instance;

    public static ApplicationNewPanel Interfave()
    {
        return instance ?? (instance = new ApplicationNewPanel());
    }

    public void NewPanelBtn(Action onProceed)
    {
        ControllerManager controller = ControllerManager.Instance;
        controller.controllerCommon.ArchiveFile(onProceed, () =>
        {
            controller.view.hintCanvas.HintWindo(true, () => controller.ready.Conserve(onProceed), onProceed,
                () => controller.view.hintCanvas.HintWindo(false));
        });
    }
}
