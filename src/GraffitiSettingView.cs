using UnityEngine;

/// <summary>
/// Settings panel of the graffiti tool; OnResetView puts the painter back to the default brush:
/// pen (not eraser), defaultColor, defaultSize.
/// </summary>
public class GraffitiSettingView : MonoBehaviour
{
    public Color defaultColor = Color.red;
    public float defaultSize = 5f;

    public void OnResetView()
    {
        ScreenShotPainter painter = ScreenShotPainter.instance;
        if (painter == null)
            return;
        painter.eraserFlag = false;
        painter.brushColor = defaultColor;
        painter.brushSize = defaultSize;
    }
}
