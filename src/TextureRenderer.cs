/*
 * Needs a Camera on the same object; otherwise it logs an error and disables itself. Each rendered
 * frame, it ignores the camera's own image and copies the shared Antialiasing.RenderTexture to the
 * output instead.
 */
using UnityEngine;

public class TextureRenderer : MonoBehaviour {
    //-------------------------------------
    // PUBLIC
    //-------------------------------------

    // STEREO first pass camera (left eye)
    public bool stereoFirstPass = true;

    //-------------------------------------
    // PRIVATE
    //-------------------------------------

    private Camera c;

    void Awake () {
        c = gameObject.GetComponent<Camera> ();
        if (c == null) {
            Debug.LogError ("TextureRenderer init fail! (no Camera)");
            this.enabled = false;
            return;
        }
    }

    void OnRenderImage (RenderTexture source, RenderTexture destination) {
        Graphics.Blit (Antialiasing.RenderTexture, destination);
        // After copying, that texture's contents are marked as no longer needed.
        Antialiasing.RenderTexture.DiscardContents ();
    }
}
