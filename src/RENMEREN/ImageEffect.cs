/*
 * Copies the chosen depthTextureMode onto the attached camera once after Start and again whenever
 * apply is set true, and passes every rendered frame through unchanged; Bloom requires this
 * component on the same object.
 */
using UnityEngine;

namespace RENMEREN
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Camera))]
    public class ImageEffect : MonoBehaviour
    {

        public DepthTextureMode depthTextureMode;
        public bool apply;
        Camera cam;

        void Start()
        {
            cam = gameObject.GetComponent<Camera>();
            apply = true;
        }
        void Update()
        {
            if (apply)
            {
                cam.depthTextureMode = depthTextureMode;
                // Clearing the flag limits the copy to once per request.
                apply = false;
            }
        }

        void OnRenderImage(RenderTexture source, RenderTexture dest)
        {
            Graphics.Blit(source, dest);
        }

    }
}
