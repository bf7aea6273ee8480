// Stand-in for ETCJoystick (Unity asset "EasyTouch Controls"): an on-screen joystick component; a plain holder of its state.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
    public bool activated = true;
}
