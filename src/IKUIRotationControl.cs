using UnityEngine;

/// <summary>
/// Joint-rotation control of the custom-pose panel; it is switched on once the posed character's
/// rig (iKSolver) is set.
/// </summary>
public class IKUIRotationControl : MonoBehaviour
{
    public IKSolverFullBodyControl iKSolver;
}
