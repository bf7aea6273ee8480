using UnityEngine;

namespace RENMEREN
{
    /// <summary>
    /// Camera image effect for the "outline" (blueprint) camera filter, switched by enabled. Holds
    /// its line settings; the image is passed through unchanged.
    /// </summary>
    [RequireComponent(typeof(Camera))]
    public class Outline : MonoBehaviour
    {
        public Color lineColor = Color.black;
        public float lineWidth = 1f;

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            Graphics.Blit(source, destination);
        }
    }
}
