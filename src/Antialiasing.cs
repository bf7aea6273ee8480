using UnityEngine;

/// <summary>
/// Camera effect that keeps the camera's finished image in RenderTexture for TextureRenderer,
/// which shows it on another camera.
/// </summary>
[RequireComponent(typeof(Camera))]
public class Antialiasing : MonoBehaviour
{
    public static UnityEngine.RenderTexture RenderTexture;

    void OnRenderImage(UnityEngine.RenderTexture source, UnityEngine.RenderTexture destination)
    {
        if (RenderTexture == null || RenderTexture.width != source.width || RenderTexture.height != source.height)
            RenderTexture = new UnityEngine.RenderTexture(source.width, source.height, 0);
        Graphics.Blit(source, RenderTexture);
        Graphics.Blit(source, destination);
    }
}
