using UnityEngine;

/// <summary>
/// On the main camera: whether custom posing is in move mode (true) or rotate mode (false).
/// </summary>
public class ModelDrage : MonoBehaviour
{
    public bool isMove;
}
