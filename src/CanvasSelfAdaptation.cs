/*
 * Sets the CanvasScaler's match mode once at startup by comparing the screen's aspect ratio with a
 * fixed design ratio.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasSelfAdaptation : MonoBehaviour
{
    private Canvas canvas;
    private RectTransform m_rectTransform;
    private float m_scale;

    void Start()
    {
        //获取你的UI的尺寸，此处实质是你建立Canvas时Canvas Scaler组件上的Reference Resolution
        float width = 1280;
        float height = 7200;

        float width2 = 0;
        float height2 = 0;

        float rate = 0;
       

        width2 = Screen.width;
        height2 = Screen.height;

        float designAspectRatio = width / height;
        float currentAspectRatio = width2 / height2;

        // Only a screen narrower than the design ratio sets rate; a 1920x1080 screen gives 1.78
        // against 1280/7200 ≈ 0.18, so rate stays 0.
        if (currentAspectRatio < designAspectRatio)
        {
            rate = designAspectRatio / currentAspectRatio;
        }

        CanvasScaler scaler = transform.GetComponent<CanvasScaler>();

        // A zero rate means the screen is at least as wide as the design, so height is matched
        // (1); otherwise width is matched (0).
        if (rate == 0)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }

      

    }

    // Update is called once per frame
    void Update()
    {
    }
}
