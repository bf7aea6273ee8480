using UnityEngine;

/// <summary>A saved pose: world position and euler angles (camera, main body).</summary>
public struct TransStruct
{
    public Vector3 position;
    public Vector3 eulerAngle;
}
