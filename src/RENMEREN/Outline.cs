using UnityEngine;

namespace RENMEREN
{
    /// <summary>
    /// Camera image effect for the "outline" (blueprint) camera filter, switched by enabled. The
    /// image is passed through unchanged.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class Outline : MonoBehaviour
    {
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            Graphics.Blit(source, destination);
        }
    }
}
