// Stand-in for BeautifyEffect.Beautify (Unity asset "Beautify" image effect): a plain holder of the depth-of-field
// settings src sets; nothing is rendered.
using UnityEngine;

namespace BeautifyEffect
{
    public class Beautify : MonoBehaviour
    {
        public bool depthOfField;
        public Transform depthOfFieldTargetFocus;
        public float depthOfFieldDistance = 1f;
        public float depthOfFieldForegroundDistance = 0.25f;
        public float depthOfFieldFocalLength = 0.05f;
    }
}
