// Stand-in for UnityStandardAssets.CinematicEffects.AmbientOcclusion (Unity "Cinematic Image Effects"): a component
// switched on and off; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.CinematicEffects
{
    public class AmbientOcclusion : MonoBehaviour
    {
    }
}
