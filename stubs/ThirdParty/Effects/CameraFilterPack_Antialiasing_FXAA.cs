// Stand-in for CameraFilterPack_Antialiasing_FXAA (Unity asset "Camera Filter Pack"): an image effect component; nothing is rendered.
using UnityEngine;

public class CameraFilterPack_Antialiasing_FXAA : MonoBehaviour
{
}
