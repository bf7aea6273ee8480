/*
 * Static helpers that drive a RuntimeGizmos TransformGizmo on the main camera. Show clears its
 * targets, switches it to rotate mode and targets the given transform; hide only clears the
 * targets. Both do nothing when the camera has no such component, and show also ignores a null
 * target.
 */
using UnityEngine;

/// <summary>
/// 旋转角度控制器，开启旋转角度时，显示旋转的参考线，便于观察当前物体角度
/// </summary>
public class RotationGizmo
{
    public RotationGizmo()
    {

    }
    public static void showRotationGizmo(Transform targetTrans)
    {
        if (!targetTrans)
        {
            return;
        }
        RuntimeGizmos.TransformGizmo transformGizmo = Camera.main.GetComponent<RuntimeGizmos.TransformGizmo>();
        if (transformGizmo)
        {
            transformGizmo.ClearTargets(true);
            transformGizmo.transformType = RuntimeGizmos.TransformType.Rotate;
            transformGizmo.ClearAndAddTarget(targetTrans);
        }
    }

    public static void hideRotationGizmo()
    {
        RuntimeGizmos.TransformGizmo transformGizmo = Camera.main.GetComponent<RuntimeGizmos.TransformGizmo>();
        if (transformGizmo)
        {
            transformGizmo.ClearTargets(true);
        }
    }
}
